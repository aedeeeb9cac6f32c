/*
 * Evaluates each part of a Schedule against the current store time from
 * ICurrentStoreDateTimeHelper. CheckFromDate and CheckToDate test the entity date range.
 * CheckPattern dispatches on SchedulePatternType to a day test that, when it passes, defers to
 * CheckTime for the time-of-day window. CheckTime treats a window of exactly 00:00 to 00:00 as all
 * day; otherwise it applies inclusive bounds, and a null bound is open. Nothing is cached, and
 * every check reads the clock afresh.
 */
using ObneRia.Nop.Scheduling.Domain;

using System;

namespace ObneRia.Nop.Scheduling.Helpers
{
    public class SchedulingHelper: ISchedulingHelper
    {
        private readonly ICurrentStoreDateTimeHelper _currentStoreTimeHelper;
        public SchedulingHelper(ICurrentStoreDateTimeHelper currentStoreTimeHelper)
        {
            this._currentStoreTimeHelper = currentStoreTimeHelper;
        }

        /// <summary>
        /// Each pattern first tests the day and then the time window; an enum value not listed here
        /// returns false, so an unknown pattern never matches.
        /// </summary>
        public bool CheckPattern(Schedule schedule)
        {
            switch(schedule.SchedulePatternType)
            {
                case SchedulePatternType.Everyday:
                    return this.CheckEveryDay(schedule);
                case SchedulePatternType.EveryMonth:
                    return this.CheckEveryMonth(schedule);
                case SchedulePatternType.OnOddDays:
                    return this.CheckOddDay(schedule);
                case SchedulePatternType.OnEvenDays:
                    return this.CheckEvenDay(schedule);
                case SchedulePatternType.OnExactDay:
                    return this.CheckExactDay(schedule);
                case SchedulePatternType.OnMondays:
                    return this.CheckDayOfWeek(schedule, DayOfWeek.Monday);
                case SchedulePatternType.OnTuesdays:
                    return this.CheckDayOfWeek(schedule, DayOfWeek.Tuesday);
                case SchedulePatternType.OnWednesdays:
                    return this.CheckDayOfWeek(schedule, DayOfWeek.Wednesday);
                case SchedulePatternType.OnThursdays:
                    return this.CheckDayOfWeek(schedule, DayOfWeek.Thursday);
                case SchedulePatternType.OnFridays:
                    return this.CheckDayOfWeek(schedule, DayOfWeek.Friday);
                case SchedulePatternType.OnSaturdays:
                    return this.CheckDayOfWeek(schedule, DayOfWeek.Saturday);
                case SchedulePatternType.OnSundays:
                    return this.CheckDayOfWeek(schedule, DayOfWeek.Sunday);
                case SchedulePatternType.FromMondayToFriday:
                    return this.CheckFromMondayToFriday(schedule);
                case SchedulePatternType.OnSaturdaysAndSundays:
                    return this.CheckSaturdaysAndSundays(schedule);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Compares dates only, ignoring time of day: a from date of today at 18:00 already passes
        /// at 08:00. A null date means there is no start limit.
        /// </summary>
        public bool CheckFromDate(Schedule schedule)
        {
            if (schedule.EntityFromDate == null)
            {
                return true;
            }

            if (schedule.EntityFromDate.Value.Date > this._currentStoreTimeHelper.CurrentStoreTimeNow().Date)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Also compares dates only, so a schedule ending today stays valid until store midnight; a
        /// null date means there is no end limit.
        /// </summary>
        public bool CheckToDate(Schedule schedule)
        {
            if (schedule.EntityToDate == null)
            {
                return true;
            }

            if (schedule.EntityToDate.Value.Date < this._currentStoreTimeHelper.CurrentStoreTimeNow().Date)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when both times are set and both are zero; that pair is read as an all-day
        /// window.
        /// </summary>
        public bool CheckIfScheduleTimeIsZero(Schedule schedule)
        {
            var schedulePatternFromTime = schedule.SchedulePatternFromTime;
            var schedulePatternToTime = schedule.SchedulePatternToTime;

            if (schedulePatternFromTime != null && schedulePatternFromTime.Value == TimeSpan.Zero && schedulePatternToTime != null && schedulePatternToTime.Value == TimeSpan.Zero)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both bounds are inclusive: with 09:00 to 17:00, 17:00:00 passes and 17:00:01 fails. A
        /// from time later than the to time, such as 22:00 to 02:00, matches no time of day.
        /// </summary>
        public bool CheckScheduleTime(Schedule schedule)
        {
            var schedulePatternFromTime = schedule.SchedulePatternFromTime;
            var schedulePatternToTime = schedule.SchedulePatternToTime;

            if (schedulePatternFromTime != null && schedulePatternFromTime.Value > this._currentStoreTimeHelper.CurrentStoreTimeNow().TimeOfDay)
            {
                return false;
            }

            if (schedulePatternToTime != null && schedulePatternToTime.Value < this._currentStoreTimeHelper.CurrentStoreTimeNow().TimeOfDay)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The all-day check comes first because a 00:00 to 00:00 window would otherwise match only
        /// the single instant of midnight.
        /// </summary>
        public bool CheckTime(Schedule schedule)
        {
            if (this.CheckIfScheduleTimeIsZero(schedule))
            {
                return true;
            }

            if (this.CheckScheduleTime(schedule))
            {
                return true;
            }

            return false;
        }

        public bool CheckEveryDay(Schedule schedule)
        {
            return this.CheckTime(schedule);
        }

        /// <summary>
        /// The day-of-month range is inclusive: with 5 to 20, days 5 through 20 pass and day 21
        /// fails. A null end means the range runs through month end.
        /// </summary>
        public bool CheckEveryMonth(Schedule schedule)
        {
            var everyMonthFromDayValue = schedule.EveryMonthFromDayValue;
            var everyMonthToDayValue = schedule.EveryMonthToDayValue;

            if (everyMonthFromDayValue != null && everyMonthFromDayValue.Value > this._currentStoreTimeHelper.CurrentStoreTimeNow().Day)
            {
                return false;
            }

            if (everyMonthToDayValue != null && everyMonthToDayValue.Value < this._currentStoreTimeHelper.CurrentStoreTimeNow().Day)
            {
                return false;
            }

            return this.CheckTime(schedule);
        }

        /// <summary>
        /// Uses the day of the month, not a running day count, so the 31st and the following 1st
        /// both count as odd.
        /// </summary>
        public bool CheckOddDay(Schedule schedule)
        {
            return (this._currentStoreTimeHelper.CurrentStoreTimeNow().Day % 2 != 0 && this.CheckTime(schedule));
        }

        public bool CheckEvenDay(Schedule schedule)
        {
            return (this._currentStoreTimeHelper.CurrentStoreTimeNow().Day % 2 == 0 && this.CheckTime(schedule));
        }

        /// <summary>
        /// A null ExactDayValue compares unequal to any day, so the pattern never matches.
        /// </summary>
        public bool CheckExactDay(Schedule schedule)
        {
            return (this._currentStoreTimeHelper.CurrentStoreTimeNow().Day == schedule.ExactDayValue && this.CheckTime(schedule));
        }

        /// <summary>
        /// Shared by the seven single-weekday patterns.
        /// </summary>
        public bool CheckDayOfWeek(Schedule schedule, DayOfWeek dayOfWeek)
        {
            return (this._currentStoreTimeHelper.CurrentStoreTimeNow().DayOfWeek == dayOfWeek && this.CheckTime(schedule));
        }

        /// <summary>
        /// Relies on DayOfWeek numbering Sunday as 0 and Monday to Saturday as 1 to 6, so Monday
        /// through Friday forms a contiguous range.
        /// </summary>
        public bool CheckFromMondayToFriday(Schedule schedule)
        {
            if (this._currentStoreTimeHelper.CurrentStoreTimeNow().DayOfWeek >= DayOfWeek.Monday && this._currentStoreTimeHelper.CurrentStoreTimeNow().DayOfWeek <= DayOfWeek.Friday)
            {
                return this.CheckTime(schedule);
            }

            return false;
        }

        public bool CheckSaturdaysAndSundays(Schedule schedule)
        {
            if (this._currentStoreTimeHelper.CurrentStoreTimeNow().DayOfWeek == DayOfWeek.Saturday ||
                this._currentStoreTimeHelper.CurrentStoreTimeNow().DayOfWeek == DayOfWeek.Sunday)
            {
                return this.CheckTime(schedule);
            }

            return false;
        }
    }
}
