using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// The alarm instances of an alarm configuration, the ids of the alarm classes they use and the
    /// number of latch variables they need.
    /// </summary>
    internal sealed class AlarmInstanceManager : IAlarmInstanceManager, IArchivable
    {
        private readonly List<AlarmInstance> _instances = new List<AlarmInstance>();
        private readonly AlarmConfigurationObject _alarmConfiguration;

        internal AlarmInstanceManager(AlarmConfigurationObject alarmConfiguration)
        {
            _alarmConfiguration = alarmConfiguration;
            // Starts at the common default; Archive writes whatever value is set later.
            MaximumNumberOfLatchVariables = AlarmCommon.GetDefaultNumberLatchVars();
        }

        public IEnumerable<IAlarmInstance> AlarmInstances
        {
            // This is the live list: adding or removing instances while a caller enumerates it
            // throws InvalidOperationException.
            get { return _instances; }
        }

        public int AllAlarmsCount { get; internal set; }

        public IAlarmConfigurationObject AlarmConfiguration
        {
            get { return _alarmConfiguration; }
        }

        public Dictionary<string, int> AlarmClassIdMapping { get; set; } = new Dictionary<string, int>();

        public int MaximumNumberOfLatchVariables { get; set; }

        public bool UpdatingAlarmInstances { get; set; }

        public bool AlarmInstanceCheckDuringCompilation { get; set; } = true;

        public int AddAlarmInstance(string stVariable, IMetaObjectStub alarmGroupTemplate, IAlarmGroupObject alarmGroup, bool bCreate, IList<IMetaObjectStub> baseDefinitions, IAlarmConfigurationObject alarmConfiguration)
        {
            // The id comes from the configuration passed in, not from the one this manager belongs
            // to. The variable is not checked for duplicates.
            int iUniqueId = AlarmCommon.GetNextIdWithOverflowCheck(alarmConfiguration);
            var instance = new AlarmInstance(stVariable, iUniqueId);
            instance.Assign(alarmGroupTemplate, baseDefinitions);
            instance.SetAlarmGroupInstance(alarmGroup);
            instance.CreateAlarm = bCreate;
            _instances.Add(instance);
            return iUniqueId;
        }

        /// <summary>
        /// Points the instance of the variable at the template (and its bases) found now; false when
        /// nothing changed.
        /// </summary>
        public bool UpdateAlarmInstance(string stVariable, IMetaObjectStub alarmGroupTemplate, IList<IMetaObjectStub> baseDefinitions, int nProjectHandle, Guid alarmConfigurationGuid, IAlarmConfigurationObject alarmConfiguration, out int iAlarmInstanceId)
        {
            // First throws when no instance has the variable; with duplicates only the first
            // match, compared case-sensitively, is updated.
            AlarmInstance instance = _instances.First(i => i.VariableInstance == stVariable);
            iAlarmInstanceId = instance.UniqueId;
            // The id is set before this return, so the caller gets it whether or not anything
            // changed.
            if (instance.Refers(alarmGroupTemplate, baseDefinitions))
                return false;
            instance.Assign(alarmGroupTemplate, baseDefinitions);
            return true;
        }

        public void RemoveAlarmInstance(string stVariable)
        {
            // Removes every instance of the variable; an unknown variable removes nothing.
            _instances.RemoveAll(i => i.VariableInstance == stVariable);
        }

        public IAlarmInstance FindById(int iUniqueId)
        {
            return _instances.FirstOrDefault(i => i.UniqueId == iUniqueId);
        }

        public void Archive(IArchiveWriter writer)
        {
            writer.Write("MaximumNumberOfLatchVariables", MaximumNumberOfLatchVariables);
            foreach (AlarmInstance instance in _instances)
                writer.Write("AlarmInstance", string.Join("|", instance.VariableInstance, instance.AlarmGroupTemplateName, instance.UniqueId, instance.CreateAlarm, instance.AlarmGroupGuid));
        }
    }

    /// <summary>
    /// An alarm instance: the template is kept by name, project and object, the alarm group by
    /// object, so that both are looked up again when they are needed.
    /// </summary>
    internal sealed class AlarmInstance : IAlarmInstance2
    {
        private TemplateReference _template;
        private List<TemplateReference> _baseDefinitions = new List<TemplateReference>();

        internal AlarmInstance(string stVariable, int iUniqueId)
        {
            VariableInstance = stVariable;
            UniqueId = iUniqueId;
        }

        public string VariableInstance { get; }

        public string AlarmGroupTemplateName
        {
            get { return _template?.Name; }
        }

        public bool CreateAlarm { get; set; }

        public int UniqueId { get; }

        internal Guid AlarmGroupGuid { get; private set; }

        internal void Assign(IMetaObjectStub alarmGroupTemplate, IList<IMetaObjectStub> baseDefinitions)
        {
            _template = new TemplateReference(alarmGroupTemplate);
            // Null base definitions are stored as an empty list, so Refers treats null and empty
            // alike.
            _baseDefinitions = (baseDefinitions ?? new IMetaObjectStub[0]).Select(b => new TemplateReference(b)).ToList();
        }

        internal bool Refers(IMetaObjectStub alarmGroupTemplate, IList<IMetaObjectStub> baseDefinitions)
        {
            // Only project handle and guid are compared, pair by pair in order; names are not, so
            // a renamed template still matches. No template never matches.
            return _template != null && _template.Is(alarmGroupTemplate)
                && _baseDefinitions.Count == (baseDefinitions?.Count ?? 0)
                && _baseDefinitions.Zip(baseDefinitions ?? new IMetaObjectStub[0], (a, b) => a.Is(b)).All(b => b);
        }

        public IAlarmGroupTemplateObject GetAlarmGroupTemplate(int nProjectHandle, Guid alarmConfigurationGuid)
        {
            // Resolved by the stored handle and guid; null when there is no template or it no
            // longer exists.
            return _template?.Resolve();
        }

        public IAlarmGroupObject GetAlarmGroupInstance(int nProjectHandle, Guid alarmConfigurationGuid)
        {
            if (AlarmGroupGuid == Guid.Empty || !APEnvironment.ObjectMgr.ExistsObject(nProjectHandle, AlarmGroupGuid))
                return null;
            return APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, AlarmGroupGuid).Object as IAlarmGroupObject;
        }

        public void SetAlarmGroupInstance(IAlarmGroupObject alarmGroup)
        {
            AlarmGroupGuid = alarmGroup?.MetaObject != null ? alarmGroup.MetaObject.ObjectGuid : Guid.Empty;
        }

        public List<IAlarmGroupTemplateObject> GetAlarmGroupTemplateBaseDefinition(int nProjectHandle, Guid alarmConfigurationGuid)
        {
            // Bases that no longer exist are dropped, so the list can be shorter than the stored
            // one.
            return _baseDefinitions.Select(b => b.Resolve()).Where(t => t != null).ToList();
        }

        public void SetAlarmGroupTemplate(IAlarmGroupTemplateObject alarmGroupTemplate, IAlarmConfigurationObject3 alarmConfiguration)
        {
            // Only the main template is replaced; the base definitions stay as they were. A null
            // template, or one without meta object, clears it.
            _template = alarmGroupTemplate?.MetaObject == null ? null : new TemplateReference(APEnvironment.ObjectMgr.GetMetaObjectStub(alarmGroupTemplate.MetaObject.ProjectHandle, alarmGroupTemplate.MetaObject.ObjectGuid));
        }

        private sealed class TemplateReference
        {
            private readonly int _projectHandle;
            private readonly Guid _objectGuid;

            internal TemplateReference(IMetaObjectStub stub)
            {
                _projectHandle = stub.ProjectHandle;
                _objectGuid = stub.ObjectGuid;
                // The name is a copy taken now; it is not updated when the object is renamed.
                Name = stub.Name;
            }

            internal string Name { get; }

            internal bool Is(IMetaObjectStub stub)
            {
                return stub != null && stub.ProjectHandle == _projectHandle && stub.ObjectGuid == _objectGuid;
            }

            internal IAlarmGroupTemplateObject Resolve()
            {
                if (!APEnvironment.ObjectMgr.ExistsObject(_projectHandle, _objectGuid))
                    return null;
                return APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, _objectGuid).Object as IAlarmGroupTemplateObject;
            }
        }
    }
}
