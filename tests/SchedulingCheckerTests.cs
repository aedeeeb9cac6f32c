/*
 * Tests SchedulingChecker through CheckerAt, which builds it over SchedulingHelper with a clock
 * fixed at a chosen store time, so each case runs on a known day and hour without the container.
 * AllDay makes a schedule of one pattern with both times at midnight and no date bounds, and each
 * case sets only the fields it tests. One test uses the registered services and the real store
 * clock instead, and the last checks that the store zone, not UTC, sets the date.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using ObneRia.Nop.Scheduling.Domain;
using ObneRia.Nop.Scheduling.Helpers;
using Xunit;

namespace Tests
{
    public class SchedulingCheckerTests
    {
        /// <summary>A test clock in place of the store clock.</summary>
        private class FixedStoreTime : ICurrentStoreDateTimeHelper
        {
            /// <summary>
            /// Returned unchanged on every call, so all reads within one check see the same
            /// instant.
            /// </summary>
            private readonly DateTime _now;

            public FixedStoreTime(DateTime now)
            {
                _now = now;
            }

            public DateTime CurrentStoreTimeNow() => _now;
        }

        // Wednesday the 16th (even), Saturday the 19th (odd), both at noon.
        private static readonly DateTime Wednesday = new DateTime(2026, 12, 16, 12, 0, 0);

        private static SchedulingChecker CheckerAt(DateTime now) => new SchedulingChecker(new SchedulingHelper(new FixedStoreTime(now)));

        /// <summary>
        /// Midnight for both times gives a window that the time-window rows expect to hold at noon,
        /// so the pattern and date cases are not limited by the hour.
        /// </summary>
        private static Schedule AllDay(SchedulePatternType pattern) => new Schedule
        {
            SchedulePatternType = pattern,
            SchedulePatternFromTime = TimeSpan.Zero,
            SchedulePatternToTime = TimeSpan.Zero
        };

        [Fact]
        public void Checks_in_the_store_date_as_the_library_registers_them()
        {
            using var scope = TestHost.Start();
            var checker = scope.ServiceProvider.GetRequiredService<ISchedulingChecker>();
            var today = scope.ServiceProvider.GetRequiredService<ICurrentStoreDateTimeHelper>().CurrentStoreTimeNow().Date;

            var ended = AllDay(SchedulePatternType.Everyday);
            ended.EntityToDate = today.AddDays(-1);
            // Ended yesterday in store time, so the date check fails even with an all-day window.
            Assert.False(checker.Check(ended));

            var starting = AllDay(SchedulePatternType.Everyday);
            starting.EntityFromDate = today.AddDays(1);
            Assert.False(checker.Check(starting));
            // CheckEndDate still holds for a schedule that has not started yet, since its end
            // bound has not passed.
            Assert.True(checker.CheckEndDate(starting));

            Assert.True(checker.Check(AllDay(SchedulePatternType.Everyday)));
        }

        /// <summary>
        /// Each row gives the day in December 2026, the pattern and the exact-day and month-range
        /// values; the 16th is an even Wednesday and the 19th an odd Saturday. Rows expect false
        /// when a needed value is null: EveryMonth from 16 to 16 holds on the 16th, but from unset
        /// to 15 does not, and an undefined pattern value gives false.
        /// </summary>
        [Theory]
        [InlineData(16, SchedulePatternType.Everyday, null, null, null, true)]
        [InlineData(16, SchedulePatternType.OnWednesdays, null, null, null, true)]
        [InlineData(16, SchedulePatternType.OnMondays, null, null, null, false)]
        [InlineData(16, SchedulePatternType.FromMondayToFriday, null, null, null, true)]
        [InlineData(19, SchedulePatternType.FromMondayToFriday, null, null, null, false)]
        [InlineData(19, SchedulePatternType.OnSaturdaysAndSundays, null, null, null, true)]
        [InlineData(16, SchedulePatternType.OnSaturdaysAndSundays, null, null, null, false)]
        [InlineData(19, SchedulePatternType.OnOddDays, null, null, null, true)]
        [InlineData(16, SchedulePatternType.OnOddDays, null, null, null, false)]
        [InlineData(16, SchedulePatternType.OnEvenDays, null, null, null, true)]
        [InlineData(19, SchedulePatternType.OnEvenDays, null, null, null, false)]
        [InlineData(16, SchedulePatternType.OnExactDay, 16, null, null, true)]
        [InlineData(16, SchedulePatternType.OnExactDay, null, null, null, false)]
        [InlineData(16, SchedulePatternType.EveryMonth, null, 16, 16, true)]
        [InlineData(16, SchedulePatternType.EveryMonth, null, null, 15, false)]
        [InlineData(16, SchedulePatternType.EveryMonth, null, 17, null, false)]
        [InlineData(16, (SchedulePatternType)99, null, null, null, false)]
        public void Each_pattern_holds_on_its_days(int day, SchedulePatternType pattern, int? exactDay, int? monthFrom, int? monthTo, bool expected)
        {
            var schedule = AllDay(pattern);
            schedule.ExactDayValue = exactDay;
            schedule.EveryMonthFromDayValue = monthFrom;
            schedule.EveryMonthToDayValue = monthTo;

            Assert.Equal(expected, CheckerAt(new DateTime(2026, 12, day, 12, 0, 0)).Check(schedule));
        }

        /// <summary>
        /// At noon, bounds of 12:00 and 12:00 still hold, so both ends are inclusive; a null bound
        /// leaves that side open, so from 11:00 with no end holds; 22:00 to 02:00 does not contain
        /// noon.
        /// </summary>
        [Theory]
        [InlineData("12:00", "12:00", true)]
        [InlineData("12:01", null, false)]
        [InlineData(null, "11:59", false)]
        [InlineData("11:00", null, true)]
        [InlineData("00:00", "00:00", true)]
        [InlineData("22:00", "02:00", false)]
        public void The_time_window_is_inclusive_and_open_where_null(string from, string to, bool expected)
        {
            var schedule = AllDay(SchedulePatternType.Everyday);
            schedule.SchedulePatternFromTime = from == null ? null : TimeSpan.Parse(from);
            schedule.SchedulePatternToTime = to == null ? null : TimeSpan.Parse(to);

            Assert.Equal(expected, CheckerAt(Wednesday).Check(schedule));
        }

        [Fact]
        public void Date_bounds_compare_dates_only()
        {
            var checker = CheckerAt(Wednesday);
            // From is 18:00 on the same day, but the check at noon still holds because only dates
            // are compared.
            var startsTonight = AllDay(SchedulePatternType.Everyday);
            startsTonight.EntityFromDate = Wednesday.Date.AddHours(18);
            Assert.True(checker.Check(startsTonight));

            var endsThisMorning = AllDay(SchedulePatternType.Everyday);
            endsThisMorning.EntityToDate = Wednesday.Date;
            Assert.True(checker.Check(endsThisMorning));

            var endedLastNight = AllDay(SchedulePatternType.Everyday);
            // One minute before midnight on the day before ends the schedule for both Check and
            // CheckEndDate.
            endedLastNight.EntityToDate = Wednesday.Date.AddMinutes(-1);
            Assert.False(checker.Check(endedLastNight));
            Assert.False(checker.CheckEndDate(endedLastNight));
        }

        [Fact]
        public void The_store_zone_decides_the_day()
        {
            var utcNow = DateTime.UtcNow;
            // UTC-12 is still on the day before until noon UTC; UTC+14 is on the next day from 10:00 UTC.
            var zoneId = utcNow.Hour < 12 ? "Etc/GMT+12" : "Etc/GMT-14";
            using var scope = TestHost.Start(zoneId);

            // The store clock of a host started in that zone is compared with a conversion of the
            // same UTC instant.
            var storeNow = scope.ServiceProvider.GetRequiredService<ICurrentStoreDateTimeHelper>().CurrentStoreTimeNow();

            Assert.NotEqual(utcNow.Date, storeNow.Date);
            Assert.Equal(TimeZoneInfo.ConvertTimeFromUtc(utcNow, TimeZoneInfo.FindSystemTimeZoneById(zoneId)).Date, storeNow.Date);
        }
    }
}
