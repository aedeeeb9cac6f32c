/*
 * Overrides the column types for four Schedule properties: the two enum properties are stored as
 * integers, and the two pattern times are stored as nullable SQL TIME columns.
 */
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling.Domain;

using FluentMigrator.Builders.Create.Table;

using Nop.Data.Mapping.Builders;

namespace ObneRia.Nop.Scheduling.Data.Mapping.Builders
{
    public class ScheduleBuilder : NopEntityBuilder<Schedule>
    {
        public override void MapEntity(CreateTableExpressionBuilder table)
        {
            table.WithColumn(nameof(Schedule.EntityType)).AsInt32()
                .WithColumn(nameof(Schedule.SchedulePatternType)).AsInt32()
                .WithColumn(nameof(Schedule.SchedulePatternFromTime)).AsCustom("TIME").Nullable()
                .WithColumn(nameof(Schedule.SchedulePatternToTime)).AsCustom("TIME").Nullable();
        }
    }
}
