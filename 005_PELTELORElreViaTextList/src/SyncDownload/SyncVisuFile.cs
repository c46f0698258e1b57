/*
 * Describes one text list file for synchronized online file transfer. It reports the target name,
 * device, application, the fixed runtime path "$visu$", a dynamic stream and offline timing, and
 * keeps the local file name in Tag. The legacy host path depends on how the runtime version
 * compares with RTS_VERSION_3580, and AlreadyUpToDate is the only state that changes after
 * construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.TextList.Properties;

namespace _3S.ElreVia.TextList.SyncDownload
{
    internal class SyncVisuFile : ISyncOnlineFile2
    {
        private readonly ISyncOnlineFileProvider _provider;
        private Guid _gdDevice = Guid.Empty;
        private Guid _gdApplication = Guid.Empty;
        private readonly Version _version;
        private readonly string _stTargetFilename;
        private readonly string _stLocalFilename;
        /// <summary>
        /// Set by the transfer side through AlreadyUpToDate; it starts false.
        /// </summary>
        private bool _bAlreadyUpToDate; 

        internal SyncVisuFile(ISyncOnlineFileProvider provider, Guid gdDevice, Guid gdApplication, Version version, string stTargetFilename, string stLocalFilename)
        {
            _provider = provider;
            _gdDevice = gdDevice;
            _gdApplication = gdApplication;
            _version = version;
            _stTargetFilename = stTargetFilename;
            _stLocalFilename = stLocalFilename;
        }

        public ISyncOnlineFileProvider Provider
        {
            get { return _provider; }
        }

        public string Name
        {
            get { return _stTargetFilename; }
        }

        public string RtsFileName
        {
            get { return string.Empty; }
        }

        public string Description
        {
            get { return Strings.DownloadTextListFiles_SyncFileDescription; }
        }

        public string RtsFilePath
        {
            get { return "$visu$"; } 
        }

        public string HostFilePath
        {
            get { return string.Empty; }
        }

        public Guid DeviceObject
        {
            get { return _gdDevice; }
        }

        public Guid Application
        {
            get { return _gdApplication; }
        }

        public bool IsDynamicStream
        {
            get { return true; }
        }

        public SyncOnlineFileTiming Timing
        {
            get { return SyncOnlineFileTiming.StateOffline; }
        }

        /// <summary>
        /// Tag returns the local file name, so whoever handles the file can find its source through
        /// it.
        /// </summary>
        public object Tag
        {
            get { return _stLocalFilename; }
        }

        /// <summary>
        /// The two legacy properties agree: below RTS_VERSION_3580 this is true and LegacyHostPath
        /// is "visu"; at or above it, this is false and LegacyHostPath is empty.
        /// </summary>
        public bool UseLegacyHostPath
        {
            get { return _version < DownloadTransferHelper.RTS_VERSION_3580; }
        }

        public string LegacyHostPath
        {
            get { return _version >= DownloadTransferHelper.RTS_VERSION_3580 ? String.Empty : "visu"; }
        }

        public bool AlreadyUpToDate
        {
            get { return _bAlreadyUpToDate; }
            set { _bAlreadyUpToDate = value; }
        }
    }
}
