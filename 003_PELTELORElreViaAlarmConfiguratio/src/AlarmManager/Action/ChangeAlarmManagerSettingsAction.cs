/*
 * Makes a change to one alarm manager setting undoable. The ModificationAction value picks which
 * of five properties is meant: storage task active, interval and priority, change-state-to-normal,
 * and assign-inactive-timestamps. CreateAction first checks that the value has the type that
 * setting needs, reads the current value from the controller's read object, and builds an action
 * only if the two differ. Undo and Redo write the old or new value into the controller's object to
 * modify through SetValue and then ask the controller to reload. Both return null, so no editor
 * position comes with this change.
 */
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Action
{
    internal class ChangeAlarmManagerSettingsAction : IUndoableAction
    {
        #region needed values

        /// <summary>
        /// Boxed values: bool for the flags, int for interval and priority, matching the chosen
        /// ModificationAction.
        /// </summary>
        private readonly object _oldValue;
        private readonly object _newValue;
        private readonly ModificationAction _modificationAction;
        private readonly AlarmManagerSettingsEditorController _controller;

        #endregion

        #region CreateAction

        /// <summary>
        /// A static factory method returning a new instance of the ChangeAlarmManagerSettingsAction class.
        /// </summary>
        internal static IUndoableAction CreateAction(AlarmManagerSettingsEditorController alarmSettingsController, object value, ModificationAction modificationAction)
        {
            IUndoableAction act = null;
            // The type check comes first so the later casts in SetValue match; for example
            // TaskInterval with a bool value yields no action.
            if (IsValidValue(modificationAction, value))
            {
                object newAlarmSettingsValue = value;
                // The old value is read from the read object, while Undo and Redo write to the
                // object to modify.
                object oldAlarmSettingsValue = GetValue(modificationAction, alarmSettingsController.AlarmConfigurationObjectToRead);
                // Equals on boxed values compares the values, so old 100 and new 100 for
                // TaskInterval give no action; a null old value also gives none.
                if ((oldAlarmSettingsValue != null) &&
                    !oldAlarmSettingsValue.Equals(newAlarmSettingsValue))
                {
                    act = new ChangeAlarmManagerSettingsAction(modificationAction, oldAlarmSettingsValue, newAlarmSettingsValue, alarmSettingsController);
                }
            }
            return act;
        }
        /// <summary>
        /// Any ModificationAction not listed returns false, so CreateAction returns null for it.
        /// </summary>
        private static bool IsValidValue(ModificationAction modificationAction, object value)
        {
            switch (modificationAction)
            {
                case ModificationAction.TaskActive:
                case ModificationAction.ChangeStateToNormal:
                case ModificationAction.AssignInactiveTimestamps:
                    return value is bool;
                case ModificationAction.TaskInterval:
                case ModificationAction.TaskPriority:
                    return value is int;
                default:
                    return false;
            }
        }
        #endregion

        #region get/set value of action

        /// <summary>
        /// Each property value is boxed into object; an unlisted action gives null.
        /// </summary>
        private static object GetValue(ModificationAction modificationAction, IAlarmConfigurationObject4 alarmConfiguration)
        {
            switch (modificationAction)
            {
                case ModificationAction.TaskActive: return alarmConfiguration.StorageTaskActive;
                case ModificationAction.TaskInterval: return alarmConfiguration.StorageTaskInterval;
                case ModificationAction.TaskPriority: return alarmConfiguration.StorageTaskPriority;
                case ModificationAction.ChangeStateToNormal: return alarmConfiguration.ChangeStateToNormal;
                case ModificationAction.AssignInactiveTimestamps: return alarmConfiguration.AssignInactiveTimestamps;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The casts hold because CreateAction accepted only matching types, and the old value was
        /// read through the same switch.
        /// </summary>
        private static void SetValue(ModificationAction modification, IAlarmConfigurationObject4 alarmConfigurationToModify, object newValue)
        {
            switch (modification)
            {
                case ModificationAction.TaskActive:
                    alarmConfigurationToModify.StorageTaskActive = (bool)newValue; break;
                case ModificationAction.TaskInterval:
                    alarmConfigurationToModify.StorageTaskInterval = (int)newValue; break;
                case ModificationAction.TaskPriority:
                    alarmConfigurationToModify.StorageTaskPriority = (int)newValue; break;
                case ModificationAction.ChangeStateToNormal:
                    alarmConfigurationToModify.ChangeStateToNormal = (bool)newValue; break;
                case ModificationAction.AssignInactiveTimestamps:
                    alarmConfigurationToModify.AssignInactiveTimestamps = (bool)newValue; break;
                default:
                    break;
            }
        }

        #endregion

        #region ChangeAlarmManagerSettingsAction constructor

        private ChangeAlarmManagerSettingsAction(ModificationAction modificationAction, object oldValue, object newValue, AlarmManagerSettingsEditorController alarmSettingsController)
        {
            _modificationAction = modificationAction;
            _oldValue = oldValue;
            _newValue = newValue;
            _controller = alarmSettingsController;
        }

        #endregion

        #region IUndoableAction Members

        private string GetEnumName(ModificationAction modificationAction)
        {
            // Enum.GetName yields the member name, such as "TaskInterval", and null for an
            // undefined value.
            return System.Enum.GetName(typeof(ModificationAction), modificationAction);
        }

        /// <summary>
        /// A short description of the kind of change represented by this action.
        /// </summary>
        public string Description
        {
            get
            {
                // A literal text is used; the boxed values are formatted with ToString, e.g.
                // "Change value in Alarm Settings: TaskInterval from 100 to 200".
                return string.Format("Change value in Alarm Settings: {0} from {1} to {2}",
                                     GetEnumName(_modificationAction),
                                     _oldValue,
                                     _newValue);
            }
        }

        /// <summary>
        /// Merge this action with another one, if possible.
        /// </summary>
        /// <param name="action"> A simmilar action of the same type with the same target(s). </param>
        /// <returns> True if the two actions have been merged. </returns>
        public bool Merge(IUndoableAction action)
        {
            // Never merges, so each settings change stays a separate undo step.
            return false;
        }

        /// <summary>
        /// Redo the command.
        /// </summary>
        /// <returns> An object identifying the redone change or null if the changes should not be highlighted. </returns>
        public object Redo()
        {
            return SetAlarmSettingsValue(_newValue);
        }

        /// <summary>
        /// Undo the command.
        /// </summary>
        /// <returns> An object identifying the undone change or null if the changes should not be highlighted. </returns>
        public object Undo()
        {
            return SetAlarmSettingsValue(_oldValue);
        }

        /// <summary>
        /// Shared by Undo and Redo; a null object to modify means nothing is written and no reload
        /// is made.
        /// </summary>
        private object SetAlarmSettingsValue(object value)
        {
            IAlarmConfigurationObject4 alarmSettings = _controller.AlarmConfigurationObjectToModify;
            if (alarmSettings != null)
            {
                SetValue(_modificationAction, alarmSettings, value);
                // Reload happens only after a successful write, right after SetValue.
                _controller.ReloadObject();
            }
            // Always null, so this action reports no editor position.
            return null;
        }

        #endregion

    }
}
