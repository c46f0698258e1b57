using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// One variable of the application that instantiates an alarm group template: its alarms are
    /// created in an alarm group of the alarm configuration.
    /// </summary>
    public interface IAlarmInstance
    {
        string VariableInstance { get; }

        string AlarmGroupTemplateName { get; }

        bool CreateAlarm { get; set; }

        int UniqueId { get; }

        IAlarmGroupTemplateObject GetAlarmGroupTemplate(int nProjectHandle, Guid alarmConfigurationGuid);

        IAlarmGroupObject GetAlarmGroupInstance(int nProjectHandle, Guid alarmConfigurationGuid);

        void SetAlarmGroupInstance(IAlarmGroupObject alarmGroup);

        List<IAlarmGroupTemplateObject> GetAlarmGroupTemplateBaseDefinition(int nProjectHandle, Guid alarmConfigurationGuid);
    }

    public interface IAlarmInstance2 : IAlarmInstance
    {
        void SetAlarmGroupTemplate(IAlarmGroupTemplateObject alarmGroupTemplate, IAlarmConfigurationObject3 alarmConfiguration);
    }

    /// <summary>The alarm instances of an alarm configuration.</summary>
    public interface IAlarmInstanceManager
    {
        IEnumerable<IAlarmInstance> AlarmInstances { get; }

        /// <summary>The number of alarms that the instances which create alarms add.</summary>
        int AllAlarmsCount { get; }

        IAlarmConfigurationObject AlarmConfiguration { get; }

        Dictionary<string, int> AlarmClassIdMapping { get; set; }

        int MaximumNumberOfLatchVariables { get; set; }

        bool UpdatingAlarmInstances { get; set; }

        bool AlarmInstanceCheckDuringCompilation { get; }

        int AddAlarmInstance(string stVariable, IMetaObjectStub alarmGroupTemplate, IAlarmGroupObject alarmGroup, bool bCreate, IList<IMetaObjectStub> baseDefinitions, IAlarmConfigurationObject alarmConfiguration);

        bool UpdateAlarmInstance(string stVariable, IMetaObjectStub alarmGroupTemplate, IList<IMetaObjectStub> baseDefinitions, int nProjectHandle, Guid alarmConfigurationGuid, IAlarmConfigurationObject alarmConfiguration, out int iAlarmInstanceId);

        void RemoveAlarmInstance(string stVariable);

        IAlarmInstance FindById(int iUniqueId);
    }

    /// <summary>One alarm instance as the compile context shows it.</summary>
    public interface IAlarmInstanceData
    {
        IMetaObjectStub AlarmGroupTemplate { get; }

        bool Create { get; }

        IList<IMetaObjectStub> AlarmGroupTemplateBaseDefinition { get; }
    }

    public interface IAlarmInstanceData2 : IAlarmInstanceData
    {
        bool MultipleAlarmGroupTemplates { get; }
    }

    /// <summary>How a raised number of latch variables is handled.</summary>
    public enum EInstanceAlarmOptions
    {
        AskUser,
        OverwriteLatchVariables,
        KeepLatchVariables,
    }

    /// <summary>Creates and updates the alarm instances of an alarm configuration.</summary>
    public interface IAlarmInstanceService
    {
        void CreateOrUpdateAlarmInstance(int projectHandle, Guid objectGuid, EInstanceAlarmOptions instanceAlarmOptions);
    }
}
