/*
 * Supplies the current time in the store's default time zone, which is the single clock that
 * SchedulingHelper compares every schedule against.
 */
using System;
using Nop.Core;
using Nop.Services.Configuration;
using Nop.Services.Helpers;

namespace ObneRia.Nop.Scheduling.Helpers
{
    public class CurrentStoreDateTimeHelper : ICurrentStoreDateTimeHelper
    {
        private readonly IDateTimeHelper _dateTimeHelper;
        private readonly ISettingService _settingService;

        public CurrentStoreDateTimeHelper(
            IDateTimeHelper dateTimeHelper,
            ISettingService settingService)
        {
            this._dateTimeHelper = dateTimeHelper;
            this._settingService = settingService;
        }

        public DateTime CurrentStoreTimeNow()
        {
            // Converts from UTC, so the result does not depend on the server's local time zone
            // setting.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, this._dateTimeHelper.DefaultStoreTimeZone);
        }
    }
}
