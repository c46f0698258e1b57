/*
 * Shows an alarm instance's alarm group template in the editor as a qualified name, an
 * availability flag, an icon and the template itself. The template is looked up again through the
 * alarm instance whenever it is null, has no MetaObject, or the object manager says its object no
 * longer exists, and the qualified name is recomputed at that moment. Otherwise the name is
 * computed lazily and cached in _name. Icon reads only the cached name and does no reload, so its
 * result depends on Name or a reload having run first.
 */
using System;
using System.Diagnostics;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter
{
    internal sealed class DefaultAlarmGroupTemplateAdapter : IAlarmGroupTemplateAdapter
    {
        #region fields

        /// <summary>
        /// Not readonly; the reload may replace it, possibly with null.
        /// </summary>
        private IAlarmGroupTemplateObject _alarmGroupTemplate;
        private readonly IAlarmInstance _aii;
        private readonly int _iProjectHandle;
        private readonly Guid _alarmConfigObjectGuid;
        private readonly Guid _appObjectGuid;
        /// <summary>
        /// Cached qualified name: null until the first reload or the first Name read.
        /// </summary>
        private string _name;

        #endregion fields

        #region DefaultAlarmGroupTemplateAdapter

        internal DefaultAlarmGroupTemplateAdapter(IAlarmGroupTemplateObject alarmGroupTemplate, IAlarmInstance aii, int projectHandle, Guid alarmConfigGuid, Guid appObjectGuid)
        {
            // A null template passes in release builds, and the reload below handles a null
            // template.
            System.Diagnostics.Debug.Assert(alarmGroupTemplate != null, "DefaultAlarmGroupAdapter needs a valid IAlarmGroupTemplateObject instance");
            _alarmGroupTemplate = alarmGroupTemplate;
            _aii = aii;
            _iProjectHandle = projectHandle;
            _alarmConfigObjectGuid = alarmConfigGuid;
            _appObjectGuid = appObjectGuid;
        }
        #endregion DefaultAlarmGroupTemplateAdapter

        #region private methods
        private void ReloadAlarmGroupTemplateIfNecessary()
        {
            // Order matters: short-circuiting reads MetaObject only for a non-null template, and
            // ExistsObject only for a non-null MetaObject.
            if ((_alarmGroupTemplate == null)
            || (_alarmGroupTemplate.MetaObject == null)
            || (!APEnvironment.ObjectMgr.ExistsObject(_alarmGroupTemplate.MetaObject.ProjectHandle, _alarmGroupTemplate.MetaObject.ObjectGuid)))
            {
                _alarmGroupTemplate = _aii.GetAlarmGroupTemplate(_iProjectHandle, _alarmConfigObjectGuid);
                // Recomputed at once so the cached name matches the template just looked up.
                _name = AlarmInstanceUtilities.GetAlarmGroupTemplateQualifiedName(_alarmGroupTemplate, _aii, _iProjectHandle, _appObjectGuid);
            }
        }
        #endregion

        #region IAlarmGroupTemplateAdapter Members

        public string Name
        {
            get
            {
                ReloadAlarmGroupTemplateIfNecessary();
                // Covers the case with no reload, such as a valid template on the first read, when
                // the cache is still empty.
                if (String.IsNullOrEmpty(_name))
                {
                    _name = AlarmInstanceUtilities.GetAlarmGroupTemplateQualifiedName(_alarmGroupTemplate, _aii, _iProjectHandle, _appObjectGuid);
                }

                return _name;
            }
        }

        public bool Available
        {
            get
            {
                ReloadAlarmGroupTemplateIfNecessary();

                // A null template returned by the reload is reported as unavailable.
                return _alarmGroupTemplate != null && _alarmGroupTemplate.MetaObject != null;
            }
        }

        public System.Drawing.Icon Icon
        {
            get
            {
                // No reload here; before Name has been read _name is null and no icon is returned.
                if (string.IsNullOrEmpty(_name)
                || (_name.Contains(Strings.NotExisting)))
                {
                    return null;
                }

                return AlarmConfigurationEditors.AlarmManager.Model.InstanceAlarmModel.DetermineAGTIcon();
            }
        }

        public IAlarmGroupTemplateObject AlarmGroupTemplateObject
        {
            get
            {
                // Returned without a reload, so it may be stale or null until Name or Available
                // has been read.
                return _alarmGroupTemplate;
            }
        }
        #endregion
    }
}
