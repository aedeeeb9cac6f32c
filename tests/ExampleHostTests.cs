/*
 * Runs the example Program in memory through WebApplicationFactory, with its ConnectionString
 * setting pointed at a database from TestHost.NewConnectionString, so Program's migration and
 * product install run against that database. Tests act as an admin, fetching the schedule page as
 * HTML, scraping its inputs and posting them back with the page's antiforgery token, and as a
 * plug-in, calling the check endpoint. Stored schedules are counted through ISchedulingService
 * taken from the host's own container. xUnit builds a new instance for each test, so each test
 * gets its own host.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling.Helpers;
using ObneRia.Nop.Scheduling.Services;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The example host on a temporary database, used as an admin and a plug-in use it.
    /// </summary>
    public class ExampleHostTests : IDisposable
    {
        private readonly WebApplicationFactory<Program> _host = new WebApplicationFactory<Program>()
            .WithWebHostBuilder(builder => builder.UseSetting("ConnectionString", TestHost.NewConnectionString()));

        private readonly HttpClient _client;

        public ExampleHostTests()
        {
            _client = _host.CreateClient();
        }

        public void Dispose() => _host.Dispose();

        private record Outcome(bool Success);

        private record CheckResult(bool Check, bool CheckEndDate);

        private async Task<string> AdminPageAsync(int entityId) =>
            await _client.GetStringAsync($"/Admin/Schedule/Product/{entityId}");

        /// <summary>
        /// Takes the value attribute of a tag whose name attribute matches, when value comes after
        /// name in that tag; with no match the group's value is an empty string, so a missing field
        /// reads as "" rather than throwing.
        /// </summary>
        private static string Field(string page, string name) =>
            Regex.Match(page, $"name=\"{name}\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;

        /// <summary>
        /// The token is added to the caller's dictionary, so the same form can be posted again; the
        /// Success flag is read from the JSON reply.
        /// </summary>
        private async Task<bool> PostAsync(string page, string action, Dictionary<string, string> form)
        {
            form["__RequestVerificationToken"] = Field(page, "__RequestVerificationToken");
            var response = await _client.PostAsync($"/Admin/ScheduleAdmin/{action}", new FormUrlEncodedContent(form));
            return (await response.Content.ReadFromJsonAsync<Outcome>()).Success;
        }

        private async Task<int> ProductScheduleCountAsync()
        {
            // Resolves from a fresh scope, which is disposed with its scoped services after the
            // count.
            using var scope = _host.Services.CreateScope();
            return (await scope.ServiceProvider.GetRequiredService<ISchedulingService>().GetAllSchedulesByEntityTypeAsync(EntityType.Product)).Count;
        }

        [Fact]
        public async Task Admin_page_stores_and_shows_one_default_schedule()
        {
            var page = await AdminPageAsync(7);
            Assert.Contains("<option selected=\"selected\" value=\"5\">Everyday</option>", page);
            Assert.Equal("00:00", Field(page, "SchedulePatternFromTime"));
            Assert.Contains("ObneRia.Scheduling.Admin.Schedule.FromDate", page);

            // A second visit shows the same Id and the count stays 1, so the page is expected to
            // add a default schedule only when the entity has none.
            Assert.Equal(Field(page, "Id"), Field(await AdminPageAsync(7), "Id"));
            Assert.Equal(1, await ProductScheduleCountAsync());

            // Entity id 0 is expected to fail with a server error and to store nothing.
            Assert.Equal(HttpStatusCode.InternalServerError, (await _client.GetAsync("/Admin/Schedule/Product/0")).StatusCode);
            Assert.Equal(1, await ProductScheduleCountAsync());
        }

        [Fact]
        public async Task Posted_form_updates_the_schedule()
        {
            var page = await AdminPageAsync(7);
            var form = new Dictionary<string, string>
            {
                ["Id"] = Field(page, "Id"),
                ["EntityFromDate"] = "2026-01-02",
                ["EntityToDate"] = "2027-03-04",
                ["SchedulePatternType"] = "65",
                ["SchedulePatternFromTime"] = "09:30",
                ["SchedulePatternToTime"] = "17:45",
                ["EveryMonthFromDayValue"] = "3"
            };
            Assert.True(await PostAsync(page, "UpdateSchedule", form));

            page = await AdminPageAsync(7);
            Assert.Equal(("2026-01-02", "2027-03-04", "09:30", "17:45", "3"),
                (Field(page, "EntityFromDate"), Field(page, "EntityToDate"), Field(page, "SchedulePatternFromTime"), Field(page, "SchedulePatternToTime"), Field(page, "EveryMonthFromDayValue")));
            Assert.Contains("<option selected=\"selected\" value=\"65\">FromMondayToFriday</option>", page);

            // An Id with no stored schedule makes the update report failure.
            form["Id"] = "999";
            Assert.False(await PostAsync(page, "UpdateSchedule", form));
        }

        [Fact]
        public async Task Delete_removes_the_schedule_once()
        {
            var page = await AdminPageAsync(7);
            var form = new Dictionary<string, string> { ["id"] = Field(page, "Id") };

            Assert.True(await PostAsync(page, "DeleteSchedule", form));
            // The second delete of the same id finds nothing and reports failure.
            Assert.False(await PostAsync(page, "DeleteSchedule", form));
            Assert.Equal(0, await ProductScheduleCountAsync());
        }

        [Fact]
        public async Task Check_endpoint_follows_the_stored_schedule()
        {
            var page = await AdminPageAsync(7);
            // The default schedule stored by the page visit is expected to pass both checks now.
            Assert.Equal(new CheckResult(true, true), await _client.GetFromJsonAsync<CheckResult>("/schedule/check/Product/7"));

            // Taken from the host's store clock, so yesterday is judged in the store's zone;
            // ending the schedule then makes both checks false.
            var yesterday = _host.Services.GetRequiredService<ICurrentStoreDateTimeHelper>().CurrentStoreTimeNow().AddDays(-1);
            var form = new Dictionary<string, string>
            {
                ["Id"] = Field(page, "Id"),
                ["EntityToDate"] = yesterday.ToString("yyyy-MM-dd"),
                ["SchedulePatternType"] = "5",
                ["SchedulePatternFromTime"] = "00:00",
                ["SchedulePatternToTime"] = "00:00"
            };
            Assert.True(await PostAsync(page, "UpdateSchedule", form));
            Assert.Equal(new CheckResult(false, false), await _client.GetFromJsonAsync<CheckResult>("/schedule/check/Product/7"));
            // Entity 8 has no schedule, so the endpoint returns NotFound instead of check results.
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("/schedule/check/Product/8")).StatusCode);
        }
    }
}
