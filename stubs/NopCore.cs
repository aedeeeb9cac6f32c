// Stand-in for the host platform's Nop.Core: the entity base class and the entity events,
// which this stand-in publishes to the application log.
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Nop.Core
{
    public abstract class BaseEntity
    {
        public int Id { get; set; }
    }
}

namespace Nop.Core.Events
{
    public interface IEventPublisher
    {
        Task EntityInsertedAsync<TEntity>(TEntity entity) where TEntity : BaseEntity;
        Task EntityUpdatedAsync<TEntity>(TEntity entity) where TEntity : BaseEntity;
        Task EntityDeletedAsync<TEntity>(TEntity entity) where TEntity : BaseEntity;
    }

    public class LogEventPublisher : IEventPublisher
    {
        private readonly ILogger<LogEventPublisher> _logger;

        public LogEventPublisher(ILogger<LogEventPublisher> logger)
        {
            _logger = logger;
        }

        public Task EntityInsertedAsync<TEntity>(TEntity entity) where TEntity : BaseEntity => PublishAsync(entity, "inserted");
        public Task EntityUpdatedAsync<TEntity>(TEntity entity) where TEntity : BaseEntity => PublishAsync(entity, "updated");
        public Task EntityDeletedAsync<TEntity>(TEntity entity) where TEntity : BaseEntity => PublishAsync(entity, "deleted");

        /// <summary>
        /// Logs the change and completes at once, so no event consumer runs, unlike nopCommerce,
        /// where entity events reach the registered consumers.
        /// </summary>
        private Task PublishAsync<TEntity>(TEntity entity, string change) where TEntity : BaseEntity
        {
            _logger.LogInformation("{Entity} {Id} {Change}", typeof(TEntity).Name, entity.Id, change);
            return Task.CompletedTask;
        }
    }
}
