/*
 * Reads and writes Schedule rows through the nopCommerce repository and publishes an entity event
 * after each insert, update and delete. Bulk deletion and copying are built from the single-row
 * methods, so they raise the same per-row events. Lookups by entity type and id return the first
 * matching row.
 */
using Nop.Core.Events;
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling.Domain;

using System;
using Nop.Core;
using Nop.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObneRia.Nop.Scheduling.Services
{
    public class SchedulingService : ISchedulingService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IRepository<Schedule> _scheduleRepository;

        public SchedulingService(IEventPublisher eventPublisher, IRepository<Schedule> scheduleRepository)
        {
            _eventPublisher = eventPublisher;
            _scheduleRepository = scheduleRepository;
        }

        public async Task<IList<Schedule>> GetAllSchedulesAsync()
        {
            // Loads the whole table into memory.
            return await _scheduleRepository.Table.ToListAsync();
        }

        public async Task<IList<Schedule>> GetAllSchedulesByEntityTypeAsync(EntityType entityType)
        {
            return await _scheduleRepository.Table.Where(schedule => schedule.EntityType == entityType)
                                            .ToListAsync();
        }

        public async Task<Schedule> GetScheduleByIdAsync(int id)
        {
            return await _scheduleRepository.GetByIdAsync(id, null, true);
        }

        public async Task<Schedule> GetScheduleByEntityTypeAndEntityIdAsync(EntityType entityType, int entityId)
        {
            // Zero is treated as a missing id and rejected with ArgumentNullException rather than
            // queried.
            if (entityId == 0)
            {
                throw new ArgumentNullException(nameof(entityId));
            }

            // Returns null when the entity has no schedule, and only the first row if several
            // match.
            return await _scheduleRepository.Table.Where(schedule => schedule.EntityType == entityType && schedule.EntityId == entityId)
                                            .FirstOrDefaultAsync();
        }

        public async Task<Schedule> InsertScheduleAsync(Schedule schedule)
        {
            if (schedule == null)
            {
                throw new ArgumentNullException(nameof(schedule));
            }

            // The event is published only after the row is stored, so handlers see a persisted
            // entity; the same instance is returned.
            await this._scheduleRepository.InsertAsync(schedule);
            await _eventPublisher.EntityInsertedAsync(schedule);

            return schedule;
        }

        public async Task<Schedule> UpdateScheduleAsync(Schedule schedule)
        {
            if (schedule == null)
            {
                throw new ArgumentNullException(nameof(schedule));
            }

            // Same order as insert: store the row, then publish the updated event.
            await this._scheduleRepository.UpdateAsync(schedule);
            await _eventPublisher.EntityUpdatedAsync(schedule);

            return schedule;
        }

        public async Task DeleteScheduleAsync(Schedule schedule)
        {
            if (schedule == null)
            {
                throw new ArgumentNullException(nameof(schedule));
            }

            // The deleted event follows the removal, as with insert and update.
            await _scheduleRepository.DeleteAsync(schedule);
            await _eventPublisher.EntityDeletedAsync(schedule);
        }

        public async Task DeleteSchedulesByEntityTypeAsync(EntityType entityType)
        {
            // An undefined value, such as a cast integer outside the enum, returns without
            // touching the table.
            if (!Enum.IsDefined(typeof(EntityType), entityType))
            {
                return;
            }

            var schedules = await GetAllSchedulesByEntityTypeAsync(entityType);
            // Deletes one row at a time through DeleteScheduleAsync, so each removed schedule
            // raises its own deleted event.
            foreach (var schedule in schedules)
            {
                await DeleteScheduleAsync(schedule);
            }
        }

        public async Task CopyScheduleAsync(EntityType entityType, int originalEntityId, int newEntityId)
        {
            var originalEntityScheduling = await GetScheduleByEntityTypeAndEntityIdAsync(entityType, originalEntityId);
            // Copying from an entity with no schedule throws NullReferenceException; an
            // originalEntityId of 0 has already thrown ArgumentNullException in the lookup.
            if (originalEntityScheduling == null)
            {
                throw new NullReferenceException("There is no scheduling for that entity.");
            }

            // Copies every field except Id, so the insert creates a separate row owned by
            // newEntityId; EntityType is taken from the found row, which equals the requested
            // type.
            var schedule = new Schedule
            {
                EntityType = originalEntityScheduling.EntityType,
                EntityId = newEntityId,
                EntityFromDate = originalEntityScheduling.EntityFromDate,
                EntityToDate = originalEntityScheduling.EntityToDate,
                SchedulePatternType = originalEntityScheduling.SchedulePatternType,
                SchedulePatternFromTime = originalEntityScheduling.SchedulePatternFromTime,
                SchedulePatternToTime = originalEntityScheduling.SchedulePatternToTime,
                ExactDayValue = originalEntityScheduling.ExactDayValue,
                EveryMonthFromDayValue = originalEntityScheduling.EveryMonthFromDayValue,
                EveryMonthToDayValue = originalEntityScheduling.EveryMonthToDayValue,
            };

            await InsertScheduleAsync(schedule);
        }
    }
}
