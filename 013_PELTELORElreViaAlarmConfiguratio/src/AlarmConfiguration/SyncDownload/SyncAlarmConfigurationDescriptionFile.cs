/*
 * Describes one alarm configuration description file for online file synchronization of a device
 * and an application. Apart from the name, device and application, every value is constant: the
 * device path is "$alarms$", host and runtime file names are empty, and the file is a dynamic
 * stream timed with an application rebuild. Tag returns the wrapped
 * AlarmConfigurationDescriptionFile, which is the tag that GetStream of
 * SyncAlarmConfigurationDescriptionFileProvider expects so it can generate the XML.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.AlarmConfigurationObjects.AlarmConfiguration;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmConfiguration.SyncDownload
{
    internal sealed class SyncAlarmConfigurationDescriptionFile : ISyncOnlineFile   
    {
        private ISyncOnlineFileProvider _provider;

        private AlarmConfigurationDescriptionFile _alarmConfigurationDescriptionFile;

        /// <summary>
        /// The Guid.Empty initializers on these two fields are always overwritten by the
        /// constructor.
        /// </summary>
        private Guid _gdDevice = Guid.Empty;

        private Guid _gdApplication = Guid.Empty;

        internal SyncAlarmConfigurationDescriptionFile(ISyncOnlineFileProvider provider, Guid gdDevice, Guid gdApplication, AlarmConfigurationDescriptionFile alarmConfigurationDescriptionFile)
        {
            _provider = provider;
            _gdDevice = gdDevice;
            // SyncAlarmConfigurationDescriptionFileProvider passes the guid of the alarm
            // configuration's parent object here.
            _gdApplication = gdApplication;
            _alarmConfigurationDescriptionFile = alarmConfigurationDescriptionFile;
        }

        #region ISyncOnlineFile Members

        public ISyncOnlineFileProvider Provider
        {
            get
            {
                return _provider;
            }
        }

        public string Name
        {
            get
            {
                // used for the file name on the device: has to be unique
                return _alarmConfigurationDescriptionFile.FileName;
            }
        }

        public string RtsFileName
        {
            get
            {
                // Empty because the device-side name comes from Name, and the content does not
                // come from a file.
                return string.Empty;
            }
        }

        public string Description
        {
            get
            {
                return Strings.DownloadAlarmConfigurationDescription_SyncFileDescription;
            }
        }

        public string RtsFilePath
        {
            get
            {
                return "$alarms$";
            }
        }

        public string HostFilePath
        {
            get
            {
                // No host file exists; the content is generated as a stream.
                return string.Empty;
            }
        }

        public Guid DeviceObject
        {
            get
            {
                return _gdDevice;
            }
        }

        public Guid Application
        {
            get
            {
                return _gdApplication;
            }
        }

        public bool IsDynamicStream
        {
            get
            {
                // Returning true goes together with the empty host path. The provider builds the
                // content in GetStream and returns no FileStream.
                return true;
            }
        }

        public SyncOnlineFileTiming Timing
        {
            get
            {
                // The file is tied to rebuilding the application rather than being sent on every
                // transfer.
                return SyncOnlineFileTiming.RebuildApplication;
            }
        }

        public object Tag
        {
            get
            {
                return _alarmConfigurationDescriptionFile;
            }
        }

        #endregion
    }
}
