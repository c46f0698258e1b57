/*
 * Records a toggle of an alarm instance's CreateAlarm flag as one undoable step in the instances
 * editor. CreateAction unboxes the clicked cell's value as a bool, compares it with the instance's
 * current flag, and builds an action only when the two differ and there is a configuration object
 * to modify. Undo and Redo both call SetCreateAlarmInstance, which finds the instance by its
 * unique id, writes the old or new flag, and stores the configuration object back through the
 * object manager. Both return the same editor position, built from the row id and the edited
 * column.
 */
using System;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Common;
using _3S.ElreVia.AlarmConfigurationObjects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Action
{
    internal sealed class ChangeCreateTreeTableNodeAction : IUndoableAction
    {
        #region fields

        /// <summary>
        /// Flag values held by value, so later edits to the instance do not change what Undo and
        /// Redo restore.
        /// </summary>
        private readonly bool _newCreateAlarmInstance;
        private readonly bool _oldCreateAlarmInstance;
        /// <summary>
        /// Resolved again through FindById on each Undo and Redo.
        /// </summary>
        private readonly int _uniqueId;

        //Alarm Configuration Object.
        private readonly AlarmManagerInstancesEditorController _alarmGroupObjectModel;

        private readonly InstanceAlarmEditorPosition _editorPosition;
        #endregion fields

        #region CreateAction
        /// <summary>
        /// Create a new ChangeCreateTreeTableNodeAction.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="iCol"></param>
        /// <param name="value"></param>
        /// <param name="alarmGroupObjectModel"></param>
        internal static IUndoableAction CreateAction(InstanceAlarmNodeBase node, int iCol, object value, AlarmManagerInstancesEditorController alarmGroupObjectModel)
        {
            // Returned as null when there is no configuration object to modify or the flag would
            // not change.
            IUndoableAction act = null;
            // This default is only a start value; it is replaced before use and ignored when no
            // action is made.
            bool oldCreateAlarmInstance = true;
            // Unboxing cast: the value must be a boxed bool, otherwise it throws before any check
            // below.
            bool newCreateAlarmInstance = (bool)value;
            // Without an object to modify no action is built, even if the flag would differ.
            if (alarmGroupObjectModel.AlarmConfigurationObjectToModify != null)
            {
                oldCreateAlarmInstance = node.AlarmInstance.CreateAlarm;
                // For example, current true and new false gives an action; true and true returns
                // null.
                if (!newCreateAlarmInstance.Equals(oldCreateAlarmInstance))
                {
                    act = new ChangeCreateTreeTableNodeAction(node, iCol, oldCreateAlarmInstance, newCreateAlarmInstance, alarmGroupObjectModel);
                }
            }
            return act;

        }
        #endregion

        #region ChangeCreateTreeTableNodeAction
        /// <summary>
        /// Constructs a new ChangeCreateTreeTableNodeAction.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="iCol"></param>
        /// <param name="oldCreateAlarmInstance"></param>
        /// <param name="newCreateAlarmInstance"></param>
        internal ChangeCreateTreeTableNodeAction(InstanceAlarmNodeBase node, int iCol, bool oldCreateAlarmInstance, bool newCreateAlarmInstance, AlarmManagerInstancesEditorController alarmGroupObjectModel)
        {
            _uniqueId = node.AlarmInstance.UniqueId;
            _alarmGroupObjectModel = alarmGroupObjectModel;
            _oldCreateAlarmInstance = oldCreateAlarmInstance;
            _newCreateAlarmInstance = newCreateAlarmInstance;
            // The same position object is returned by every later Undo and Redo.
            _editorPosition = new InstanceAlarmEditorPosition(_uniqueId, iCol);
        }
        #endregion ChangeCreateTreeTableNodeAction

        #region IUndoableAction members

        public string Description
        {
            get
            {
                // bool.ToString gives "True" or "False", which become the old and new values in
                // the format text.
                string oldCdcStrg = _oldCreateAlarmInstance.ToString();
                string newCdcStrg = _newCreateAlarmInstance.ToString();
                return string.Format(Strings.ChangeCreateAlarmInstanceTreeTableNodeAction_Description, oldCdcStrg, newCdcStrg);
            }
        }

        /// <summary>
        /// Undo the action.
        /// </summary>
        /// <returns></returns>
        public object Undo()
        {
            return SetCreateAlarmInstance(_uniqueId, _oldCreateAlarmInstance);
        }

        /// <summary>
        /// Redo the action.
        /// </summary>
        /// <returns></returns>
        public object Redo()
        {
            return SetCreateAlarmInstance(_uniqueId, _newCreateAlarmInstance);
        }

        /// <summary>
        /// we do not want to merge this action, because CreateAlarm flags are activited by a simple mouse click.
        /// So we can prevent the merging.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool Merge(IUndoableAction action)
        {
            return false;
        }

        /// <summary>
        /// Shared by Undo and Redo; the flag argument decides which state is written.
        /// </summary>
        private IInstanceAlarmEditorPosition SetCreateAlarmInstance(int id, bool createAlarmInstance)
        {
            IAlarmConfigurationObject3 alarmConfigObj = null;
            try
            {
                // Read inside the try, so the finally block stores only an object that was
                // obtained.
                alarmConfigObj = _alarmGroupObjectModel.AlarmConfigurationObjectToModify;
                IAlarmInstance alarmInstance = alarmConfigObj.AlarmInstanceManager.FindById(id);
                if (alarmInstance != null)
                {
                    // An id with no matching instance leaves the flag unset, but the object is
                    // still stored below.
                    alarmInstance.CreateAlarm = createAlarmInstance;
                }
            }
            finally
            {
                if (alarmConfigObj != null)
                {
                    // Runs in finally, so the store happens even when setting the flag throws.
                    APEnvironment.ObjectMgr.SetObject(alarmConfigObj.MetaObject, true, null);
                }
            }

            return _editorPosition;
        }
        #endregion
    }
}
