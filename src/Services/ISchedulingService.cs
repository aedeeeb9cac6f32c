/*
 * Declares storage operations for schedules, found either by their own id or by an entity type and
 * entity id pair, plus copying from one entity id to another. ScheduleAdminComponent treats a null
 * result from the pair lookup as no schedule.
 */
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling.Domain;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObneRia.Nop.Scheduling.Services
{
    public interface ISchedulingService
    {
        Task<IList<Schedule>> GetAllSchedulesAsync();
        Task<IList<Schedule>> GetAllSchedulesByEntityTypeAsync(EntityType entityType);
        Task<Schedule> GetScheduleByIdAsync(int id);
        Task<Schedule> GetScheduleByEntityTypeAndEntityIdAsync(EntityType entityType, int entityId);
        Task<Schedule> InsertScheduleAsync(Schedule schedule);
        Task<Schedule> UpdateScheduleAsync(Schedule schedule);
        Task DeleteScheduleAsync(Schedule schedule);
        Task DeleteSchedulesByEntityTypeAsync(EntityType entityType);
        Task CopyScheduleAsync(EntityType entityType, int orignalEntityId, int newEntityId);
    }
}
