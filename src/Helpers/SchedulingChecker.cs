/*
 * Decides whether a schedule is active now by chaining SchedulingHelper checks, returning false at
 * the first one that fails.
 */
using ObneRia.Nop.Scheduling.Domain;

namespace ObneRia.Nop.Scheduling.Helpers
{
    public class SchedulingChecker : ISchedulingChecker
    {
        private readonly ISchedulingHelper _schedulingHelper;

        public SchedulingChecker(ISchedulingHelper schedulingHelper)
        {
            this._schedulingHelper = schedulingHelper;
        }

        /// <summary>
        /// Active only when today is on or after the from date, on or before the to date, and the
        /// pattern matches the current store time.
        /// </summary>
        public bool Check(Schedule schedule)
        {
            if (!this._schedulingHelper.CheckFromDate(schedule))
            {
                return false;
            }

            if (!this._schedulingHelper.CheckToDate(schedule))
            {
                return false;
            }

            if (!this._schedulingHelper.CheckPattern(schedule))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Skips the from-date check, so a schedule that has not started yet still passes if its
        /// end date and pattern do.
        /// </summary>
        public bool CheckEndDate(Schedule schedule)
        {
            if (!this._schedulingHelper.CheckToDate(schedule))
            {
                return false;
            }

            if (!this._schedulingHelper.CheckPattern(schedule))
            {
                return false;
            }

            return true;
        }
    }
}
