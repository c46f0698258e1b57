using System;
using System.Collections.Generic;
using System.Drawing;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes
{
    /// <summary>The settings of an alarm configuration that compare nodes show and take over.</summary>
    internal enum ConfigurationEntry
    {
        GlobalUniqueAlarmIds,
        AlarmStorageTaskActive,
        AlarmStorageTaskInterval,
        AlarmStorageTaskPriority,
        ChangeStateToNormal,
        AssignInactiveTimestamps,
    }

    /// <summary>A compare node with a text and children.</summary>
    internal abstract class DiffNodeBase : IDiffGenericNode
    {
        /// <summary>
        /// Children keep the order they are added in, which is the order the compare shows.
        /// </summary>
        private readonly List<IDiffGenericNode> _children = new List<IDiffGenericNode>();

        public abstract string Text { get; }

        public IList<IDiffGenericNode> Children
        {
            get { return _children; }
        }

        internal void AddChild(IDiffGenericNode node)
        {
            _children.Add(node);
        }
    }

    /// <summary>A fixed label that groups the nodes below it.</summary>
    internal sealed class AlarmConfigMainStaticDiffNode : DiffNodeBase
    {
        private readonly string _stText;

        internal AlarmConfigMainStaticDiffNode(string stText)
            : this(stText, null)
        {
        }

        internal AlarmConfigMainStaticDiffNode(string stText, Icon icon)
        {
            _stText = stText;
            Icon = icon;
        }

        public override string Text
        {
            get { return _stText; }
        }

        internal Icon Icon { get; }
    }

    /// <summary>A setting of the configuration; taking over the other side's value writes it into the configuration.</summary>
    internal sealed class EditableDiffNode : DiffNodeBase, IDiffGenericNodeWithSimpleValue
    {
        private readonly ConfigurationEntry _entry;

        internal EditableDiffNode(object value, ConfigurationEntry entry)
        {
            Value = value;
            _entry = entry;
        }

        public override string Text
        {
            // Convert.ToString turns a null Value into an empty string.
            get { return Convert.ToString(Value); }
        }

        public object Value { get; }

        /// <summary>
        /// The target must be an AlarmConfigurationObject. The value must be a boxed bool or int of
        /// exactly the case's type, because unboxing does not convert types.
        /// </summary>
        public void AssignValue(IObject target, object value)
        {
            var config = (AlarmConfigurationObject)target;
            switch (_entry)
            {
                case ConfigurationEntry.GlobalUniqueAlarmIds: config.GlobalUniqueAlarmIds = (bool)value; break;
                case ConfigurationEntry.AlarmStorageTaskActive: config.StorageTaskActive = (bool)value; break;
                case ConfigurationEntry.AlarmStorageTaskInterval: config.StorageTaskInterval = (int)value; break;
                case ConfigurationEntry.AlarmStorageTaskPriority: config.StorageTaskPriority = (int)value; break;
                case ConfigurationEntry.ChangeStateToNormal: config.ChangeStateToNormal = (bool)value; break;
                case ConfigurationEntry.AssignInactiveTimestamps: config.AssignInactiveTimestamps = (bool)value; break;
            }
        }
    }

    /// <summary>A node whose changes the content provider that made it accepts.</summary>
    internal abstract class ProviderDiffNode : DiffNodeBase, IDiffGenericNodeWithProvider
    {
        protected ProviderDiffNode(IDiffGenericContentProviderBase provider)
        {
            Provider = provider;
        }

        public IDiffGenericContentProviderBase Provider { get; }
    }

    /// <summary>
    /// The root of an alarm configuration's compare tree; its alarm instances are inserted into or
    /// deleted from the configuration as blocks.
    /// </summary>
    internal sealed class AlarmConfigSentinelDiffNode : ProviderDiffNode, IDiffGenericListNode
    {
        internal AlarmConfigSentinelDiffNode(IDiffGenericContentProviderBase provider)
            : base(provider)
        {
        }

        public override string Text
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The member must be an InstanceAlarmVariableDiffNode, or the cast throws.
        /// </summary>
        public void Insert(IObject target, IDiffGenericListMemberNode member)
        {
            IAlarmInstance instance = ((InstanceAlarmVariableDiffNode)member).AlarmInstance;
            var config = (IAlarmConfigurationObject3)target;
            // A configuration without an instance manager gets one created before the first
            // insert.
            IAlarmInstanceManager manager = config.AlarmInstanceManager ?? config.CreateAlarmInstanceManager();
            // The template is looked up in the target project; when none is found, the instance is
            // added without a template stub.
            IAlarmGroupTemplateObject template = instance.GetAlarmGroupTemplate(target.MetaObject.ProjectHandle, target.MetaObject.ObjectGuid);
            IMetaObjectStub templateStub = template?.MetaObject == null ? null : APEnvironment.ObjectMgr.GetMetaObjectStub(template.MetaObject.ProjectHandle, template.MetaObject.ObjectGuid);
            manager.AddAlarmInstance(instance.VariableInstance, templateStub, null, instance.CreateAlarm, new List<IMetaObjectStub>(), config);
        }

        /// <summary>
        /// Does nothing when the configuration has no instance manager, since there is then nothing
        /// to remove.
        /// </summary>
        public void Delete(IObject target, IDiffGenericListMemberNode member)
        {
            ((IAlarmConfigurationObject3)target).AlarmInstanceManager?.RemoveAlarmInstance(((InstanceAlarmVariableDiffNode)member).AlarmInstance.VariableInstance);
        }
    }

    /// <summary>Whether the alarm instances are checked when the application is compiled.</summary>
    internal sealed class ConfigCheckNodeDiffNode : ProviderDiffNode
    {
        private readonly bool _bCheck;

        internal ConfigCheckNodeDiffNode(IDiffGenericContentProviderBase provider, bool bCheck)
            : base(provider)
        {
            _bCheck = bCheck;
        }

        public override string Text
        {
            // Shows bool.ToString, that is "True" or "False".
            get { return _bCheck.ToString(); }
        }
    }

    /// <summary>An alarm instance, by its variable; it can be inserted or deleted as a whole.</summary>
    internal sealed class InstanceAlarmVariableDiffNode : ProviderDiffNode, IDiffGenericListMemberNode
    {
        internal InstanceAlarmVariableDiffNode(IDiffGenericContentProviderBase provider, IAlarmInstance alarmInstance)
            : base(provider)
        {
            AlarmInstance = alarmInstance;
        }

        /// <summary>
        /// Delete removes the instance by its variable, so the variable is what identifies it.
        /// </summary>
        internal IAlarmInstance AlarmInstance { get; }

        public override string Text
        {
            get { return AlarmInstance.VariableInstance; }
        }
    }

    /// <summary>The template of an alarm instance, by name.</summary>
    internal sealed class InstanceAlarmGroupTemplateDiffNode : ProviderDiffNode
    {
        private readonly IAlarmInstance _alarmInstance;

        internal InstanceAlarmGroupTemplateDiffNode(IDiffGenericContentProviderBase provider, IAlarmInstance alarmInstance)
            : base(provider)
        {
            _alarmInstance = alarmInstance;
        }

        public override string Text
        {
            get { return _alarmInstance.AlarmGroupTemplateName; }
        }
    }

    /// <summary>The alarm group of an alarm instance in its configuration, by name.</summary>
    internal sealed class InstanceAlarmGroupDiffNode : ProviderDiffNode
    {
        private readonly IAlarmInstance _alarmInstance;
        private readonly Guid _alarmConfigGuid;

        internal InstanceAlarmGroupDiffNode(IDiffGenericContentProviderBase provider, IAlarmInstance alarmInstance, Guid alarmConfigGuid)
            : base(provider)
        {
            _alarmInstance = alarmInstance;
            _alarmConfigGuid = alarmConfigGuid;
        }

        public override string Text
        {
            // Shows Strings.NoFound_Text when no open project holds the configuration or the group
            // has no name.
            get { return FindGroup()?.MetaObject?.Name ?? Strings.NoFound_Text; }
        }

        /// <summary>The group in the project that holds the configuration.</summary>
        private IAlarmGroupObject FindGroup()
        {
            foreach (Core.IProject project in APEnvironment.Engine.Projects.Projects)
            {
                if (APEnvironment.ObjectMgr.ExistsObject(project.Handle, _alarmConfigGuid))
                    return _alarmInstance.GetAlarmGroupInstance(project.Handle, _alarmConfigGuid);
            }
            return null;
        }
    }

    /// <summary>Whether an alarm instance creates alarms.</summary>
    internal sealed class InstanceCreateColumnDiffNode : ProviderDiffNode
    {
        private readonly IAlarmInstance _alarmInstance;

        internal InstanceCreateColumnDiffNode(IDiffGenericContentProviderBase provider, IAlarmInstance alarmInstance)
            : base(provider)
        {
            _alarmInstance = alarmInstance;
        }

        public override string Text
        {
            get { return _alarmInstance.CreateAlarm.ToString(); }
        }
    }
}
