/*
 * Registers the plugin's model mapping and services with the dependency container; every service
 * is transient, so each resolution gets a new instance wired to its own dependencies.
 */
using ObneRia.Nop.Framework.DependancyRegistrar;
using ObneRia.Nop.Scheduling.Areas.Admin.Models;
using ObneRia.Nop.Scheduling.Domain;
using ObneRia.Nop.Scheduling.Helpers;
using ObneRia.Nop.Scheduling.Services;
using Microsoft.Extensions.DependencyInjection;

namespace ObneRia.Nop.Scheduling
{
    public class DependancyRegistrar : BaseDependancyRegistrarnorveRia
    {
        protected override void CreateModelMappings()
        {
            // Sets up the mapping between the admin ScheduleModel and the Schedule entity.
            this.CreateMvcModelMap<ScheduleModel, Schedule>();
        }

        protected override void RegisterPluginServices(IServiceCollection services)
        {
            // SchedulingChecker depends on SchedulingHelper, which depends on
            // CurrentStoreDateTimeHelper; all three are registered here.
            services.AddTransient<ISchedulingService, SchedulingService>();
            services.AddTransient<ISchedulingInstallerService, SchedulingInstallerService>();
            services.AddTransient<ISchedulingChecker, SchedulingChecker>();
            services.AddTransient<ISchedulingHelper, SchedulingHelper>();
            services.AddTransient<ICurrentStoreDateTimeHelper, CurrentStoreDateTimeHelper>();
        }
    }
}
