using System;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model
{
    /// <summary>The settings of the alarm manager that can be changed, each an undoable action.</summary>
    internal enum ModificationAction
    {
        TaskActive,
        TaskInterval,
        TaskPriority,
        ChangeStateToNormal,
        AssignInactiveTimestamps,
    }

    /// <summary>
    /// Reads and changes the storage task settings of an alarm configuration for the settings part
    /// of the alarm manager editor. A changed object stays fetched for writing until it is reloaded.
    /// </summary>
    internal sealed class AlarmManagerSettingsEditorController
    {
        private readonly int _nProjectHandle;
        private readonly Guid _objectGuid;
        private IMetaObject _toModify;

        internal AlarmManagerSettingsEditorController(int nProjectHandle, Guid objectGuid)
        {
            _nProjectHandle = nProjectHandle;
            _objectGuid = objectGuid;
        }

        internal event EventHandler Reloaded;

        internal IAlarmConfigurationObject4 AlarmConfigurationObjectToRead
        {
            get { return APEnvironment.ObjectMgr.GetObjectToRead(_nProjectHandle, _objectGuid).Object as IAlarmConfigurationObject4; }
        }

        internal IAlarmConfigurationObject4 AlarmConfigurationObjectToModify
        {
            get
            {
                if (_toModify == null)
                    _toModify = APEnvironment.ObjectMgr.GetObjectToModify(_nProjectHandle, _objectGuid);
                return _toModify.Object as IAlarmConfigurationObject4;
            }
        }

        /// <summary>Stores the changed object and tells the view to show the settings again.</summary>
        internal void ReloadObject()
        {
            if (_toModify != null)
            {
                IMetaObject toModify = _toModify;
                _toModify = null;
                APEnvironment.ObjectMgr.SetObject(toModify, true, this);
            }
            Reloaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
