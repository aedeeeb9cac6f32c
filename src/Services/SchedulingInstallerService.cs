/*
 * Sets up and tears down scheduling for one entity type. Both operations clear existing schedules
 * of that type, and install also seeds the UseStoreTimeZone setting under the plugin's resource
 * prefix.
 */
using System.Threading.Tasks;
using ObneRia.Nop.Framework.Domain.Enums;
using Nop.Services.Configuration;

namespace ObneRia.Nop.Scheduling.Services
{
    public class SchedulingInstallerService : ISchedulingInstallerService
    {
        private readonly ISchedulingService _schedulingService;
        private readonly ISettingService _settingService;

        public SchedulingInstallerService(
            ISchedulingService schedulingService,
            ISettingService settingService
            )
        {
            _schedulingService = schedulingService;
            _settingService = settingService;
        }

        public async Task InstallSchedulingForEntityAsync(EntityType entityType)
        {
            // Deletes before seeding, so a reinstall starts with no leftover schedules for that
            // entity type.
            await _schedulingService.DeleteSchedulesByEntityTypeAsync(entityType);

            // Writes the setting only when it is missing, so a value already saved survives a
            // reinstall.
            if(await _settingService.GetSettingAsync($"{Constants.PluginResourceName}.UseStoreTimeZone") == null)
            {
                await _settingService.SetSettingAsync($"{Constants.PluginResourceName}.UseStoreTimeZone", true);
            }
        }

        public async Task UnInstallSchedulingForEntityAsync(EntityType entityType)
        {
            await _schedulingService.DeleteSchedulesByEntityTypeAsync(entityType);
        }
    }
}
