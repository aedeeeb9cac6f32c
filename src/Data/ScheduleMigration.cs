using FluentMigrator;

using Nop.Data;

using ObneRia.Nop.Scheduling.Domain;

namespace ObneRia.Nop.Scheduling.Data
{
    /// <summary>
    /// Creates the schedule table (see ScheduleBuilder and NameCompatability); reversing drops it.
    /// </summary>
    [Migration(1)]
    public class ScheduleMigration : AutoReversingMigration
    {
        public override void Up()
        {
            Create.TableFor<Schedule>();
        }
    }
}
