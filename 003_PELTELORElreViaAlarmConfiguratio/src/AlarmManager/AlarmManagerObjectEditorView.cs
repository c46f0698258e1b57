using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Action;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Table;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager
{
    /// <summary>
    /// The editor of an alarm configuration (the alarm manager): the settings of its storage task and
    /// the table of its alarm instances, which the instance update fills from the compiled
    /// application. The rows' context menu holds the alarm instance commands.
    /// </summary>
    public class AlarmManagerObjectEditorView : UserControl, IEditorView, IEditor
    {
        private readonly TreeTableView _instanceTable = new TreeTableView { Dock = DockStyle.Fill, MultiSelect = true };
        private readonly CheckBox _taskActive = new CheckBox { AutoSize = true };
        /// <summary>
        /// Stored settings must lie within these ranges: NumericUpDown throws when ShowSettings
        /// assigns a value outside them.
        /// </summary>
        private readonly NumericUpDown _taskInterval = new NumericUpDown { Minimum = 0, Maximum = 100000, Width = 80 };
        private readonly NumericUpDown _taskPriority = new NumericUpDown { Minimum = 0, Maximum = 255, Width = 60 };
        private readonly CheckBox _changeStateToNormal = new CheckBox { AutoSize = true };
        private readonly CheckBox _assignInactiveTimestamps = new CheckBox { AutoSize = true };
        private AlarmManagerSettingsEditorController _settingsController;
        /// <summary>
        /// True while ShowSettings fills the controls, so their change events create no undo
        /// actions.
        /// </summary>
        private bool _bShowingSettings;
        /// <summary>
        /// -1 until a column is first sorted.
        /// </summary>
        private int _nSortColumn = -1;
        private bool _bSortAscending;

        public AlarmManagerObjectEditorView()
        {
            var settings = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true, Padding = new Padding(4) };
            var update = new Button { Text = Strings.AlarmManagerView_UpdateInstances, AutoSize = true };
            _taskActive.Text = Strings.CompareAlarmTaskActive;
            _changeStateToNormal.Text = Strings.CompareChangeStateToNormal;
            _assignInactiveTimestamps.Text = Strings.CompareAssignInactiveTimestamps;
            settings.Controls.AddRange(new Control[]
            {
                update, _taskActive,
                new Label { Text = Strings.CompareAlarmTaskInterval, AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _taskInterval,
                new Label { Text = Strings.CompareAlarmTaskPriority, AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, _taskPriority,
                _changeStateToNormal, _assignInactiveTimestamps,
            });
            Controls.Add(_instanceTable);
            Controls.Add(settings);

            // An InvalidOperationException from the update is shown as an error message. Other
            // exceptions propagate.
            update.Click += (s, e) => Run(() => InstancesController.UpdateAlarmInstances());
            _taskActive.CheckedChanged += (s, e) => ChangeSetting(_taskActive.Checked, ModificationAction.TaskActive);
            _taskInterval.ValueChanged += (s, e) => ChangeSetting((int)_taskInterval.Value, ModificationAction.TaskInterval);
            _taskPriority.ValueChanged += (s, e) => ChangeSetting((int)_taskPriority.Value, ModificationAction.TaskPriority);
            _changeStateToNormal.CheckedChanged += (s, e) => ChangeSetting(_changeStateToNormal.Checked, ModificationAction.ChangeStateToNormal);
            _assignInactiveTimestamps.CheckedChanged += (s, e) => ChangeSetting(_assignInactiveTimestamps.Checked, ModificationAction.AssignInactiveTimestamps);
            // A right click opens the context menu. Any other click within the top strip, font
            // height plus 6 pixels, is taken as a header click.
            _instanceTable.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    APEnvironment.Engine.Frame.DisplayContextMenu(Guid.Empty, null, this, _instanceTable, e.Location);
                else if (e.Y < _instanceTable.Font.Height + 6)
                    SortBy(e.X);
            };
        }

        internal AlarmManagerInstancesEditorController InstancesController { get; private set; }

        internal TreeTableView InstanceTable
        {
            get { return _instanceTable; }
        }

        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            InstancesController = new AlarmManagerInstancesEditorController(nProjectHandle, objectGuid)
            {
                SelectedNodes = () => _instanceTable.SelectedNodes.Select(n => _instanceTable.GetModelNode(n)).OfType<InstanceAlarmNodeBase>().ToArray(),
            };
            _settingsController = new AlarmManagerSettingsEditorController(nProjectHandle, objectGuid);
            _settingsController.Reloaded += (s, e) => ShowSettings();
            _instanceTable.Model = InstancesController.Model;
            // Unsubscribed in Dispose.
            APEnvironment.ObjectMgr.ObjectModified += OnObjectModified;
            Reload();
        }

        public void Reload()
        {
            InstancesController.Reload();
            ShowSettings();
        }

        private void OnObjectModified(object sender, ObjectModifiedEventArgs e)
        {
            // Reloads only for this object, only while the view is alive, and not after the object
            // has been deleted.
            if (e.ProjectHandle == ProjectHandle && e.ObjectGuid == ObjectGuid && !IsDisposed && APEnvironment.ObjectMgr.ExistsObject(ProjectHandle, ObjectGuid))
                Reload();
        }

        private void ShowSettings()
        {
            IAlarmConfigurationObject4 settings = _settingsController.AlarmConfigurationObjectToRead;
            _bShowingSettings = true;
            try
            {
                _taskActive.Checked = settings.StorageTaskActive;
                _taskInterval.Value = settings.StorageTaskInterval;
                _taskPriority.Value = settings.StorageTaskPriority;
                _changeStateToNormal.Checked = settings.ChangeStateToNormal;
                _assignInactiveTimestamps.Checked = settings.AssignInactiveTimestamps;
            }
            finally
            {
                _bShowingSettings = false;
            }
        }

        /// <summary>A setting the user changed becomes an undoable action.</summary>
        private void ChangeSetting(object value, ModificationAction modification)
        {
            if (_bShowingSettings || _settingsController == null)
                return;
            // A null action means nothing is changed. Redo applies the change first. Without an
            // undo manager the change still applies but cannot be undone.
            IUndoableAction action = ChangeAlarmManagerSettingsAction.CreateAction(_settingsController, value, modification);
            if (action != null)
            {
                action.Redo();
                APEnvironment.ObjectMgr.GetUndoManager(ProjectHandle)?.AddAction(action);
            }
        }

        /// <summary>A click on a column header sorts the rows by it, the second click descending.</summary>
        private void SortBy(int x)
        {
            // Columns are taken as 160 pixels wide and clamped to the last column; x = 350 gives
            // column 2.
            int nColumn = Math.Min(x / 160, InstanceAlarmModel.COLUMN_CREATE);
            // A new column sorts ascending, and each further click on the same column flips the
            // direction.
            _bSortAscending = nColumn != _nSortColumn || !_bSortAscending;
            _nSortColumn = nColumn;
            InstancesController.Model.Sort(InstancesController.Model.Sentinel, false, new AlarmInstanceColumnComparer(nColumn, _bSortAscending));
            // Tells the table that the rows under the sentinel changed, so it shows them in the
            // new order.
            InstancesController.Model.RaiseChanged(new TreeTableModelEventArgs(InstancesController.Model.Sentinel, -1, null));
        }

        private static void Run(System.Action action)
        {
            try
            {
                action();
            }
            catch (InvalidOperationException exception)
            {
                APEnvironment.Engine.MessageService.Error(exception.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // OnObjectModified also checks IsDisposed, in case the event arrives during disposal.
            if (disposing)
                APEnvironment.ObjectMgr.ObjectModified -= OnObjectModified;
            base.Dispose(disposing);
        }

        #region IView
        public Control Control
        {
            get { return this; }
        }

        public Control[] Panes
        {
            get { return new Control[0]; }
        }

        public string Caption
        {
            // Before SetObject, the caption is the generic view name.
            get { return ProjectHandle == 0 && ObjectGuid == Guid.Empty ? Strings.AlarmManagerView_Name : APEnvironment.ObjectMgr.GetMetaObjectStub(ProjectHandle, ObjectGuid).Name; }
        }

        public string Description
        {
            get { return Strings.AlarmManagerView_Name; }
        }

        public Icon SmallIcon
        {
            get { return null; }
        }

        public Icon LargeIcon
        {
            get { return null; }
        }

        public DockingPosition DefaultDockingPosition
        {
            get { return DockingPosition.Document; }
        }

        public DockingPosition PossibleDockingPositions
        {
            get { return DockingPosition.Document; }
        }

        public IEditor Editor
        {
            get { return this; }
        }

        /// <summary>Edit > Undo and Redo go through the project's undo history, which holds this editor's actions.</summary>
        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            // Undo and Redo are offered only when the project has an undo manager that can perform
            // them.
            IUndoManager undoManager = APEnvironment.ObjectMgr.GetUndoManager(ProjectHandle);
            return undoManager != null && ((commandGuid == Guids.EditUndo && undoManager.CanUndo) || (commandGuid == Guids.EditRedo && undoManager.CanRedo));
        }

        public void ExecuteStandardCommand(Guid commandGuid)
        {
            IUndoManager undoManager = APEnvironment.ObjectMgr.GetUndoManager(ProjectHandle);
            // Any command other than Undo is run as Redo. The reload shows the restored settings.
            if (commandGuid == Guids.EditUndo)
                undoManager.Undo();
            else
                undoManager.Redo();
            Reload();
        }
        #endregion
    }

    /// <summary>Opens the alarm manager editor for an alarm configuration.</summary>
    [TypeGuid("{A9D165EF-9B10-4630-8004-EEA026BC22CC}")]
    public class AlarmManagerObjectEditorViewFactory : IEditorViewFactory
    {
        public string Name
        {
            get { return Strings.AlarmManagerView_Name; }
        }

        public string Description
        {
            get { return Strings.AlarmManagerView_Name; }
        }

        public Icon SmallIcon
        {
            get { return null; }
        }

        public Icon LargeIcon
        {
            get { return null; }
        }

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            // Accepts any type implementing IAlarmConfigurationObject4. Embedded types are not
            // considered.
            return typeof(IAlarmConfigurationObject4).IsAssignableFrom(objectType);
        }

        public IEditorView Create()
        {
            return new AlarmManagerObjectEditorView();
        }
    }
}
