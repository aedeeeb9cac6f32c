/*
 * Maps the Schedule entity for Entity Framework Core, storing it in the table named by a shared
 * constant and keying rows on Id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Nop.Data.Mapping;
using ObneRia.Nop.Scheduling.Domain;

namespace ObneRia.Nop.Scheduling.Data
{
    public class ScheduleMap : NopEntityTypeConfiguration<Schedule>
    {
        public override void Configure(EntityTypeBuilder<Schedule> builder)
        {
            builder.ToTable(Constants.SCHEDULE_TABLE_NAME);
            builder.HasKey(x => x.Id);
        }
    }
}
