/*
 * Shows an alarm instance's alarm group in the editor as a name, an availability flag and an icon.
 * The group reference can go stale: whenever its MetaObject is null, the adapter asks the alarm
 * instance for its group again, using the project handle and parent object guid, and keeps the old
 * reference if that lookup returns null. Name and Available both refresh this way before reading,
 * so a group that appears later is picked up, while a missing one shows the not-found text.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter
{
    internal sealed class DefaultAlarmGroupAdapter : IAlarmGroupAdapter
    {
        #region fields

        /// <summary>
        /// Not readonly, because ReloadAlarmGroupIfNecessary may swap in a freshly looked-up group.
        /// </summary>
        private IAlarmGroupObject _alarmGroup;
        private readonly IAlarmInstance _aii;
        private readonly int _iProjectHandle;
        private readonly Guid _parentObjectGuid;
        #endregion fields

        #region DefaultAlarmGroupAdapter
        internal DefaultAlarmGroupAdapter(IAlarmGroupObject alarmGroup, IAlarmInstance aii, int projectHandle, Guid parentGuid)
        {
            // Debug.Assert only checks in debug builds; the reload method reads
            // _alarmGroup.MetaObject, so a null group would fail on first use.
            System.Diagnostics.Debug.Assert(alarmGroup != null, "DefaultAlarmGroupAdapter needs a valid IAlarmGroupObject instance");
            _alarmGroup = alarmGroup;
            _aii = aii;
            _iProjectHandle = projectHandle;
            _parentObjectGuid = parentGuid;
        }
        #endregion DefaultAlarmGroupAdapter

        #region private methods

        /// <summary>
        /// Runs only while the MetaObject is missing, so a valid group is never replaced.
        /// </summary>
        private void ReloadAlarmGroupIfNecessary()
        {
            if (_alarmGroup.MetaObject == null)
            {
                // A lookup that finds nothing keeps the stale group, so it still reads as not found.
                _alarmGroup = _aii.GetAlarmGroupInstance(_iProjectHandle, _parentObjectGuid) ?? _alarmGroup;
            }
        }
        #endregion
        #region IAlarmGroupAdapter Members

        public string Name
        {
            get
            {
                ReloadAlarmGroupIfNecessary();

                // Still null after the reload attempt means the group could not be found.
                if (_alarmGroup.MetaObject == null)
                {
                    return Strings.NoFound_Text;
                }
                return _alarmGroup.MetaObject.Name;
            }
        }

        public bool Available
        {
            get
            {
                ReloadAlarmGroupIfNecessary();

                return _alarmGroup.MetaObject != null;
            }
        }

        public System.Drawing.Icon Icon
        {
            get
            {
                // The icon is the same whether or not the group is available.
                return AlarmConfigurationEditors.AlarmManager.Model.InstanceAlarmModel.DetermineIcon();
            }
        }

        #endregion
    }
}
