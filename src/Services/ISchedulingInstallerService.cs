using ObneRia.Nop.Framework.Domain.Enums;
using System.Threading.Tasks;

namespace ObneRia.Nop.Scheduling.Services
{
    /// <summary>
    /// Represent scheduling installer service interface
    /// </summary>
    public interface ISchedulingInstallerService
    {
        /// <summary>
        /// Install scheduling of certain entity type for all entities(if necessary)
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        Task InstallSchedulingForEntityAsync(EntityType entityType);

        /// <summary>
        /// UnInstall scheduling of certain entity type for all entities(if necessary)
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        Task UnInstallSchedulingForEntityAsync(EntityType entityType);
    }
}
