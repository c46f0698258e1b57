/*
 * Records a change of the alarm group assigned to an alarm instance as one undoable step in the
 * instances editor. CreateAction takes the value picked in a tree-table cell, compares it with the
 * group the instance holds now, and builds an action only for a group that differs. Undo and Redo
 * both go through SetAlarmGroupInstance, which finds the instance by its unique id in the
 * configuration object being modified, sets the old or new group, and stores that object back
 * through the object manager. Both return the editor position made from the row id and the edited
 * column.
 */
using System;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Common;
using _3S.ElreVia.AlarmConfigurationObjects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Action
{
    internal sealed class ChangeAlarmGroupTreeTableNodeAction : IUndoableAction
    {
        #region fields

        /// <summary>
        /// Never null, since CreateAction only builds an action for a non-null group value.
        /// </summary>
        private readonly IAlarmGroupObject _newAlarmGroupInstance;
        /// <summary>
        /// Null when the instance had no group; Undo then sets null again.
        /// </summary>
        private readonly IAlarmGroupObject _oldAlarmGroupInstance;
        /// <summary>
        /// Kept instead of the instance reference, so each Undo and Redo resolves the instance
        /// again by id.
        /// </summary>
        private readonly int _uniqueId;

        //Alarm Configuration Object.
        private readonly AlarmManagerInstancesEditorController _alarmGroupObjectModel;

        private readonly InstanceAlarmEditorPosition _editorPosition;

        #endregion fields
  
        #region CreateAction
        /// <summary>
        /// Create a new ChangeAlarmGroupTreeTableNodeAction.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="iCol"></param>
        /// <param name="value"></param>
        /// <param name="alarmGroupObjectModel"></param>
        internal static IUndoableAction CreateAction(InstanceAlarmNodeBase node, int iCol, object value, AlarmManagerInstancesEditorController alarmGroupObjectModel)
        {
            // Returned as null when the value is not an alarm group or equals the current group.
            IUndoableAction act = null;
            IAlarmGroupObject newAlarmGroupInstance = value as IAlarmGroupObject;

            if (newAlarmGroupInstance != null)
            {
                // The current group comes from the instance, resolved with the controller's
                // project handle and object guid.
                IAlarmGroupObject oldAlarmGroupInstance = node.AlarmInstance.GetAlarmGroupInstance(alarmGroupObjectModel.ProjectHandle, alarmGroupObjectModel.ObjectGuid);
                // A null old group short-circuits the Equals call and always yields an action.
                if ((oldAlarmGroupInstance == null) ||
                    !newAlarmGroupInstance.Equals(oldAlarmGroupInstance))
                {
                    act = new ChangeAlarmGroupTreeTableNodeAction(node, iCol, oldAlarmGroupInstance, newAlarmGroupInstance, alarmGroupObjectModel);
                }
            }
            return act;
        }
        #endregion

        #region ChangeAlarmGroupTreeTableNodeAction
        private ChangeAlarmGroupTreeTableNodeAction(InstanceAlarmNodeBase node, int iCol, IAlarmGroupObject oldAlarmGroup, IAlarmGroupObject newAlarmGroup, AlarmManagerInstancesEditorController alarmGroupObjectModel)
        {
            _alarmGroupObjectModel = alarmGroupObjectModel;
            _newAlarmGroupInstance = newAlarmGroup;
            _oldAlarmGroupInstance = oldAlarmGroup;
            _uniqueId = node.AlarmInstance.UniqueId;
            // The same position object is returned by every later Undo and Redo.
            _editorPosition = new InstanceAlarmEditorPosition(_uniqueId, iCol);
        }
        #endregion ChangeAlarmGroupTreeTableNodeAction

        #region IUndoableAction members

        public string Description
        {
            get
            {
                string oldName = "(none)";
                string newName = "(none)";

                if (_oldAlarmGroupInstance != null) oldName = _oldAlarmGroupInstance.MetaObject.Name;
                if (_newAlarmGroupInstance != null) newName = _newAlarmGroupInstance.MetaObject.Name;

                // Old and new names, or "(none)" for a missing one, are passed in that order.
                return string.Format(Strings.ChangeAlarmGroupInstanceTreeTableNodeAction_Description, oldName, newName);
            }
        }

        public bool Merge(IUndoableAction action)
        {
            // Never merges, so every group change is undone separately.
            return false;
        }

        public object Redo()
        {
            return SetAlarmGroupInstance(_uniqueId, _newAlarmGroupInstance);
        }

        public object Undo()
        {
            return SetAlarmGroupInstance(_uniqueId, _oldAlarmGroupInstance);
        }

        /// <summary>
        /// Shared by Undo and Redo; the group argument decides whether the old or the new state is
        /// written.
        /// </summary>
        private IInstanceAlarmEditorPosition SetAlarmGroupInstance(int id, IAlarmGroupObject alarmGroupInstance)
        {
            IAlarmConfigurationObject3 alarmConfigObj = null;
            try
            {
                // Read inside the try, so the finally block stores only an object that was
                // actually obtained.
                alarmConfigObj = _alarmGroupObjectModel.AlarmConfigurationObjectToModify;
                // An id with no matching instance leaves the configuration unchanged, but the
                // object is still stored below.
                IAlarmInstance alarmInstance = alarmConfigObj.AlarmInstanceManager.FindById(id);
                if (alarmInstance != null)
                {
                    alarmInstance.SetAlarmGroupInstance(alarmGroupInstance);
                }
            }
            finally
            {
                if (alarmConfigObj != null)
                {
                    // Runs in finally, so the store happens even when setting the group throws.
                    APEnvironment.ObjectMgr.SetObject(alarmConfigObj.MetaObject, true, null);
                }
            }

            return _editorPosition;
        }
        #endregion
    }
}
