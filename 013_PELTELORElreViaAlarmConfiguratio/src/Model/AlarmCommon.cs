using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.TargetSettings;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Lookups and counts that the alarm instance service and the code generators share.
    /// </summary>
    internal static class AlarmCommon
    {
        /// <summary>Name of the alarm group that new alarm instances are put in.</summary>
        internal const string DEFAULT_INSTANCE_ALARM_GROUP = "AlarmInstances";

        private const int DEFAULT_NUMBER_LATCH_VARS = 2;

        internal static Guid GetApplicationGuid(int nProjectHandle, Guid objectGuid)
        {
            Guid appGuid, deviceGuid;
            GetDeviceAndAppGuid(nProjectHandle, objectGuid, out appGuid, out deviceGuid);
            return appGuid;
        }

        /// <summary>The nearest application and device above an object; Guid.Empty where there is none.</summary>
        internal static void GetDeviceAndAppGuid(int nProjectHandle, Guid objectGuid, out Guid appGuid, out Guid deviceGuid)
        {
            appGuid = Guid.Empty;
            deviceGuid = Guid.Empty;
            IObjectManager objectManager = APEnvironment.ObjectMgr;
            for (Guid guid = objectGuid; guid != Guid.Empty && objectManager.ExistsObject(nProjectHandle, guid); )
            {
                IMetaObjectStub stub = objectManager.GetMetaObjectStub(nProjectHandle, guid);
                if (appGuid == Guid.Empty && typeof(IApplicationObject).IsAssignableFrom(stub.ObjectType))
                    appGuid = guid;
                if (deviceGuid == Guid.Empty && typeof(IDeviceObject).IsAssignableFrom(stub.ObjectType))
                    deviceGuid = guid;
                guid = stub.ParentObjectGuid;
            }
        }

        /// <summary>The target settings of the device the object belongs to; null without a device.</summary>
        internal static ITargetSettings GetTargetSettings(IObject obj)
        {
            Guid appGuid, deviceGuid;
            GetDeviceAndAppGuid(obj.MetaObject.ProjectHandle, obj.MetaObject.ObjectGuid, out appGuid, out deviceGuid);
            if (deviceGuid == Guid.Empty)
                return null;
            var device = APEnvironment.ObjectMgr.GetObjectToRead(obj.MetaObject.ProjectHandle, deviceGuid).Object as IDeviceObject;
            return device == null ? null : APEnvironment.TargetSettingsMgr?.Settings?.GetTargetSettingsById(device.DeviceIdentification);
        }

        /// <summary>"Namespace.Name" of a template from a library, its bare name in the project; empty without one.</summary>
        internal static string GetQualifiedLibraryName(IAlarmGroupTemplateObject alarmGroupTemplate, int nProjectHandle, Guid appGuid)
        {
            if (alarmGroupTemplate == null || alarmGroupTemplate.MetaObject == null)
                return string.Empty;
            string stNamespace = alarmGroupTemplate.GetLibraryNameSpace(nProjectHandle, appGuid);
            return string.IsNullOrEmpty(stNamespace) ? alarmGroupTemplate.MetaObject.Name : stNamespace + "." + alarmGroupTemplate.MetaObject.Name;
        }

        /// <summary>
        /// Reports the alarm instances whose template is gone, after the messages of the last check
        /// are cleared.
        /// </summary>
        internal static void PerformAlarmInstanceCheck(int nProjectHandle, Guid alarmConfigGuid)
        {
            AlarmManagementMessageCategory.ClearMessages();
            var alarmConfig = APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, alarmConfigGuid).Object as IAlarmConfigurationObject3;
            if (alarmConfig?.AlarmInstanceManager == null)
                return;
            foreach (IAlarmInstance instance in alarmConfig.AlarmInstanceManager.AlarmInstances)
            {
                if (instance.GetAlarmGroupTemplate(nProjectHandle, alarmConfigGuid) == null)
                    AlarmManagementMessageCategory.AddMessage(string.Format(Strings.AlarmInstanceCheck_Warning_TemplateNotFound, instance.VariableInstance, instance.AlarmGroupTemplateName),
                        nProjectHandle, alarmConfigGuid, Utils.EditorPositionCalculator.CalculateEditorPosition(EmbeddedSubelement.AlarmInstanceItems, instance.UniqueId), Severity.Warning);
            }
        }

        /// <summary>Counts the alarms that the instances which create alarms add.</summary>
        internal static void GenerateAlarmInstanceIds(IMetaObject alarmConfigMetaObject)
        {
            IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToModify(alarmConfigMetaObject.ProjectHandle, alarmConfigMetaObject.ObjectGuid);
            try
            {
                var manager = ((IAlarmConfigurationObject3)mo.Object).AlarmInstanceManager as AlarmInstanceManager;
                if (manager != null)
                {
                    manager.AllAlarmsCount = manager.AlarmInstances.Where(i => i.CreateAlarm)
                        .Sum(i => new[] { i.GetAlarmGroupTemplate(mo.ProjectHandle, mo.ObjectGuid) }.Concat(i.GetAlarmGroupTemplateBaseDefinition(mo.ProjectHandle, mo.ObjectGuid))
                            .OfType<IAlarmGroupObject4>().Sum(t => t.AlarmsFast.Count()));
                }
            }
            finally
            {
                APEnvironment.ObjectMgr.SetObject(mo, true);
            }
        }

        /// <summary>
        /// The alarm group of the configuration that new alarm instances go to; it is added to the
        /// configuration when it is not there yet.
        /// </summary>
        internal static IAlarmGroupObject GetDefaultAlarmInstanceAlarmGroupObject(IAlarmConfigurationObject3 alarmConfig, out bool bNewDefaultAlarmGroupCreated)
        {
            bNewDefaultAlarmGroupCreated = false;
            if (alarmConfig?.MetaObject == null)
                return null;
            IMetaObject mo = alarmConfig.MetaObject;
            foreach (Guid guid in mo.SubObjectGuids)
            {
                IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(mo.ProjectHandle, guid);
                if (stub.Name == DEFAULT_INSTANCE_ALARM_GROUP && typeof(AlarmGroupObject).IsAssignableFrom(stub.ObjectType))
                    return (IAlarmGroupObject)APEnvironment.ObjectMgr.GetObjectToRead(mo.ProjectHandle, guid).Object;
            }
            Guid groupGuid = APEnvironment.ObjectMgr.AddObject(mo.ProjectHandle, mo.ObjectGuid, Guid.NewGuid(), new AlarmGroupObject(), DEFAULT_INSTANCE_ALARM_GROUP);
            bNewDefaultAlarmGroupCreated = true;
            return (IAlarmGroupObject)APEnvironment.ObjectMgr.GetObjectToRead(mo.ProjectHandle, groupGuid).Object;
        }

        /// <summary>
        /// The next internal id of the configuration's alarm objects; past the largest id the
        /// controller can tell apart, the configuration is marked as overflowed.
        /// </summary>
        internal static int GetNextIdWithOverflowCheck(IAlarmConfigurationObject alarmConfig)
        {
            var configuration = (AlarmConfigurationObject)alarmConfig;
            configuration.LastInternalID++;
            if (configuration.LastInternalID > AlarmConfigurationObject.MAX_INTERNAL_ID)
                configuration.IdGenOverflow = true;
            return configuration.LastInternalID;
        }

        internal static int GetDefaultNumberLatchVars()
        {
            return DEFAULT_NUMBER_LATCH_VARS;
        }

        /// <summary>
        /// The latch variables the group needs: the most any of its alarms has, at least the default.
        /// </summary>
        internal static int CountLatchVariablesForAlarmGroup(IObject alarmGroup, out int iCountAlarms)
        {
            IAlarm[] alarms = (alarmGroup as IAlarmGroupObject)?.Alarms ?? new IAlarm[0];
            iCountAlarms = alarms.Length;
            return alarms.OfType<IAlarm3>().Select(a => a.CountLatchVariables).Concat(new[] { GetDefaultNumberLatchVars() }).Max();
        }

        /// <summary>
        /// The latch variables the whole configuration needs: its groups, the templates of the
        /// application and the maximum its alarm instances were given.
        /// </summary>
        internal static int CountAllMaxLatchVariables(AlarmConfigurationObject alarmConfig, out int iMaxCountAlarms)
        {
            AlarmGroupObject[] groups;
            AlarmGroupTemplateObject[] templates;
            AlarmObjectUtilities.FillAlarmGroupObjects(alarmConfig.MetaObject.ProjectHandle, alarmConfig.MetaObject.ObjectGuid, out groups, out templates);
            int iMax = alarmConfig.AlarmInstanceManager?.MaximumNumberOfLatchVariables ?? GetDefaultNumberLatchVars();
            iMaxCountAlarms = 0;
            foreach (AbstractAlarmGroupObject group in groups.Cast<AbstractAlarmGroupObject>().Concat(templates))
            {
                int iCountAlarms;
                iMax = Math.Max(iMax, CountLatchVariablesForAlarmGroup(group, out iCountAlarms));
                iMaxCountAlarms = Math.Max(iMaxCountAlarms, iCountAlarms);
            }
            return iMax;
        }

        /// <summary>The alarm configurations of the primary project that belong to the device.</summary>
        internal static IList<IMetaObjectStub> CollectPrimProjectAlarmConfigs(Guid deviceGuid)
        {
            IProject project = APEnvironment.Engine.Projects.PrimaryProject;
            var configs = new List<IMetaObjectStub>();
            foreach (Guid guid in APEnvironment.ObjectMgr.GetAllObjects(project.Handle))
            {
                IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(project.Handle, guid);
                Guid appGuid, objectDeviceGuid;
                if (typeof(IAlarmConfigurationObject).IsAssignableFrom(stub.ObjectType))
                {
                    GetDeviceAndAppGuid(project.Handle, guid, out appGuid, out objectDeviceGuid);
                    if (objectDeviceGuid == deviceGuid)
                        configs.Add(stub);
                }
            }
            return configs;
        }
    }

    /// <summary>Settings of the alarm manager that the target settings of the device give.</summary>
    internal static class LocalTargetSettings
    {
        /// <summary>Whether the device's licence allows changing the alarm configuration by online change.</summary>
        internal static bool OnlineConfigurationChangeLicensedHelp(ITargetSettings targetSettings)
        {
            bool bLicensed;
            return targetSettings != null && bool.TryParse(targetSettings.GetStringValue("alarmmanager\\online_configuration_change_licensed", "false"), out bLicensed) && bLicensed;
        }

        /// <summary>The most alarms the device sorts in the alarm history; 0 when it has no such limit.</summary>
        internal static int SortingMaxNumOfAlarmsForHistoryHelp(ITargetSettings targetSettings)
        {
            int iMax;
            return targetSettings != null && int.TryParse(targetSettings.GetStringValue("alarmmanager\\sorting_max_num_of_alarms_for_history", "0"), out iMax) ? iMax : 0;
        }
    }
}
