using System;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using ObneRia.Nop.Scheduling;
using Stubs;
using Xunit;

// Each host registers the library's model maps on the one shared mapper configuration.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The library's services as DependancyRegistrar registers them, on the stub host's database in
    /// a temporary file.
    /// </summary>
    public static class TestHost
    {
        public static string NewConnectionString() =>
            $"Data Source={Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db")};Pooling=False";

        public static IServiceScope Start(string storeTimeZoneId = null)
        {
            var connectionString = NewConnectionString();
            var services = new ServiceCollection().AddHostStandIns(connectionString, storeTimeZoneId);
            new DependancyRegistrar().Register(services);
            StubHost.MigrateUp(connectionString, typeof(DependancyRegistrar).Assembly);
            return services.BuildServiceProvider().CreateScope();
        }
    }
}
