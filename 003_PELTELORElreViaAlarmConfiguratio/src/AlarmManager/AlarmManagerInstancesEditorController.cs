using System;
using System.Linq;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Action;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager
{
    /// <summary>
    /// The alarm instance part of the alarm manager editor: fills the table from the alarm
    /// configuration and turns each change of a row, or a command on the selected rows, into an
    /// undoable action.
    /// </summary>
    public sealed class AlarmManagerInstancesEditorController
    {
        internal AlarmManagerInstancesEditorController(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            Model = new InstanceAlarmModel(nProjectHandle, objectGuid);
            Model.InstanceAlarmChanged += OnInstanceAlarmChanged;
        }

        internal int ProjectHandle { get; }

        internal Guid ObjectGuid { get; }

        internal InstanceAlarmModel Model { get; }

        /// <summary>The rows the commands work on.</summary>
        internal Func<InstanceAlarmNodeBase[]> SelectedNodes { get; set; } = () => new InstanceAlarmNodeBase[0];

        /// <summary>
        /// The configuration fetched for writing; the actions store it when they have changed it.
        /// Null when it cannot be changed.
        /// </summary>
        internal IAlarmConfigurationObject3 AlarmConfigurationObjectToModify
        {
            get { return APEnvironment.ObjectMgr.GetObjectToModify(ProjectHandle, ObjectGuid)?.Object as IAlarmConfigurationObject3; }
        }

        internal IAlarmGroupObject[] GetAlarmGroups()
        {
            return APEnvironment.ObjectMgr.GetMetaObjectStub(ProjectHandle, ObjectGuid).SubObjectGuids
                .Select(g => APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, g).Object).OfType<IAlarmGroupObject>().ToArray();
        }

        internal void Reload()
        {
            Model.Reload((IAlarmConfigurationObject3)APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, ObjectGuid).Object, GetAlarmGroups());
        }

        /// <summary>Puts the selected instances into the alarm group of the name.</summary>
        internal void ExecuteChangeAlarmGroupCommand(string stAlarmGroupName)
        {
            IAlarmGroupObject alarmGroup = GetAlarmGroups().FirstOrDefault(g => g.MetaObject.Name == stAlarmGroupName);
            foreach (InstanceAlarmNodeBase node in SelectedNodes())
                Do(ChangeAlarmGroupTreeTableNodeAction.CreateAction(node, InstanceAlarmModel.COLUMN_GROUP, alarmGroup, this));
        }

        /// <summary>Switches alarm creation of the selected instances on or off.</summary>
        internal void ExecuteCreateCommand(bool bCreate)
        {
            foreach (InstanceAlarmNodeBase node in SelectedNodes())
                Do(ChangeCreateTreeTableNodeAction.CreateAction(node, InstanceAlarmModel.COLUMN_CREATE, bCreate, this));
        }

        private void OnInstanceAlarmChanged(InstanceAlarmNodeBase node, int nColumnIndex, object value)
        {
            switch (nColumnIndex)
            {
                case InstanceAlarmModel.COLUMN_TEMPLATE:
                    Do(ChangeAlarmGroupTemplateTreeTableNodeAction.CreateAction(node, nColumnIndex, value, this));
                    break;
                case InstanceAlarmModel.COLUMN_GROUP:
                    Do(ChangeAlarmGroupTreeTableNodeAction.CreateAction(node, nColumnIndex, value, this));
                    break;
                case InstanceAlarmModel.COLUMN_CREATE:
                    Do(ChangeCreateTreeTableNodeAction.CreateAction(node, nColumnIndex, value, this));
                    break;
            }
        }

        /// <summary>Runs the action and keeps it in the project's undo history.</summary>
        private void Do(IUndoableAction action)
        {
            if (action == null)
                return;
            action.Redo();
            APEnvironment.ObjectMgr.GetUndoManager(ProjectHandle)?.AddAction(action);
            Reload();
        }

        /// <summary>Creates and updates the alarm instances from the compiled application.</summary>
        internal void UpdateAlarmInstances()
        {
            APEnvironment.CreateAlarmInstanceService().CreateOrUpdateAlarmInstance(ProjectHandle, ObjectGuid, EInstanceAlarmOptions.AskUser);
            Reload();
        }
    }
}
