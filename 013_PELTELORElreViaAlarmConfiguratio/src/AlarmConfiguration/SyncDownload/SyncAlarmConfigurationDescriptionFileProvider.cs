/*
 * Plugs alarm configuration description files into online file synchronization for a device.
 * UpdateFileInformation creates one sync file per alarm configuration collected from the primary
 * project, named after the configuration's parent object. The provider never reports itself up to
 * date, so the files are listed on every check. GetStream produces the content from each sync
 * file's tag by encoding the configuration's XML description as UTF-8 in memory. File system
 * access, transfer preparation and cleanup do nothing.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.AlarmConfigurationObjects.AlarmClass;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmConfiguration.SyncDownload
{
    [TypeGuid("{97CD240C-9B31-4EF0-AE43-71714DCD08CB}")]
    internal sealed class SyncAlarmConfigurationDescriptionFileProvider : ISyncOnlineFileProvider2
    {
        #region ISyncOnlineFileProvider Members

        public string Name
        {
            get
            {
                return Strings.AlarmConfigurationDescriptionDownload_SyncProviderName;
            }
        }

        public bool IsUpToDate(Guid guidDeviceObject)
        {
            // always output files 
            return false;
        }

        public IList<ISyncOnlineFile> UpdateFileInformation(Guid guidDeviceObject)
        {
            LList<ISyncOnlineFile> syncedFiles = new LList<ISyncOnlineFile>();

            // An empty device guid, or no primary project, yields an empty list rather than null.
            if (guidDeviceObject != Guid.Empty && APEnvironment.Engine.Projects.PrimaryProject != null)
            {
                IList<IMetaObjectStub> syncObjects = AlarmCommon.CollectPrimProjectAlarmConfigs(guidDeviceObject);
                foreach (IMetaObjectStub mosAlarmConfig in syncObjects)
                {
                    IMetaObjectStub mosDevice = APEnvironment.ObjectMgr.GetMetaObjectStub(mosAlarmConfig.ProjectHandle, mosAlarmConfig.ParentObjectGuid);
                    // The name comes from the parent object, for example a parent named "PLC1"
                    // gives "PLC1.AlarmConfiguration.xml".
                    string stName = string.Format("{0}.AlarmConfiguration.xml", mosDevice.Name);
                    AlarmConfigurationDescriptionFile alarmConfigurationDescriptionFile = new AlarmConfigurationDescriptionFile(mosAlarmConfig.ProjectHandle, mosAlarmConfig.ObjectGuid, stName);
                    // The parent object's guid is passed as the application guid of the sync file.
                    syncedFiles.Add(new SyncAlarmConfigurationDescriptionFile(this, guidDeviceObject, mosDevice.ObjectGuid, alarmConfigurationDescriptionFile));
                }
            }

            return syncedFiles;
        }

        public bool PrepareTransfer(Guid guidDeviceObject, Guid guidApplication, SyncOnlineFileTiming timing)
        {
            // No preparation is needed because content is generated at stream time.
            return true;
        }

        public void CleanUpTransfer(Guid guidDeviceObject, Guid guidApplication)
        {

        }

        public FileStream GetFileStream(Guid guidDeviceObject, Guid guidApplication, string stFileName, object tag)
        {
            // we do not access the file system
            return null;
        }

        public bool IsVisible
        {
            get 
            {
                // the interface is never visible to the user
                return false;
            }
        }

        public Stream GetStream(Guid guidDeviceObject, Guid guidApplication, string stFileName, object tag)
        {
            // The tag must be the AlarmConfigurationDescriptionFile returned by
            // SyncAlarmConfigurationDescriptionFile.Tag.
            AlarmConfigurationDescriptionFile alarmConfigurationDescriptionFile = tag as AlarmConfigurationDescriptionFile;
            Debug.Assert(alarmConfigurationDescriptionFile != null, "alarmConfigurationDescriptionFile != null");
            string stXml = alarmConfigurationDescriptionFile.XmlContent();
            // Encoding.UTF8.GetBytes writes no byte order mark. The whole XML is held in memory,
            // and the stream starts at position 0.
            return new MemoryStream(Encoding.UTF8.GetBytes(stXml));
        }

        #endregion

        #region ISyncOnlineFileProvider2 Members

        public bool PrepareTransfer(Guid guidDeviceObject, Guid guidApplication, SyncOnlineFileTiming timing, bool bIsOnlineChange)
        {
            // bIsOnlineChange is ignored, so the result is always true, as in the three-argument
            // overload.
            return PrepareTransfer(guidDeviceObject, guidApplication, timing);
        }

        #endregion
    }
}
