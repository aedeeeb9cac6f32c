/*
 * Persisted schedule for one entity, identified by EntityType and EntityId: an optional date range
 * plus a recurring pattern with optional time-of-day and day-of-month bounds, which
 * SchedulingHelper evaluates.
 */
using ObneRia.Nop.Framework.Domain.Enums;

using System;

using Nop.Core;

namespace ObneRia.Nop.Scheduling.Domain
{
    public class Schedule : BaseEntity
    {
        public EntityType EntityType { get; set; }

        public int EntityId { get; set; }

        public DateTime? EntityFromDate { get; set; }

        public DateTime? EntityToDate { get; set; }

        public SchedulePatternType SchedulePatternType { get; set; }

        public TimeSpan? SchedulePatternFromTime { get; set; }

        public TimeSpan? SchedulePatternToTime { get; set; }

        /// <summary>
        /// Day of month used only by the OnExactDay pattern; a null value never matches.
        /// </summary>
        public int? ExactDayValue { get; set; }

        public int? EveryMonthFromDayValue { get; set; }

        public int? EveryMonthToDayValue { get; set; }
    }
}
