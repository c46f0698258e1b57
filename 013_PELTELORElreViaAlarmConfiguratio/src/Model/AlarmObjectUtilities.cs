using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>Finds the alarm objects an alarm configuration uses.</summary>
    internal static class AlarmObjectUtilities
    {
        /// <summary>
        /// The alarm groups of the configuration and the alarm group templates of its application.
        /// </summary>
        internal static void FillAlarmGroupObjects(int nProjectHandle, Guid alarmConfigGuid, out AlarmGroupObject[] alarmGroups, out AlarmGroupTemplateObject[] alarmGroupTemplates)
        {
            IObjectManager objectManager = APEnvironment.ObjectMgr;
            alarmGroups = objectManager.GetMetaObjectStub(nProjectHandle, alarmConfigGuid).SubObjectGuids
                .Select(g => objectManager.GetObjectToRead(nProjectHandle, g).Object).OfType<AlarmGroupObject>().ToArray();
            Guid appGuid = AlarmCommon.GetApplicationGuid(nProjectHandle, alarmConfigGuid);
            alarmGroupTemplates = appGuid == Guid.Empty ? new AlarmGroupTemplateObject[0]
                : objectManager.GetAllObjectsOfApplication(nProjectHandle, typeof(AlarmGroupTemplateObject), appGuid, false).Cast<AlarmGroupTemplateObject>().ToArray();
        }

        /// <summary>
        /// The alarm classes that the alarms of the groups and of the templates of the alarm
        /// instances refer to, each once, with the namespace each is found in.
        /// </summary>
        internal static void DetermineUsedAlarmClasses(AlarmGroupObject[] alarmGroups, AlarmConfigurationObject alarmConfig, out IEnumerable<AlarmClassObject> usedAlarmClasses, out IEnumerable<string> usedAlarmClassesNamespaces)
        {
            int nProjectHandle = alarmConfig.MetaObject.ProjectHandle;
            Guid configGuid = alarmConfig.MetaObject.ObjectGuid;
            IEnumerable<IAlarm> alarms = (alarmGroups ?? new AlarmGroupObject[0]).SelectMany(g => g.AlarmsFast);
            if (alarmConfig.AlarmInstanceManager != null)
            {
                alarms = alarms.Concat(alarmConfig.AlarmInstanceManager.AlarmInstances.Where(i => i.CreateAlarm)
                    .Select(i => i.GetAlarmGroupTemplate(nProjectHandle, configGuid)).OfType<IAlarmGroupObject4>().SelectMany(t => t.AlarmsFast));
            }
            var classes = new List<AlarmClassObject>();
            var namespaces = new List<string>();
            foreach (IAlarm4 alarm in alarms.OfType<IAlarm4>())
            {
                var alarmClass = FindAlarmClass(nProjectHandle, alarm.FullAlarmClassName) as AlarmClassObject;
                if (alarmClass != null && !classes.Contains(alarmClass))
                {
                    classes.Add(alarmClass);
                    int iDot = alarm.FullAlarmClassName.LastIndexOf('.');
                    namespaces.Add(iDot < 0 ? string.Empty : alarm.FullAlarmClassName.Substring(0, iDot));
                }
            }
            usedAlarmClasses = classes;
            usedAlarmClassesNamespaces = namespaces;
        }

        /// <summary>
        /// The alarm class of a name; "Namespace.Name" is looked up in the library project of that
        /// id, a bare name in the project. Null when there is none.
        /// </summary>
        internal static IAlarmClassObject FindAlarmClass(int nProjectHandle, string stFullName)
        {
            if (string.IsNullOrEmpty(stFullName))
                return null;
            int iDot = stFullName.LastIndexOf('.');
            int nClassProject = nProjectHandle;
            if (iDot >= 0)
            {
                IProject library = APEnvironment.Engine.Projects.Projects.FirstOrDefault(p => string.Equals(p.Id, stFullName.Substring(0, iDot), StringComparison.OrdinalIgnoreCase));
                if (library == null)
                    return null;
                nClassProject = library.Handle;
            }
            return APEnvironment.ObjectMgr.GetAllObjects(nClassProject, stFullName.Substring(iDot + 1))
                .Select(g => APEnvironment.ObjectMgr.GetObjectToRead(nClassProject, g).Object).OfType<IAlarmClassObject>().FirstOrDefault();
        }
    }

    /// <summary>Finds alarm classes and groups of a configuration that share an internal id.</summary>
    internal static class DuplicateAlarmObjectFinder
    {
        /// <summary>
        /// The used classes together with the classes of the configuration, grouped by internal id:
        /// the classes of ids held more than once, and one used class for each id.
        /// </summary>
        internal static void FindDuplicateAlarmClasses(IMetaObject alarmConfigMetaObject, AlarmClassObject[] usedAlarmClasses, out IEnumerable<AlarmConfigurationChildObject> duplicateAlarmClasses, out IEnumerable<AlarmConfigurationChildObject> uniqueUsedAlarmClasses)
        {
            IEnumerable<AlarmClassObject> configClasses = alarmConfigMetaObject.SubObjectGuids
                .Select(g => APEnvironment.ObjectMgr.GetObjectToRead(alarmConfigMetaObject.ProjectHandle, g).Object).OfType<AlarmClassObject>();
            duplicateAlarmClasses = usedAlarmClasses.Union(configClasses).GroupBy(c => c.InternalID).Where(g => g.Count() > 1).SelectMany(g => g).ToList();
            uniqueUsedAlarmClasses = usedAlarmClasses.GroupBy(c => c.InternalID).Select(g => g.First()).ToList();
        }

        internal static IEnumerable<AlarmConfigurationChildObject> FindDuplicateAlarmGroups(AlarmGroupObject[] alarmGroups)
        {
            return alarmGroups.GroupBy(g => g.InternalID).Where(g => g.Count() > 1).SelectMany(g => g).ToList();
        }
    }

    internal enum AlarmSettingsCheckError
    {
        Ok,
        InvalidTaskInterval,
        InvalidTaskPriority,
    }

    /// <summary>Checks the settings of the alarm storage task.</summary>
    internal sealed class AlarmSettingsCheck
    {
        internal const int MIN_TASK_INTERVAL = 1;
        internal const int MAX_TASK_INTERVAL = 999;
        internal const int MAX_TASK_PRIORITY = 31;

        /// <summary>The interval in milliseconds; it must stay below 1000 so that it packs with the priority.</summary>
        internal AlarmSettingsCheckError CheckTaskInterval(int iInterval)
        {
            return iInterval >= MIN_TASK_INTERVAL && iInterval <= MAX_TASK_INTERVAL ? AlarmSettingsCheckError.Ok : AlarmSettingsCheckError.InvalidTaskInterval;
        }

        internal AlarmSettingsCheckError CheckTaskPriority(int iPriority)
        {
            return iPriority >= 0 && iPriority <= MAX_TASK_PRIORITY ? AlarmSettingsCheckError.Ok : AlarmSettingsCheckError.InvalidTaskPriority;
        }
    }
}
