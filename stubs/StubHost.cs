// Stand-in for the host platform's start-up: registers the stand-ins above on the host's SQLite
// database and store time zone, and runs a plug-in's migrations as the platform does on install.
using System.Reflection;
using FluentMigrator.Runner;
using LinqToDB;
using LinqToDB.DataProvider.SQLite;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Events;
using Nop.Data;
using Nop.Services.Configuration;
using Nop.Services.Helpers;

namespace Stubs
{
    public static class StubHost
    {
        public static IServiceCollection AddHostStandIns(this IServiceCollection services, string connectionString, string storeTimeZoneId)
        {
            services.AddLogging();
            services.AddSingleton(new DataOptions().UseSQLite(connectionString, SQLiteProvider.Microsoft));
            services.AddScoped(typeof(IRepository<>), typeof(EntityRepository<>));
            services.AddSingleton<IEventPublisher, LogEventPublisher>();
            services.AddSingleton<ISettingService, MemorySettingService>();
            services.AddSingleton<IDateTimeHelper>(new DateTimeHelper(storeTimeZoneId));
            return services;
        }

        /// <summary>Runs the plug-in's pending migrations; true when there were any, as on a new database.</summary>
        public static bool MigrateUp(string connectionString, Assembly pluginAssembly)
        {
            using var provider = new ServiceCollection()
                .AddFluentMigratorCore()
                .ConfigureRunner(runner => runner.AddSQLite().WithGlobalConnectionString(connectionString).ScanIn(pluginAssembly).For.Migrations())
                .BuildServiceProvider();
            var migrationRunner = provider.GetRequiredService<IMigrationRunner>();
            if (!migrationRunner.HasMigrationsToApplyUp())
            {
                return false;
            }

            migrationRunner.MigrateUp();
            return true;
        }
    }
}
