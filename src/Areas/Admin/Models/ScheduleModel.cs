using Nop.Web.Framework;
using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling.Domain;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace ObneRia.Nop.Scheduling.Areas.Admin.Models
{
    /// <summary>
    /// Represents a schedule model
    /// </summary>
    public record ScheduleModel : BaseNopEntityModel
    {
        /// <summary>
        /// Gets or sets the entity type
        /// </summary>
        public EntityType EntityType { get; set; }

        /// <summary>
        /// Gets or sets the entity identifier
        /// </summary>
        public int EntityId { get; set; }

        /// <summary>
        /// Gets or sets the entity from date
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.Schedule.FromDate")]
        [UIHint("KendoUIDateTimeNullable")]
        public DateTime? EntityFromDate { get; set; }

        /// <summary>
        /// Gets or sets the entity to date
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.Schedule.ToDate")]
        [UIHint("KendoUIDateTimeNullable")]
        public DateTime? EntityToDate { get; set; }

        /// <summary>
        /// Gets or sets the schedule pattern
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.SchedulePattern.Type")]
        public SchedulePatternType SchedulePatternType { get; set; }

        /// <summary>
        /// Gets or sets the schedule pattern from time
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.SchedulePattern.FromTime")]
        [UIHint("KendoUITimeSpanNullable")]
        public TimeSpan? SchedulePatternFromTime { get; set; }

        /// <summary>
        /// Gets or sets the schedule pattern to time
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.SchedulePattern.ToTime")]
        [UIHint("KendoUITimeSpanNullable")]
        public TimeSpan? SchedulePatternToTime { get; set; }

        /// <summary>
        /// Gets or sets the exact day value
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.SchedulePattern.ExactDay")]
        public int? ExactDayValue { get; set; }

        /// <summary>
        /// Gets or sets the every month from day value
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.SchedulePattern.EveryMonth.From")]
        public int? EveryMonthFromDayValue { get; set; }

        /// <summary>
        /// Gets or sets the every month to day value
        /// </summary>
        [NopResourceDisplayName("ObneRia.Scheduling.Admin.SchedulePattern.EveryMonth.To")]
        public int? EveryMonthToDayValue { get; set; }

        /// <summary>
        /// Gets or sets the store time zone
        /// </summary>
        public TimeZoneInfo StoreTimeZone { get; set; }
    }
}
