using System;
using _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.ContentProvider
{
    /// <summary>
    /// Compares one alarm object of two projects: a tree of its settings on each side. A setting
    /// taken over from the right is written into the left object when the compare is finished.
    /// </summary>
    internal abstract class AlarmObjectDiffContentProvider : IDiffGenericContentProvider
    {
        private readonly int _nLeftProjectHandle;
        private readonly Guid _leftObjectGuid;
        private readonly int _nRightProjectHandle;
        private readonly Guid _rightObjectGuid;
        /// <summary>
        /// Collects the values taken over from the right; nothing touches the left object until
        /// Finish commits.
        /// </summary>
        private readonly IDiffGenericModificationsTable _modifications = APEnvironment.CreateDiffModificationsTable();

        protected AlarmObjectDiffContentProvider(int nLeftProjectHandle, Guid leftObjectGuid, int nRightProjectHandle, Guid rightObjectGuid)
        {
            _nLeftProjectHandle = nLeftProjectHandle;
            _leftObjectGuid = leftObjectGuid;
            _nRightProjectHandle = nRightProjectHandle;
            _rightObjectGuid = rightObjectGuid;
        }

        public IDiffGenericViewer ParentViewer { get; set; }

        protected abstract DiffNodeBase BuildTree(IObject obj);

        /// <summary>
        /// Both trees are rebuilt from the read copies on every call, so they show the stored
        /// state, not pending changes.
        /// </summary>
        public IDiffGenericNode GetLeftTree()
        {
            return BuildTree(APEnvironment.ObjectMgr.GetObjectToRead(_nLeftProjectHandle, _leftObjectGuid).Object);
        }

        public IDiffGenericNode GetRightTree()
        {
            return BuildTree(APEnvironment.ObjectMgr.GetObjectToRead(_nRightProjectHandle, _rightObjectGuid).Object);
        }

        /// <summary>
        /// Only settings with a simple value on both sides can be taken over. Group labels and
        /// alarm rows are AlarmConfigMainStaticDiffNode, so they are refused.
        /// </summary>
        public bool CanAcceptSingle(IDiffGenericNodePair selection)
        {
            return selection.Left is IDiffGenericNodeWithSimpleValue && selection.Right is IDiffGenericNodeWithSimpleValue;
        }

        /// <summary>
        /// Only records the change and always returns false; the object is written in Finish.
        /// </summary>
        public bool AcceptSingle(IDiffGenericNodePair selection)
        {
            if (CanAcceptSingle(selection))
                _modifications.AcceptValueModification(selection);
            return false;
        }

        public bool IsDirty()
        {
            return _modifications.IsDirty();
        }

        public void Finish(bool commit)
        {
            // Leaves the project untouched when the compare is cancelled or no value was taken
            // over.
            if (!commit || !IsDirty())
                return;
            IMetaObject toModify = APEnvironment.ObjectMgr.GetObjectToModify(_nLeftProjectHandle, _leftObjectGuid);
            // The object taken for modifying is always handed back through SetObject, even when
            // assigning a value throws.
            try
            {
                _modifications.AssignModifications(toModify.Object);
            }
            finally
            {
                APEnvironment.ObjectMgr.SetObject(toModify, true, this);
            }
        }
    }

    /// <summary>A setting of an alarm object: its name and value, and how a value is written into the object.</summary>
    internal sealed class PropertyDiffNode : DiffNodeBase, IDiffGenericNodeWithSimpleValue
    {
        private readonly string _stName;
        /// <summary>
        /// Receives the target object and the right side's value, and must cast both to the
        /// setter's types.
        /// </summary>
        private readonly Action<IObject, object> _assign;

        internal PropertyDiffNode(string stName, object value, Action<IObject, object> assign)
        {
            _stName = stName;
            Value = value;
            _assign = assign;
        }

        public override string Text
        {
            // A null value shows as the name followed by ": " and nothing after it.
            get { return string.Format("{0}: {1}", _stName, Value); }
        }

        public object Value { get; }

        /// <summary>
        /// The value must have the exact type the delegate casts to, or the cast throws.
        /// </summary>
        public void AssignValue(IObject target, object value)
        {
            _assign(target, value);
        }
    }

    /// <summary>Compares alarm classes: whether they archive, and their font.</summary>
    internal sealed class AlarmClassDiffContentProvider : AlarmObjectDiffContentProvider
    {
        internal AlarmClassDiffContentProvider(int nLeftProjectHandle, Guid leftObjectGuid, int nRightProjectHandle, Guid rightObjectGuid)
            : base(nLeftProjectHandle, leftObjectGuid, nRightProjectHandle, rightObjectGuid)
        {
        }

        protected override DiffNodeBase BuildTree(IObject obj)
        {
            // Throws if the object is not an AbstractAlarmClassObject, so this provider must only
            // be paired with alarm classes.
            var alarmClass = (AbstractAlarmClassObject)obj;
            var root = new AlarmConfigMainStaticDiffNode(obj.MetaObject.Name);
            // Unboxing to bool means Value must be a boxed bool, as the read object supplies.
            root.AddChild(new PropertyDiffNode(Strings.AlarmClassCompare_Archiving, alarmClass.Archiving, (o, v) => ((AbstractAlarmClassObject)o).Archiving = (bool)v));
            root.AddChild(new PropertyDiffNode(Strings.AlarmClassCompare_Font, alarmClass.Font, (o, v) => ((AbstractAlarmClassObject)o).Font = (IAlarmFontDescription)v));
            return root;
        }
    }

    /// <summary>Compares alarm groups: their deactivation, text list and storage, and their alarms.</summary>
    internal sealed class AlarmGroupDiffContentProvider : AlarmObjectDiffContentProvider
    {
        internal AlarmGroupDiffContentProvider(int nLeftProjectHandle, Guid leftObjectGuid, int nRightProjectHandle, Guid rightObjectGuid)
            : base(nLeftProjectHandle, leftObjectGuid, nRightProjectHandle, rightObjectGuid)
        {
        }

        protected override DiffNodeBase BuildTree(IObject obj)
        {
            var group = (AbstractAlarmGroupObject)obj;
            var root = new AlarmConfigMainStaticDiffNode(obj.MetaObject.Name, Common.Utils.GetIcon("AlarmGroupSmall"));
            root.AddChild(new PropertyDiffNode(Strings.AlarmGroupCompare_Deactivation, group.Deactivation, (o, v) => ((AbstractAlarmGroupObject)o).Deactivation = (string)v));
            root.AddChild(new PropertyDiffNode(Strings.AlarmGroupCompare_TextList, group.TextListName, (o, v) => ((AbstractAlarmGroupObject)o).TextListName = (string)v));
            root.AddChild(new PropertyDiffNode(Strings.AlarmGroupCompare_Storage, group.AlarmStorageName, (o, v) => ((AbstractAlarmGroupObject)o).AlarmStorageName = (string)v));
            // Alarms are listed as static labels, so they can be compared by eye but never taken
            // over.
            foreach (IAlarm alarm in group.AlarmsFast)
            {
                var alarmNode = new AlarmConfigMainStaticDiffNode(alarm.ID);
                // A missing observation type gives the text ": ".
                alarmNode.AddChild(new AlarmConfigMainStaticDiffNode(string.Format("{0}: {1}", alarm.ObservationType?.Type, alarm.ObservationType?.Expression)));
                // Alarms that are not IAlarm4 show an empty class name.
                alarmNode.AddChild(new AlarmConfigMainStaticDiffNode((alarm as IAlarm4)?.FullAlarmClassName ?? string.Empty));
                root.AddChild(alarmNode);
            }
            return root;
        }
    }
}
