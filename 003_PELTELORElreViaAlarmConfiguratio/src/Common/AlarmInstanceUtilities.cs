using System;
using System.Linq;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager;
using _3S.ElreVia.AlarmConfigurationObjects;

namespace _3S.ElreVia.AlarmConfigurationEditors.Common
{
    /// <summary>What the alarm manager commands work on: the alarm manager editor in front.</summary>
    internal static class AlarmInstanceUtilities
    {
        /// <summary>The controller of the alarm manager editor in front; null when it is not in front.</summary>
        internal static AlarmManagerInstancesEditorController GetAlarmManagerObjectEditorController()
        {
            return (APEnvironment.Engine.Frame?.EditorViewInFront as AlarmManagerObjectEditorView)?.InstancesController;
        }

        /// <summary>The names of the alarm groups of the alarm configuration in the editor in front.</summary>
        internal static string[] GetAllAlarmGroupObject()
        {
            AlarmManagerInstancesEditorController controller = GetAlarmManagerObjectEditorController();
            return controller == null ? new string[0] : controller.GetAlarmGroups().Select(g => g.MetaObject.Name).ToArray();
        }

        /// <summary>
        /// "Namespace.Name" of a template from a library, its bare name in the project. A template
        /// that is gone shows the name the instance keeps.
        /// </summary>
        internal static string GetAlarmGroupTemplateQualifiedName(IAlarmGroupTemplateObject alarmGroupTemplate, IAlarmInstance alarmInstance, int nProjectHandle, Guid applicationGuid)
        {
            if (alarmGroupTemplate?.MetaObject == null)
                return alarmInstance == null ? string.Empty : alarmInstance.AlarmGroupTemplateName + string.Format(" ({0})", Strings.NotExisting);
            string stNamespace = alarmGroupTemplate.GetLibraryNameSpace(nProjectHandle, applicationGuid);
            return string.IsNullOrWhiteSpace(stNamespace) ? alarmGroupTemplate.MetaObject.Name : stNamespace + "." + alarmGroupTemplate.MetaObject.Name;
        }
    }
}
