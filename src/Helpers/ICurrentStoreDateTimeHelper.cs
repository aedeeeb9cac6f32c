/*
 * Declares one method that returns the current store date and time.
 */
using System;

namespace ObneRia.Nop.Scheduling.Helpers
{
    public interface ICurrentStoreDateTimeHelper
    {
        DateTime CurrentStoreTimeNow();
    }
}
