/*
 * Records a change of an alarm instance's alarm group template as one undoable step in the
 * instances editor. CreateAction compares the value picked in a tree-table cell with the template
 * the instance holds now, and builds an action only when the new value is a template and differs.
 * Undo and Redo both call SetAlarmGroupTemplateInstance, which finds the instance again by its
 * unique id in the configuration object being modified, assigns the old or new template, and then
 * stores that object back through the object manager. Both return the same editor position, built
 * from the row's id and the edited column.
 */
using System;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Common;
using _3S.ElreVia.AlarmConfigurationObjects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Action
{
    internal sealed class ChangeAlarmGroupTemplateTreeTableNodeAction : IUndoableAction
    {
        #region fields

        /// <summary>
        /// Never null, because CreateAction builds an action only for a non-null template value.
        /// </summary>
        private readonly IAlarmGroupTemplateObject _newAlarmGroupTemplateInstance;
        /// <summary>
        /// May be null when the instance had no template before the change; Undo then assigns null
        /// back.
        /// </summary>
        private readonly IAlarmGroupTemplateObject _oldAlarmGroupTemplateInstance;
        /// <summary>
        /// Only the id is kept, not the instance, so every Undo and Redo looks the instance up
        /// afresh through FindById.
        /// </summary>
        private readonly int _uniqueId;

        //Alarm Configuration Object.
        private readonly AlarmManagerInstancesEditorController _alarmConfigurationObjectModel;

        /// <summary>
        /// Built once in the constructor and returned unchanged by every Undo and Redo.
        /// </summary>
        private readonly InstanceAlarmEditorPosition _editorPosition;

        #endregion fields

        #region CreateAction
        /// <summary>
        /// Create a new ChangeAlarmGroupTemplateTreeTableNodeAction.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="iCol"></param>
        /// <param name="value"></param>
        /// <param name="alarmGroupObjectModel"></param>
        internal static IUndoableAction CreateAction(InstanceAlarmNodeBase node, int iCol, object value, AlarmManagerInstancesEditorController alarmGroupObjectModel)
        {
            // Stays null when the value is not a template or equals the current one, and null is
            // then returned.
            IUndoableAction act = null;
            IAlarmGroupTemplateObject newAlarmGroupTemplateInstance = value as IAlarmGroupTemplateObject;
            if (newAlarmGroupTemplateInstance != null)
            {
                // The current template is looked up with the controller's project handle and
                // object guid.
                IAlarmGroupTemplateObject oldAlarmGroupTemplateInstance = node.AlarmInstance.GetAlarmGroupTemplate(alarmGroupObjectModel.ProjectHandle, alarmGroupObjectModel.ObjectGuid);
                // Equals is reached only for a non-null old template; an instance with no template
                // always gets an action for any chosen template.
                if ((oldAlarmGroupTemplateInstance == null) ||
                    !newAlarmGroupTemplateInstance.Equals(oldAlarmGroupTemplateInstance))
                {
                    act = new ChangeAlarmGroupTemplateTreeTableNodeAction(node, iCol, oldAlarmGroupTemplateInstance, newAlarmGroupTemplateInstance, alarmGroupObjectModel);
                }
            }
            return act;
        }
        #endregion

        #region ChangeAlarmGroupTemplateTreeTableNodeAction
        private ChangeAlarmGroupTemplateTreeTableNodeAction(InstanceAlarmNodeBase node, int iCol, IAlarmGroupTemplateObject oldAlarmGroup, IAlarmGroupTemplateObject newAlarmGroup, AlarmManagerInstancesEditorController alarmConfigurationObjectModel)
        {
            _alarmConfigurationObjectModel = alarmConfigurationObjectModel;
            _newAlarmGroupTemplateInstance = newAlarmGroup;
            _oldAlarmGroupTemplateInstance = oldAlarmGroup;
            _uniqueId = node.AlarmInstance.UniqueId;
            // Pairs the instance id with the column index iCol.
            _editorPosition = new InstanceAlarmEditorPosition(_uniqueId, iCol);
        }
        #endregion ChangeAlarmGroupTemplateTreeTableNodeAction

        #region IUndoableAction members

        public string Description
        {
            get
            {
                string oldName = "(none)";
                string newName = "(none)";

                // An old template of null is shown as "(none)".
                if (_oldAlarmGroupTemplateInstance != null) oldName = _oldAlarmGroupTemplateInstance.MetaObject.Name;
                // The names are passed to the format string in the order old, new.
                if (_newAlarmGroupTemplateInstance != null) newName = _newAlarmGroupTemplateInstance.MetaObject.Name;

                return string.Format(Strings.ChangeAlarmGroupTemplateInstanceTreeTableNodeAction_Description, oldName, newName);
            }
        }

        public bool Merge(IUndoableAction action)
        {
            // Never merges, so each template change stays its own undo step.
            return false;
        }

        public object Redo()
        {
            return SetAlarmGroupTemplateInstance(_uniqueId, _newAlarmGroupTemplateInstance);
        }

        public object Undo()
        {
            return SetAlarmGroupTemplateInstance(_uniqueId, _oldAlarmGroupTemplateInstance);
        }

        /// <summary>
        /// Shared by Undo and Redo; the id selects the instance and the template argument decides
        /// which state is restored.
        /// </summary>
        private IInstanceAlarmEditorPosition SetAlarmGroupTemplateInstance(int id, IAlarmGroupTemplateObject alarmGroupTemplateInstance)
        {
            // Read once before the try; if it is null nothing is changed or stored, and the
            // position is still returned.
            IAlarmConfigurationObject3 alarmConfigObj = _alarmConfigurationObjectModel.AlarmConfigurationObjectToModify;
            try
            {
                // The cast to IAlarmInstance2 reaches the SetAlarmGroupTemplate overload that
                // takes the configuration object; a found instance not implementing it makes the
                // cast throw, and the finally block still runs.
                IAlarmInstance2 alarmInstance = (IAlarmInstance2)alarmConfigObj?.AlarmInstanceManager?.FindById(id);
                if (alarmInstance != null)
                {
                    alarmInstance.SetAlarmGroupTemplate(alarmGroupTemplateInstance, alarmConfigObj);
                }
            }
            finally
            {
                if (alarmConfigObj != null)
                {
                    // Inside finally, so the configuration object is stored even if the lookup or
                    // the assignment throws.
                    APEnvironment.ObjectMgr.SetObject(alarmConfigObj.MetaObject, true, null);
                }
            }

            return _editorPosition;
        }
        #endregion
    }
}
