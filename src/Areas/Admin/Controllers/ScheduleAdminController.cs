/*
 * Handles the two posts from the schedule editor, both guarded by an antiforgery token.
 * UpdateSchedule loads the stored schedule by the posted model's id and copies the editable fields
 * onto it. DeleteSchedule removes a schedule by id. Each answers with JSON whose Success flag is
 * false only when no schedule has the given id. Schedules are not created here;
 * ScheduleAdminComponent inserts them when the editor is first shown.
 */
using Microsoft.AspNetCore.Mvc;
using ObneRia.Nop.Scheduling.Areas.Admin.Models;
using ObneRia.Nop.Scheduling.Services;
using System;
using System.Threading.Tasks;
using ObneRia.Nop.Scheduling.Domain;
using ObneRia.Nop.Framework.Areas.Admin.Controllers;
using ObneRia.Nop.Scheduling.Areas.Admin.Extensions;

namespace ObneRia.Nop.Scheduling.Areas.Admin.Controllers
{
    /// <summary>
    /// Represents the schedule admin controller
    /// </summary>
    public class ScheduleAdminController : Base7SpikesAdminController
    {
        #region Fields

        private readonly ISchedulingService _schedulingService;

        #endregion

        #region Constructor

        public ScheduleAdminController(ISchedulingService schedulingService) 
        {
            _schedulingService = schedulingService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Update the schedule
        /// </summary>
        /// <param name="model">The data of the model</param>
        /// <returns>The success of the update</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> UpdateSchedule(ScheduleModel model)
        {
            // Only the fields copied below change, so EntityType, EntityId and StoreTimeZone in
            // the post are ignored and a posted model cannot move a schedule to another entity.
            var schedule = await _schedulingService.GetScheduleByIdAsync(model.Id);

            var success = false;

            if (schedule != null)
            {
                schedule.EntityFromDate = model.EntityFromDate;
                schedule.EntityToDate = model.EntityToDate;
                schedule.SchedulePatternType = model.SchedulePatternType;
                schedule.SchedulePatternFromTime = model.SchedulePatternFromTime;
                schedule.SchedulePatternToTime = model.SchedulePatternToTime;
                // All three day values are copied whatever the pattern type, so values entered for
                // other patterns stay stored alongside the chosen one.
                schedule.ExactDayValue = model.ExactDayValue;
                schedule.EveryMonthFromDayValue = model.EveryMonthFromDayValue;
                schedule.EveryMonthToDayValue = model.EveryMonthToDayValue;

                // Success is set only after this call returns; if the update throws, the exception
                // escapes and no JSON reply is built.
                await _schedulingService.UpdateScheduleAsync(schedule);

                success = true;
            }

            return Json(new { Success = success });
        }

        /// <summary>
        /// Delete a single schedule
        /// </summary>
        /// <param name="id">The id of the schedule</param>
        /// <returns>The success of the operation</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> DeleteSchedule(int id)
        {
            var schedule = await _schedulingService.GetScheduleByIdAsync(id);

            var success = false;

            // An unknown id is not an error: posting one gives {"Success": false} and nothing is
            // deleted.
            if (schedule != null)
            {
                await _schedulingService.DeleteScheduleAsync(schedule);

                success = true;
            }

            return Json(new { Success = success });
        }

        #endregion
    }
}
