/*
 * Lists the recurrence rules a schedule can follow. Values step by five, and new admin schedules
 * start as Everyday.
 */
namespace ObneRia.Nop.Scheduling.Domain
{
    public enum SchedulePatternType
    {
        Everyday = 5,
        EveryMonth = 10,
        OnOddDays = 15,
        OnEvenDays = 20,
        OnExactDay = 25,
        OnMondays = 30,
        OnTuesdays = 35,
        OnWednesdays = 40,
        OnThursdays = 45,
        OnFridays = 50,
        OnSaturdays = 55,
        OnSundays = 60,
        FromMondayToFriday = 65,
        OnSaturdaysAndSundays = 70
    }
}
