/*
 * Renders the admin schedule editor for one entity. InvokeAsync looks up the schedule stored for
 * the entity type and id. When there is none, it inserts a default schedule first, so the view
 * always gets a schedule returned by the service. Both paths map the entity to a ScheduleModel and
 * add the default store time zone before returning the create view. Later edits and deletes of
 * that schedule go through ScheduleAdminController by schedule id.
 */
using Microsoft.AspNetCore.Mvc;
using ObneRia.Nop.Framework.Domain.Enums;
using ObneRia.Nop.Scheduling.Areas.Admin.Models;
using ObneRia.Nop.Scheduling.Services;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Nop.Services.Configuration;
using Nop.Services.Helpers;
using ObneRia.Nop.Scheduling.Areas.Admin.Extensions;
using ObneRia.Nop.Scheduling.Domain;

namespace ObneRia.Nop.Scheduling.Areas.Admin.Components
{
    [ViewComponent(Name = "ScheduleAdmin")]
    public class ScheduleAdminComponent : ViewComponent
    {
        #region Fields

        private readonly ISchedulingService _schedulingService;
        private readonly ISettingService _settingService;
        private readonly IDateTimeHelper _dateTimeHelper;

        #endregion

        #region Constructor

        public ScheduleAdminComponent(ISchedulingService schedulingService,
            ISettingService settingService,
            IDateTimeHelper dateTimeHelper)
        {
            _schedulingService = schedulingService;
            _settingService = settingService;
            _dateTimeHelper = dateTimeHelper;
        }

        #endregion

        #region Methods

        public async Task<IViewComponentResult> InvokeAsync(EntityType entityType, int entityId)
        {
            // A zero id is rejected before any lookup or insert, so no default schedule is ever
            // created for entity id 0.
            if (entityId == 0)
            {
                throw new ArgumentException(nameof(entityId));
            }

            ScheduleModel scheduleModel = null;

            var schedule = await _schedulingService.GetScheduleByEntityTypeAndEntityIdAsync(entityType, entityId);

            if (schedule != null)
            {
                scheduleModel = schedule.ToModel();
            }
            else
            {
                // Opening the editor for an entity with no schedule writes one to storage, so this
                // first render has a side effect.
                scheduleModel = await CreateScheduleAsync(entityType, entityId);
            }

            PrepareStoreTimeZoneInfo(scheduleModel);

            return View(Constants.ViewAdminScheduleCreate, scheduleModel);
        }

        private async Task<ScheduleModel> CreateScheduleAsync(EntityType entityType, int entityId)
        {
            // The default is Everyday with both pattern times at TimeSpan.Zero. Dates and day
            // values are left unset.
            var newSchedule = new Schedule
            {
                EntityType = entityType,
                EntityId = entityId,
                SchedulePatternFromTime = TimeSpan.Zero,
                SchedulePatternToTime = TimeSpan.Zero,
                SchedulePatternType = SchedulePatternType.Everyday
            };

            // The schedule returned by InsertScheduleAsync is mapped, not newSchedule, so the
            // model reflects what the service handed back.
            return (await _schedulingService.InsertScheduleAsync(newSchedule)).ToModel();
        }

        private void PrepareStoreTimeZoneInfo(ScheduleModel model)
        {
            // This is set after mapping on both the found and the created path, so the view always
            // receives the store's default time zone.
            model.StoreTimeZone = _dateTimeHelper.DefaultStoreTimeZone;
        }

        #endregion
    }
}
