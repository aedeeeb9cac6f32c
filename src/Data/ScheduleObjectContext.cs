/*
 * Provides an Entity Framework Core context for Schedule entities whose overrides apply the
 * Schedule mapping and name that table for dropping.
 */
using Microsoft.EntityFrameworkCore;
using ObneRia.Nop.Framework.Data;
using ObneRia.Nop.Scheduling.Domain;
using System.Collections.Generic;

namespace ObneRia.Nop.Scheduling.Data
{
    public class ScheduleObjectContext : BasenorveRiaObjectContext
    {
        public ScheduleObjectContext(DbContextOptions<ScheduleObjectContext> options)
            : base(options)
        {
        }

        #region Methods

        public override void AddEntityFrameworkMappings(ModelBuilder modelBuilder)
        {
            modelBuilder.ApplyConfiguration(new ScheduleMap());
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Lists only the Schedule table, from the same constant the mapping uses, so the dropped
        /// table matches the mapped one.
        /// </summary>
        protected override List<string> GetTablesToDrop()
        {
            return new List<string>
            {
                Constants.SCHEDULE_TABLE_NAME
            };
        }

        #endregion
    }
}
