/*
 * Declares separate boolean tests on a schedule: its from and to dates, its time window including
 * a zero-time case, and one test per kind of pattern. Single weekdays share one test that takes a
 * DayOfWeek argument.
 */
using System;
using ObneRia.Nop.Scheduling.Domain;

namespace ObneRia.Nop.Scheduling.Helpers
{
    public interface ISchedulingHelper
    {
        bool CheckPattern(Schedule schedule);
        bool CheckFromDate(Schedule schedule);
        bool CheckToDate(Schedule schedule);
        bool CheckIfScheduleTimeIsZero(Schedule schedule);
        bool CheckScheduleTime(Schedule schedule);
        bool CheckTime(Schedule schedule);
        bool CheckEveryDay(Schedule schedule);
        bool CheckEveryMonth(Schedule schedule);
        bool CheckOddDay(Schedule schedule);
        bool CheckEvenDay(Schedule schedule);
        bool CheckExactDay(Schedule schedule);
        bool CheckDayOfWeek(Schedule schedule, DayOfWeek dayOfWeek);
        bool CheckFromMondayToFriday(Schedule schedule);
        bool CheckSaturdaysAndSundays(Schedule schedule);
    }
}
