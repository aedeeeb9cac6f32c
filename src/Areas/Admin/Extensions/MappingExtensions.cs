using ObneRia.Nop.Framework.AutoMapper;
using ObneRia.Nop.Scheduling.Areas.Admin.Models;
using ObneRia.Nop.Scheduling.Domain;

namespace ObneRia.Nop.Scheduling.Areas.Admin.Extensions
{
    /// <summary>
    /// Thin wrappers over the shared AutoMapper configuration, so callers convert between Schedule
    /// and ScheduleModel without naming the mapper.
    /// </summary>
    public static class MappingExtensions
    {
        /// <summary>
        /// Maps a schedule entity to a schedule model
        /// </summary>
        /// <param name="entity">Schedule entity</param>
        /// <returns>Schedule model</returns>
        public static ScheduleModel ToModel(this Schedule entity)
        {
            return AutoMapperConfiguration7Spikes.MapTo<Schedule, ScheduleModel>(entity);
        }

        /// <summary>
        /// Maps a schedule model to a schedule entity
        /// </summary>
        /// <param name="model">Schedule model</param>
        /// <returns>Schedule entity</returns>
        public static Schedule ToEntity(this ScheduleModel model)
        {
            return AutoMapperConfiguration7Spikes.MapTo<ScheduleModel, Schedule>(model);
        }

        /// <summary>
        /// Maps a schedule model to an existing schedule entity
        /// </summary>
        /// <param name="model">Schedule model</param>
        /// <param name="destination">Destination (existing schedule) entity</param>
        /// <returns>Schedule entity</returns>
        public static Schedule ToEntity(this ScheduleModel model, Schedule destination)
        {
            // Fills the passed entity instead of creating a new one; use this form when applying a
            // model to a schedule already loaded.
            return AutoMapperConfiguration7Spikes.MapTo(model, destination);
        }
    }
}
