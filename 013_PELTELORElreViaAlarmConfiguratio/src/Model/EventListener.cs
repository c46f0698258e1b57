using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Keeps the generated code of the alarm configurations in step with their objects: when an
    /// alarm object is added or changed, the language model of its configuration is put again.
    /// </summary>
    [TypeGuid("{A67292C1-E818-4CC0-8B68-143BFE16405B}"), SystemInterface("_3S.ElreVia.AlarmConfigurationObjects.EventListener")]
    public class EventListener : ISystemInstanceRequiresInitialization
    {
        public void OnAllSystemInstancesAvailable()
        {
            APEnvironment.ObjectMgr.ObjectAdded += (sender, e) => OnObjectChanged(e.ProjectHandle, e.ObjectGuid);
            APEnvironment.ObjectMgr.ObjectModified += (sender, e) => OnObjectChanged(e.ProjectHandle, e.ObjectGuid);
        }

        private static void OnObjectChanged(int nProjectHandle, Guid objectGuid)
        {
            if (!APEnvironment.ObjectMgr.ExistsObject(nProjectHandle, objectGuid))
                return;
            IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProjectHandle, objectGuid);
            Guid alarmConfigGuid = typeof(IAlarmConfigurationObject).IsAssignableFrom(stub.ObjectType) ? objectGuid : stub.ParentObjectGuid;
            CheckVisuRelevantAlarmObjectChanged(stub.ObjectType, nProjectHandle, objectGuid, alarmConfigGuid);
        }

        /// <summary>
        /// A change of an alarm configuration, group or class changes what the configuration
        /// generates, so its language model is put again.
        /// </summary>
        internal static void CheckVisuRelevantAlarmObjectChanged(Type objectType, int nProjectHandle, Guid objectGuid, Guid alarmConfigGuid)
        {
            if (objectType == null)
                return;
            if (typeof(IAlarmConfigurationObject).IsAssignableFrom(objectType) || typeof(IAlarmGroupObject).IsAssignableFrom(objectType) || typeof(IAlarmClassObject).IsAssignableFrom(objectType))
                AlarmConfigPutLanguageModelScheduler.ScheduleAlarmConfigPutLanguageModel(nProjectHandle, alarmConfigGuid);
        }
    }
}
