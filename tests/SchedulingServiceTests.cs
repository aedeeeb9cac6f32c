using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Nop.Services.Configuration;
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling.Domain;
using ObneRia.Nop.Scheduling.Services;
using Xunit;

namespace Tests
{
    public class SchedulingServiceTests
    {
        /// <summary>
        /// The setting key that the installer is expected to set to true and to leave alone once it
        /// has a value.
        /// </summary>
        private const string UseStoreTimeZone = "ObneRia.Scheduling.UseStoreTimeZone";

        /// <summary>
        /// Sets dates, times of day and both month-day bounds, so one round trip covers each stored
        /// column kind.
        /// </summary>
        private static Schedule NewSchedule(EntityType entityType, int entityId) => new Schedule
        {
            EntityType = entityType,
            EntityId = entityId,
            EntityFromDate = new DateTime(2026, 3, 1),
            EntityToDate = new DateTime(2026, 9, 30),
            SchedulePatternType = SchedulePatternType.EveryMonth,
            SchedulePatternFromTime = new TimeSpan(9, 30, 0),
            SchedulePatternToTime = new TimeSpan(17, 45, 0),
            EveryMonthFromDayValue = 5,
            EveryMonthToDayValue = 20
        };

        [Fact]
        public async Task Insert_get_update_delete_round_trip()
        {
            using var scope = TestHost.Start();
            var service = scope.ServiceProvider.GetRequiredService<ISchedulingService>();
            var product = await service.InsertScheduleAsync(NewSchedule(EntityType.Product, 7));
            // The same entity id under another type is a separate row with its own Id.
            var category = await service.InsertScheduleAsync(NewSchedule(EntityType.Category, 7));
            Assert.NotEqual(product.Id, category.Id);

            var read = await service.GetScheduleByIdAsync(product.Id);
            Assert.Equal((EntityType.Product, 7), (read.EntityType, read.EntityId));
            Assert.Equal(new TimeSpan(9, 30, 0), read.SchedulePatternFromTime);
            Assert.Equal(new TimeSpan(17, 45, 0), read.SchedulePatternToTime);
            Assert.Equal(new DateTime(2026, 3, 1), read.EntityFromDate);
            Assert.Equal(new DateTime(2026, 9, 30), read.EntityToDate);
            Assert.Equal((SchedulePatternType.EveryMonth, 5, 20), (read.SchedulePatternType, read.EveryMonthFromDayValue, read.EveryMonthToDayValue));
            Assert.Equal(category.Id, (await service.GetScheduleByEntityTypeAndEntityIdAsync(EntityType.Category, 7)).Id);
            // No schedule for that type and id gives null, while entity id 0 is expected to throw
            // ArgumentNullException.
            Assert.Null(await service.GetScheduleByEntityTypeAndEntityIdAsync(EntityType.Manufacturer, 7));
            await Assert.ThrowsAsync<ArgumentNullException>(() => service.GetScheduleByEntityTypeAndEntityIdAsync(EntityType.Product, 0));

            // Clearing a time and setting an exact day check that the update writes both nulls and
            // new values.
            read.SchedulePatternToTime = null;
            read.ExactDayValue = 12;
            await service.UpdateScheduleAsync(read);
            var updated = await service.GetScheduleByIdAsync(product.Id);
            Assert.Equal((null, 12), (updated.SchedulePatternToTime, updated.ExactDayValue));

            // Both rows are counted, then filtering by type returns only the category row.
            Assert.Equal(2, (await service.GetAllSchedulesAsync()).Count);
            Assert.Equal(category.Id, Assert.Single(await service.GetAllSchedulesByEntityTypeAsync(EntityType.Category)).Id);

            await service.DeleteScheduleAsync(updated);
            Assert.Null(await service.GetScheduleByIdAsync(product.Id));
            Assert.Single(await service.GetAllSchedulesAsync());
        }

        [Fact]
        public async Task Copy_inserts_the_same_schedule_for_the_new_entity()
        {
            using var scope = TestHost.Start();
            var service = scope.ServiceProvider.GetRequiredService<ISchedulingService>();
            var original = await service.InsertScheduleAsync(NewSchedule(EntityType.Product, 1));

            // Copies the product schedule of entity 1 to entity 2 as a new row, which is checked
            // field by field below.
            await service.CopyScheduleAsync(EntityType.Product, 1, 2);

            var copy = await service.GetScheduleByEntityTypeAndEntityIdAsync(EntityType.Product, 2);
            Assert.NotEqual(original.Id, copy.Id);
            Assert.Equal((original.EntityFromDate, original.EntityToDate, original.SchedulePatternFromTime, original.SchedulePatternToTime, original.EveryMonthFromDayValue),
                (copy.EntityFromDate, copy.EntityToDate, copy.SchedulePatternFromTime, copy.SchedulePatternToTime, copy.EveryMonthFromDayValue));
            // Entity 3 has no schedule to copy, and the test expects NullReferenceException.
            await Assert.ThrowsAsync<NullReferenceException>(() => service.CopyScheduleAsync(EntityType.Product, 3, 4));
        }

        [Fact]
        public async Task Delete_by_entity_type_keeps_other_types()
        {
            using var scope = TestHost.Start();
            var service = scope.ServiceProvider.GetRequiredService<ISchedulingService>();
            await service.InsertScheduleAsync(NewSchedule(EntityType.Product, 1));
            await service.InsertScheduleAsync(NewSchedule(EntityType.Product, 2));
            await service.InsertScheduleAsync(NewSchedule(EntityType.Category, 1));

            // A type value with no schedules deletes nothing.
            await service.DeleteSchedulesByEntityTypeAsync((EntityType)999);
            Assert.Equal(3, (await service.GetAllSchedulesAsync()).Count);

            await service.DeleteSchedulesByEntityTypeAsync(EntityType.Product);
            Assert.Equal(EntityType.Category, Assert.Single(await service.GetAllSchedulesAsync()).EntityType);
        }

        [Fact]
        public async Task Install_clears_the_type_and_keeps_a_chosen_setting_then_uninstall_clears()
        {
            using var scope = TestHost.Start();
            var service = scope.ServiceProvider.GetRequiredService<ISchedulingService>();
            var installer = scope.ServiceProvider.GetRequiredService<ISchedulingInstallerService>();
            var settings = scope.ServiceProvider.GetRequiredService<ISettingService>();
            await service.InsertScheduleAsync(NewSchedule(EntityType.Product, 1));
            await service.InsertScheduleAsync(NewSchedule(EntityType.Category, 1));

            // Installing for Product removes the product schedules, keeps the category one and
            // sets the setting to true while it is unset.
            await installer.InstallSchedulingForEntityAsync(EntityType.Product);
            Assert.Equal(EntityType.Category, Assert.Single(await service.GetAllSchedulesAsync()).EntityType);
            Assert.Equal(true, await settings.GetSettingAsync(UseStoreTimeZone));

            // A value already chosen survives a second install, which clears the category
            // schedules.
            await settings.SetSettingAsync(UseStoreTimeZone, false);
            await installer.InstallSchedulingForEntityAsync(EntityType.Category);
            Assert.Equal(false, await settings.GetSettingAsync(UseStoreTimeZone));
            Assert.Empty(await service.GetAllSchedulesAsync());

            await service.InsertScheduleAsync(NewSchedule(EntityType.Product, 1));
            // Uninstalling clears that type's schedules again.
            await installer.UnInstallSchedulingForEntityAsync(EntityType.Product);
            Assert.Empty(await service.GetAllSchedulesAsync());
        }
    }
}
