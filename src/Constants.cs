/*
 * Holds the plugin's fixed names: its system, folder and display names, the resource prefix that
 * SchedulingInstallerService uses for setting keys, admin view paths, and the table name that
 * NameCompatability maps Schedule onto.
 */
namespace ObneRia.Nop.Scheduling
{
    public class Constants
    {
        public const string SchedulingContextName = "norveria_scheduling_object_context";
        public const string ControllersNamespace = "ObneRia.Nop.Scheduling.Controllers";
        public const string PluginFolderName = "ObneRia.Nop.Scheduling";
        public const string PluginSystemName = "ObneRia.Nop.Scheduling";
        public const string PluginName = "Nop Scheduling";
        public const string PluginResourceName = "ObneRia.Scheduling";

        public const string ViewAdminScheduleCreate = "Create";
        public const string ViewAdminScheduleCreateOrUpdate = "~/Plugins/ObneRia.Core/Areas/Admin/Views/Components/ScheduleAdmin/_CreateOrUpdate.cshtml";

        public const string SCHEDULE_TABLE_NAME = "SS_S_Schedule";
    }
}
