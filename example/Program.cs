// The host's part: does what the platform does for a plug-in that schedules products, using the
// stand-ins in stubs/. Not part of the library.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling;
using ObneRia.Nop.Scheduling.Helpers;
using ObneRia.Nop.Scheduling.Services;
using Stubs;

var builder = WebApplication.CreateBuilder(args);
var connectionString = builder.Configuration["ConnectionString"];
builder.Services.AddControllersWithViews();
builder.Services.AddHostStandIns(connectionString, builder.Configuration["StoreTimeZoneId"]);
new DependancyRegistrar().Register(builder.Services);

var app = builder.Build();
if (StubHost.MigrateUp(connectionString, typeof(DependancyRegistrar).Assembly))
{
    using var scope = app.Services.CreateScope();
    await scope.ServiceProvider.GetRequiredService<ISchedulingInstallerService>().InstallSchedulingForEntityAsync(EntityType.Product);
}

app.MapControllerRoute("areas", "{area:exists}/{controller}/{action}/{id?}");
app.MapControllers();
// What a plug-in asks before it shows an entity.
app.MapGet("/schedule/check/{entityType}/{entityId:int}", async (EntityType entityType, int entityId,
    ISchedulingService schedulingService, ISchedulingChecker schedulingChecker) =>
{
    var schedule = await schedulingService.GetScheduleByEntityTypeAndEntityIdAsync(entityType, entityId);
    return schedule == null
        ? Results.NotFound()
        : Results.Json(new { Check = schedulingChecker.Check(schedule), CheckEndDate = schedulingChecker.CheckEndDate(schedule) });
});
app.Run();

public partial class Program
{
}

/// <summary>
/// An admin page of the host for one entity, which renders the library's schedule editor.
/// </summary>
[Area("Admin")]
public class EntityScheduleController : Controller
{
    [HttpGet("Admin/Schedule/{entityType}/{entityId:int}")]
    public IActionResult Edit(EntityType entityType, int entityId) =>
        ViewComponent("ScheduleAdmin", new { entityType, entityId });
}
