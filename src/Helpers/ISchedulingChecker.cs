/*
 * Declares two boolean tests on a schedule, one general and one on its end date.
 */
using ObneRia.Nop.Scheduling.Domain;

namespace ObneRia.Nop.Scheduling.Helpers
{
    public interface ISchedulingChecker
    {
        bool Check(Schedule schedule);
        bool CheckEndDate(Schedule schedule);
    }
}
