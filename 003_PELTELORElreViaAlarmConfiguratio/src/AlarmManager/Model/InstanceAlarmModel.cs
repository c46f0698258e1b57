/*
 * Builds the four-column alarm instance table and refills it from an alarm configuration whenever
 * Reload is called. The model never changes the configuration itself: an edited cell is passed on
 * through InstanceAlarmChanged, and the subscriber turns it into a change. The group column's
 * editor is kept in a field so each reload can give it the current alarm groups. The application
 * guid is looked up once, at construction, by walking up the object tree.
 */
using System;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Editor;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Renderer;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Controls.Controls;
using System.Windows.Forms;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model
{
    /// <summary>
    /// The alarm instance table of an alarm configuration: a row for each instance, with the
    /// variable, its template, its alarm group and whether it creates alarms. An edit of a row is
    /// reported to the editor's controller, which makes it an undoable action.
    /// </summary>
    public sealed class InstanceAlarmModel : DefaultTreeTableModel
    {
        /// <summary>
        /// Column indices, which must match the order of the AddColumn calls in the constructor,
        /// since listeners switch on them.
        /// </summary>
        internal const int COLUMN_VARIABLE = 0;
        internal const int COLUMN_TEMPLATE = 1;
        internal const int COLUMN_GROUP = 2;
        internal const int COLUMN_CREATE = 3;

        private readonly AlarmGroupComboboxTreeTableViewEditor _alarmGroupEditor = new AlarmGroupComboboxTreeTableViewEditor(new System.Collections.Generic.List<IconComboBoxItem>());

        internal InstanceAlarmModel(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            // Guid.Empty when no ancestor of the configuration is an application object.
            ApplicationObjectGuid = FindApplicationGuid(nProjectHandle, objectGuid);
            AddColumn(Strings.AlarmInstanceModel_Variable, HorizontalAlignment.Left, LabelTreeTableViewRenderer.PathString, null, true);
            AddColumn(Strings.AlarmGroupTemplateObject_Name, HorizontalAlignment.Left, new AlarmGroupTreeTableViewRenderer(80, false), new AlarmGroupTemplateComboboxTreeTableViewEditor(), true);
            AddColumn(Strings.AlarmGroupObject_Name, HorizontalAlignment.Left, new AlarmGroupTreeTableViewRenderer(80, false), _alarmGroupEditor, true);
            // The two items carry the boolean values true and false, with bool.TrueString and
            // bool.FalseString as their texts.
            AddColumn(Strings.AlarmInstanceModel_Create, HorizontalAlignment.Left, new LabelTreeTableViewRenderer(false), new IconComboBoxTreeTableViewEditor(new System.Collections.Generic.List<IconComboBoxItem>
            {
                new IconComboBoxItem(bool.TrueString, null, true),
                new IconComboBoxItem(bool.FalseString, null, false),
            }), true);
        }

        internal event Action<InstanceAlarmNodeBase, int, object> InstanceAlarmChanged;

        internal int ProjectHandle { get; }

        internal Guid ObjectGuid { get; }

        internal Guid ApplicationObjectGuid { get; }

        /// <summary>Whether the configuration has alarm groups an instance can be put in.</summary>
        internal bool ExistAlarmGroupes { get; private set; }

        /// <summary>
        /// Fills the rows from the configuration's instances, and the group editor with its groups.
        /// An instance that stays keeps its row, so that it stays selected.
        /// </summary>
        internal void Reload(IAlarmConfigurationObject3 alarmConfiguration, IAlarmGroupObject[] alarmGroups)
        {
            // The current rows are copied into a list first, because removing root nodes changes
            // the sentinel's child count while it is being counted.
            var rows = Enumerable.Range(0, Sentinel.ChildCount).Select(i => (InstanceAlarmNodeBase)Sentinel.GetChild(i)).ToList();
            rows.ForEach(RemoveRootNode);
            // Rows are matched by the instance object itself, and a null instance manager leaves
            // the table empty.
            foreach (IAlarmInstance instance in alarmConfiguration.AlarmInstanceManager?.AlarmInstances ?? Enumerable.Empty<IAlarmInstance>())
                AddRootNode(rows.FirstOrDefault(r => r.AlarmInstance == instance) ?? new InstanceAlarmNodeBase(this, instance));
            ExistAlarmGroupes = alarmGroups.Length > 0;
            _alarmGroupEditor.SetAlarmGroupes(alarmGroups);
            // Raised once, after all rows and the group editor have been updated.
            RaiseChanged(new TreeTableModelEventArgs(Sentinel, -1, null));
        }

        /// <summary>
        /// Listeners get the node, the column and the new value, and with no subscriber the edit
        /// goes nowhere.
        /// </summary>
        internal void RaiseInstanceAlarmChanged(InstanceAlarmNodeBase node, int iIndex, int nColumnIndex, object value)
        {
            InstanceAlarmChanged?.Invoke(node, nColumnIndex, value);
        }

        internal static Icon DetermineIcon()
        {
            return AlarmConfigurationEditors.Common.Utils.GetIcon("AlarmGroupSmall");
        }

        internal static Icon DetermineAGTIcon()
        {
            return AlarmConfigurationEditors.Common.Utils.GetIcon("AlarmGroupTemplateSmall");
        }

        internal static Guid FindApplicationGuid(int nProjectHandle, Guid objectGuid)
        {
            // Walks from the given object to its parent, then to that parent's parent, and so on.
            // It stops at an empty guid or an object that no longer exists, so the loop ends at
            // the top of the tree.
            for (Guid guid = objectGuid; guid != Guid.Empty && APEnvironment.ObjectMgr.ExistsObject(nProjectHandle, guid); )
            {
                var stub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProjectHandle, guid);
                // IsAssignableFrom lets types derived from the application interface match as
                // well.
                if (typeof(ApplicationObject.IApplicationObject).IsAssignableFrom(stub.ObjectType))
                    return guid;
                guid = stub.ParentObjectGuid;
            }
            return Guid.Empty;
        }
    }
}
