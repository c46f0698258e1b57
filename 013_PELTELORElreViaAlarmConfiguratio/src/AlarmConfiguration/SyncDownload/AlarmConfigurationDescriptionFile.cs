/*
 * Identifies one alarm configuration by project handle and object guid, together with the file
 * name it is downloaded under. Its XML description is produced on demand by reading the object at
 * call time, so each call reflects the configuration's current state.
 */
using System;
using System.Diagnostics;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmConfiguration.SyncDownload
{
    internal sealed class AlarmConfigurationDescriptionFile
    {
        private readonly int _projectHandleAlarmConfig;

        private readonly Guid _guidAlarmConfig;

        private readonly string _stFileName;

        internal AlarmConfigurationDescriptionFile(int projectHandleAlarmConfig, Guid guidAlarmConfig, string stFilename)
        {
            _projectHandleAlarmConfig = projectHandleAlarmConfig;
            _guidAlarmConfig = guidAlarmConfig;
            _stFileName = stFilename;
        }

        internal string XmlContent()
        {
            // This existence check runs only in debug builds.
            Debug.Assert(APEnvironment.ObjectMgr.ExistsObject(_projectHandleAlarmConfig, _guidAlarmConfig), "APEnvironment.ObjectMgr.ExistsObject(_projectHandleAlarmConfig, _guidAlarmConfig)");
            IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandleAlarmConfig, _guidAlarmConfig);
            // The cast to the concrete class requires the stored object to be an
            // AlarmConfigurationObject. Any other type throws InvalidCastException.
            AlarmConfigurationObject aco = (AlarmConfigurationObject)mo.Object;
            return aco.GetAlarmConfigurationDescription();
        }

        internal string FileName
        {
            get
            {
                return _stFileName;
            }
        }
    }
}
