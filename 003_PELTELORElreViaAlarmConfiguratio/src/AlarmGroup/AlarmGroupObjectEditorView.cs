using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.DetailViews;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.Textlist;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.AlarmConfigurationEditors.Languages;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.TextList;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup
{
    /// <summary>
    /// The editor of an alarm group: its alarms in a list, and for the selected alarm its
    /// observation (in the detail view of its kind), alarm class and message. The message texts are
    /// kept in the group's text list, which is made in the application when the first text is set.
    /// </summary>
    public class AlarmGroupObjectEditorView : UserControl, IEditorView, IEditor, IAlarmGroupObjectEditorViewListener
    {
        /// <summary>
        /// The only operators the area detail view offers. The same array is passed for both bound
        /// operator lists.
        /// </summary>
        private static readonly OperatorAdapter[] s_boundOperators = { OperatorAdapter.Less, OperatorAdapter.LessOrEqual };

        private readonly ListView _alarms = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly ComboBox _observationType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        private readonly ComboBox _alarmClass = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
        private readonly TextBox _message = new TextBox { Width = 300 };
        private readonly AreaDetailView _areaDetailView = new AreaDetailView { Dock = DockStyle.Top };
        private readonly ChangeDetailView _changeDetailView = new ChangeDetailView { Dock = DockStyle.Top };
        /// <summary>
        /// True while controls are being filled from the group. ModifySelected and SetMessage then
        /// return early, so programmatic changes are not written back.
        /// </summary>
        private bool _bShowing;

        public AlarmGroupObjectEditorView()
        {
            _alarms.Columns.Add("ID", 60);
            _alarms.Columns.Add(Strings.AlarmGroupView_Observation, 100);
            _alarms.Columns.Add(Strings.AlarmGroupView_Expression, 200);
            _alarms.Columns.Add(Strings.AlarmGroupView_AlarmClass, 120);
            _alarms.Columns.Add(Strings.AlarmGroupView_Message, 260);
            // EventChange is not offered as an observation type.
            _observationType.Items.AddRange(Enum.GetNames(typeof(ObservationType)).Where(n => n != nameof(ObservationType.EventChange)).ToArray());
            var add = new Button { Text = Strings.AlarmGroupView_AddAlarm, AutoSize = true };
            var remove = new Button { Text = Strings.AlarmGroupView_RemoveAlarm, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { add, remove });
            var alarmSettings = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            alarmSettings.Controls.AddRange(new Control[]
            {
                new Label { Text = Strings.AlarmGroupView_Observation, AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _observationType,
                new Label { Text = Strings.AlarmGroupView_AlarmClass, AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _alarmClass,
                new Label { Text = Strings.AlarmGroupView_Message, AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _message,
            });
            var details = new Panel { Dock = DockStyle.Bottom, Height = 150 };
            details.Controls.Add(_areaDetailView);
            details.Controls.Add(_changeDetailView);
            details.Controls.Add(alarmSettings);
            // The Fill-docked list is added first, so it is laid out last and takes only the space
            // the buttons and details leave.
            Controls.Add(_alarms);
            Controls.Add(buttons);
            Controls.Add(details);

            _areaDetailView.AlarmGroupObjectEditorViewListener = this;
            _changeDetailView.AlarmGroupObjectEditorViewListener = this;
            _areaDetailView.SetSupportedOperators(null, s_boundOperators, s_boundOperators);
            add.Click += (s, e) => AddAlarm();
            // The index is read at click time. Nothing happens when no row is selected.
            remove.Click += (s, e) => { int i = SelectedIndex; if (i >= 0) Modify(g => g.RemoveAlarmAt(i)); };
            _alarms.SelectedIndexChanged += (s, e) => ShowSelectedAlarm();
            _observationType.SelectedIndexChanged += (s, e) => ModifySelected(a => a.Observation.Type = (ObservationType)Enum.Parse(typeof(ObservationType), (string)_observationType.SelectedItem));
            // SelectionChangeCommitted fires only on user choices, not when ShowSelectedAlarm sets
            // the item.
            _alarmClass.SelectionChangeCommitted += (s, e) => ModifySelected(a => a.FullAlarmClassName = (string)_alarmClass.SelectedItem);
            // The message is stored when the box loses focus, not on each keystroke.
            _message.Leave += (s, e) => SetMessage(_message.Text);
        }

        internal ChangeDetailView ChangeDetail => _changeDetailView;

        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        /// <summary>
        /// The group is fetched again on every access, so it reflects the latest Modify.
        /// </summary>
        private AbstractAlarmGroupObject AlarmGroup
        {
            get { return (AbstractAlarmGroupObject)APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, ObjectGuid).Object; }
        }

        private int SelectedIndex
        {
            get { return _alarms.SelectedIndices.Count > 0 ? _alarms.SelectedIndices[0] : -1; }
        }

        private Alarm SelectedAlarm
        {
            // Null when no row is selected, or when the entry at that index is not an Alarm.
            get { return SelectedIndex < 0 ? null : AlarmGroup.Alarms[SelectedIndex] as Alarm; }
        }

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            Guid appGuid = AlarmManager.Model.InstanceAlarmModel.FindApplicationGuid(nProjectHandle, objectGuid);
            IInputAssistantCategory variables = APEnvironment.CreateVariablesInputAssistantCategory();
            // Without a variables category, both input assistants get an empty category list.
            var categories = variables == null ? new IInputAssistantCategory[0] : new[] { variables };
            _areaDetailView.InitializeIntellisenseNumericObservation(nProjectHandle, appGuid, categories, categories, null);
            _changeDetailView.InitializeIntellisenseAnyTypeObservation(nProjectHandle, appGuid, categories, categories, null);
            Reload();
        }

        public void Reload()
        {
            // The selection is kept by index and restored only if that index still exists. For
            // example, with three alarms and row 2 selected, removing row 2 leaves nothing
            // selected.
            int iSelected = SelectedIndex;
            _bShowing = true;
            try
            {
                AbstractAlarmGroupObject group = AlarmGroup;
                ITextListAdapter texts = TextList(group);
                _alarms.Items.Clear();
                foreach (Alarm alarm in group.AlarmsFast.OfType<Alarm>())
                {
                    // Only the first message is shown. The cell is empty when the group has no
                    // text list or the alarm has no messages.
                    string stMessage = texts == null || alarm.CountMessages == 0 ? string.Empty : texts.GetText(alarm.GetMessageID(1)).Text;
                    // The expression column shows the condition when there is one, otherwise the
                    // expression.
                    _alarms.Items.Add(new ListViewItem(new[] { alarm.ID, alarm.Observation.Type.ToString(), alarm.Observation.Condition ?? alarm.Observation.Expression, alarm.FullAlarmClassName, stMessage }));
                }
                _alarmClass.Items.Clear();
                // The classes offered are the alarm class objects that share the group's parent,
                // listed by name.
                _alarmClass.Items.AddRange(APEnvironment.ObjectMgr.GetMetaObjectStub(ProjectHandle, group.MetaObject.ParentObjectGuid).SubObjectGuids
                    .Select(g => APEnvironment.ObjectMgr.GetMetaObjectStub(ProjectHandle, g)).Where(s => typeof(IAlarmClassObject).IsAssignableFrom(s.ObjectType)).Select(s => (object)s.Name).ToArray());
                if (iSelected >= 0 && iSelected < _alarms.Items.Count)
                    _alarms.Items[iSelected].Selected = true;
            }
            finally
            {
                _bShowing = false;
            }
            // Called after the flag is cleared, because ShowSelectedAlarm sets and clears it
            // itself.
            ShowSelectedAlarm();
        }

        private void ShowSelectedAlarm()
        {
            Alarm alarm = SelectedAlarm;
            // Digital, Change and Event alarms use the change view, all other types use the area
            // view, and no selection hides both.
            bool bRange = alarm != null && alarm.Observation.Type != ObservationType.Digital && alarm.Observation.Type != ObservationType.Change && alarm.Observation.Type != ObservationType.Event;
            _areaDetailView.Visible = bRange;
            _changeDetailView.Visible = alarm != null && !bRange;
            if (alarm == null)
                return;
            _bShowing = true;
            try
            {
                _observationType.SelectedItem = alarm.Observation.Type == ObservationType.Event ? nameof(ObservationType.Event) : alarm.Observation.Type.ToString();
                _alarmClass.SelectedItem = alarm.FullAlarmClassName;
                // Column 4 holds the message text that Reload read from the text list.
                _message.Text = _alarms.Items[SelectedIndex].SubItems[4].Text;
                _areaDetailView.ObservationType = alarm.Observation.Type;
                _areaDetailView.ObservedExpressionChanged(alarm.Observation.Expression);
                _areaDetailView.LowerBoundExpressionChanged(alarm.Observation.Type, alarm.Observation.LowerBound);
                _areaDetailView.UpperBoundExpressionChanged(alarm.Observation.Type, alarm.Observation.UpperBound);
                _areaDetailView.HysteresisExpressionChanged(alarm.Observation.Hysteresis);
                _areaDetailView.LowerBoundOperatorChanged(alarm.Observation.Type, new OperatorAdapter(alarm.Observation.LowerBoundOperator));
                _areaDetailView.UpperBoundOperatorChanged(alarm.Observation.Type, new OperatorAdapter(alarm.Observation.UpperBoundOperator));
                _changeDetailView.ObservedExpressionChanged(alarm.Observation.Expression);
            }
            finally
            {
                _bShowing = false;
            }
        }

        /// <summary>The text list of the group's messages; null while the group has none.</summary>
        private ITextListAdapter TextList(AbstractAlarmGroupObject group)
        {
            // The first object with the list's name is taken. With none, FirstOrDefault yields
            // Guid.Empty and the method returns null, as it does when that object is not a text
            // list.
            Guid guid = APEnvironment.ObjectMgr.GetAllObjects(ProjectHandle, group.TextListName).FirstOrDefault();
            if (string.IsNullOrEmpty(group.TextListName) || guid == Guid.Empty)
                return null;
            return APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, guid).Object is ITextListObject textList ? new DefaultTextListAdapter(textList) : null;
        }

        /// <summary>
        /// Sets the first message of the selected alarm; its text-list ID is the alarm's ID. A group
        /// without a text list gets one in its application, named after the group and made as the
        /// text-list factory makes one, so it is downloaded with its application.
        /// </summary>
        internal void SetMessage(string stText)
        {
            Alarm alarm = SelectedAlarm;
            if (_bShowing || alarm == null)
                return;
            AbstractAlarmGroupObject group = AlarmGroup;
            if (TextList(group) == null)
            {
                // The list is named after the group; a group "Motor" gets "MotorMessages".
                string stTextList = group.MetaObject.Name + "Messages";
                var factory = new TextListObjectFactory();
                factory.ObjectCreated(ProjectHandle, APEnvironment.ObjectMgr.AddObject(ProjectHandle, AlarmManager.Model.InstanceAlarmModel.FindApplicationGuid(ProjectHandle, ObjectGuid), Guid.NewGuid(), factory.Create(), stTextList));
                // From here the group refers to the new list by its name.
                Modify(g => g.TextListName = stTextList);
            }
            // An alarm without messages gets its own ID as its first message ID.
            if (alarm.CountMessages == 0)
                ModifySelected(a => a.MessageIDs.Add(a.ID));
            // The text list is looked up again because it may have been created above.
            TextList(AlarmGroup).SetText(alarm.GetMessageID(1), stText);
            Reload();
        }

        /// <summary>A new digital alarm with the next free ID, selected.</summary>
        internal void AddAlarm()
        {
            // Modify reloads the list. The new alarm is appended, so the last row is selected to
            // show it.
            Modify(g => g.AddAlarm(new Alarm(NextAlarmId(g), new Observation(ObservationType.Digital, string.Empty), string.Empty)));
            _alarms.Items[_alarms.Items.Count - 1].Selected = true;
        }

        /// <summary>
        /// Returns the lowest positive number not already used as an ID; with IDs "1", "2" and "4"
        /// it returns "3". IDs are compared as strings, so "01" does not occupy 1.
        /// </summary>
        private static string NextAlarmId(AbstractAlarmGroupObject group)
        {
            int iId = 1;
            while (group.AlarmsFast.Any(a => a.ID == iId.ToString()))
                iId++;
            return iId.ToString();
        }

        /// <summary>
        /// SetObject runs in finally, so the object taken for modification is always handed back,
        /// even if the change throws. The reload runs only when the change succeeded.
        /// </summary>
        private void Modify(Action<AbstractAlarmGroupObject> change)
        {
            IMetaObject toModify = APEnvironment.ObjectMgr.GetObjectToModify(ProjectHandle, ObjectGuid);
            try
            {
                change((AbstractAlarmGroupObject)toModify.Object);
            }
            finally
            {
                APEnvironment.ObjectMgr.SetObject(toModify, true, this);
            }
            Reload();
        }

        private void ModifySelected(Action<Alarm> change)
        {
            // The index is taken before Modify, because the reload rebuilds the list.
            int iSelected = SelectedIndex;
            if (_bShowing || iSelected < 0)
                return;
            Modify(g => change((Alarm)g.Alarms[iSelected]));
        }

        #region IAlarmGroupObjectEditorViewListener
        /// <summary>
        /// The listener methods ignore the observation type and write to the selected alarm; while
        /// the view is filling them, they do nothing.
        /// </summary>
        void IAlarmGroupObjectEditorViewListener.ObservedExpressionChanged(ObservationType observationType, string stExpression)
        {
            ModifySelected(a => a.Observation.Expression = stExpression);
        }

        void IAlarmGroupObjectEditorViewListener.LowerBoundOperatorChanged(ObservationType observationType, OperatorAdapter operatorAdapter)
        {
            ModifySelected(a => a.Observation.LowerBoundOperator = operatorAdapter.Operator);
        }

        void IAlarmGroupObjectEditorViewListener.LowerBoundExpressionChanged(ObservationType observationType, string stExpression)
        {
            ModifySelected(a => a.Observation.LowerBound = stExpression);
        }

        void IAlarmGroupObjectEditorViewListener.UpperBoundOperatorChanged(ObservationType observationType, OperatorAdapter operatorAdapter)
        {
            ModifySelected(a => a.Observation.UpperBoundOperator = operatorAdapter.Operator);
        }

        void IAlarmGroupObjectEditorViewListener.UpperBoundExpressionChanged(ObservationType observationType, string stExpression)
        {
            ModifySelected(a => a.Observation.UpperBound = stExpression);
        }

        void IAlarmGroupObjectEditorViewListener.HysteresisExpressionChanged(ObservationType observationType, string stExpression)
        {
            ModifySelected(a => a.Observation.Hysteresis = stExpression);
        }
        #endregion

        #region IView
        public Control Control => this;

        public Control[] Panes => new Control[0];

        /// <summary>
        /// Before SetObject, the caption is the generic object name.
        /// </summary>
        public string Caption => ObjectGuid == Guid.Empty ? Strings.AlarmGroupObject_Name : APEnvironment.ObjectMgr.GetMetaObjectStub(ProjectHandle, ObjectGuid).Name;

        public string Description => Strings.AlarmGroupObject_Name;

        public Icon SmallIcon => Common.Utils.GetIcon("AlarmGroupSmall");

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Document;

        public DockingPosition PossibleDockingPositions => DockingPosition.Document;

        public IEditor Editor => this;

        public bool CanExecuteStandardCommand(Guid commandGuid) => false;

        /// <summary>
        /// Never reached through the frame, since CanExecuteStandardCommand always returns false.
        /// </summary>
        public void ExecuteStandardCommand(Guid commandGuid)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    /// <summary>Opens the alarm group editor for an alarm group or template.</summary>
    [TypeGuid("{3075C2B4-CA0B-4EA2-A4CC-A2B29F88268D}")]
    public class AlarmGroupObjectEditorViewFactory : IEditorViewFactory
    {
        public string Name => Strings.AlarmGroupObject_Name;

        public string Description => Strings.AlarmGroupObject_Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            return typeof(AbstractAlarmGroupObject).IsAssignableFrom(objectType);
        }

        public IEditorView Create()
        {
            return new AlarmGroupObjectEditorView();
        }
    }
}
