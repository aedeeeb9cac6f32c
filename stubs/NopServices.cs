// Stand-in for the host platform's Nop.Services: settings kept in memory for the life of the
// process, and the store time zone that the host's configuration names.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Nop.Services.Configuration
{
    public interface ISettingService
    {
        /// <summary>Returns the stored value, or null when the key is missing.</summary>
        Task<object> GetSettingAsync(string key);
        Task SetSettingAsync<T>(string key, T value);
    }

    public class MemorySettingService : ISettingService
    {
        private readonly ConcurrentDictionary<string, object> _settings = new(StringComparer.OrdinalIgnoreCase);

        public Task<object> GetSettingAsync(string key)
        {
            _settings.TryGetValue(key, out var value);
            return Task.FromResult(value);
        }

        public Task SetSettingAsync<T>(string key, T value)
        {
            _settings[key] = value;
            return Task.CompletedTask;
        }
    }
}

namespace Nop.Services.Helpers
{
    public interface IDateTimeHelper
    {
        TimeZoneInfo DefaultStoreTimeZone { get; }
    }

    public class DateTimeHelper : IDateTimeHelper
    {
        /// <param name="storeTimeZoneId">Zone id from the host's configuration; empty means the machine's local zone.</param>
        public DateTimeHelper(string storeTimeZoneId)
        {
            DefaultStoreTimeZone = string.IsNullOrEmpty(storeTimeZoneId)
                ? TimeZoneInfo.Local
                : TimeZoneInfo.FindSystemTimeZoneById(storeTimeZoneId);
        }

        public TimeZoneInfo DefaultStoreTimeZone { get; }
    }
}
