/*
 * Tells the data layer to store Schedule in the table named by Constants.SCHEDULE_TABLE_NAME and
 * renames no columns; each property read builds a fresh dictionary.
 */
using ObneRia.Nop.Scheduling.Domain;

using System;
using System.Collections.Generic;

using Nop.Data.Mapping;

namespace ObneRia.Nop.Scheduling.Data.Mapping
{
    public class NameCompatability : INameCompatibility
    {
        public Dictionary<Type, string> TableNames => new Dictionary<Type, string>
        {
            {typeof(Schedule), Constants.SCHEDULE_TABLE_NAME}
        };

        public Dictionary<(Type type, string columnName), string> ColumnName => new Dictionary<(Type type, string columnName), string>
        {
        };
    }
}
