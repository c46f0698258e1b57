using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.TextList.SyncDownload
{
    /// <summary>
    /// Notwendige Download-Dateien für Textlist Offline bereitstellen
    /// </summary>
    internal class TextListDownloadOffline : TextListDownloadBase.TextListDownloadOfflineBase
    {
        protected readonly IMetaObjectStub _mosApp;

        internal TextListDownloadOffline(IMetaObjectStub mosApp)
            : base(mosApp)
        {
            _mosApp = mosApp;
        }

        /// <summary>
        /// Erstellt die Files für Offline.
        /// </summary>
        /// <param name="stPath">Pfad in den die Datei geschrieben wird.</param>
        /// <param name="bWithSubDirectory">Gibt an ob die Dateien in den Unterordner geschrieben werden sollen.</param>
        /// <param name="bUsePLCLogicFolder">Gibt an ob der PlcLogicOrdner verwendet wird.</param>
        /// <returns><c>true</c> wenn alle Operationen erfolgreich durchgeführt werden konnten, sonst <c>false</c>.</returns>
        internal bool CreateTextListFiles(string stPath, bool bWithSubDirectory, bool bUsePLCLogicFolder)
        {
            if (!stPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                stPath += Path.DirectorySeparatorChar;

            IProgressCallback cb = APEnvironment.Engine.StartLengthyOperation();

            List<MemoryDataFile> memoryDataFiles = new List<MemoryDataFile>();

            try
            {
                cb.Abortable = false;

                // erzeugen und sammeln aller Stream-Dateien aus Projektobjekten
                List<string> files = new List<string>();

                TextListDownloadFilesCollector downloadCollector = new TextListDownloadFilesCollector(_mosApp);
                downloadCollector.CollectTextListDownloadFiles(files, memoryDataFiles);

                Guid gdDevice = DeviceGuid;

                CreateBootAppFiles(stPath, bWithSubDirectory, bUsePLCLogicFolder, memoryDataFiles, files, gdDevice);
            }
            finally
            {
                foreach (MemoryDataFile memoryDataFile in memoryDataFiles)
                {
                    if (memoryDataFile.Stream != null)
                        memoryDataFile.Stream.Dispose();
                }
                cb.Finish();
            }

            return true;
        }

        /// <summary>
        /// Erstellt die Textlist-Files für Offline.
        /// </summary>
        /// <param name="stPath">Pfad.</param>
        /// <param name="bWithSubDirectory">Gibt an ob Dateien in Unterordner geschrieben werden sollen.</param>
        /// <param name="bUsePLCLogicFolder">Gibt an ob der PLCLogic-Order verwendet werden soll.</param>
        /// <param name="memoryDataFiles">Pfade des Speichers.</param>
        /// <param name="files">Dateien.</param>
        /// <param name="guidDevice">GUID des Devices.</param>
        private static void CreateBootAppFiles(string stPath, bool bWithSubDirectory, bool bUsePLCLogicFolder, List<MemoryDataFile>
            memoryDataFiles, List<string> files, Guid guidDevice)
        {
            Debug.Assert(!string.IsNullOrEmpty(stPath), "!string.IsNullOrEmpty(stPath)");
            Debug.Assert(memoryDataFiles != null, "memoryDataFiles != null");
            Debug.Assert(files != null, "files != null");

            if (bWithSubDirectory)
            {
                if (bUsePLCLogicFolder)
                    stPath = Path.Combine(Path.GetDirectoryName(stPath), "PlcLogic", "visu");
                else
                    stPath = Path.Combine(Path.GetDirectoryName(stPath), DownloadTransferHelper.GetDefaultVisuDir(guidDevice));
                stPath += Path.DirectorySeparatorChar;
                Directory.CreateDirectory(stPath);
            }

            foreach (string path in files)
            {
                // The paths are compared without regard to case, so a file whose path already
                // equals the destination is not copied onto itself; the copy is lower-cased.
                string stDestFile = Path.Combine(stPath, Path.GetFileName(path).ToLowerInvariant());
                if (!path.Equals(stDestFile, StringComparison.OrdinalIgnoreCase))
                    AuthFile.Copy(path, stDestFile, true);
            }
            foreach (MemoryDataFile memoryDataFile in memoryDataFiles)
            {
                Stream stream = memoryDataFile.Stream;
                // Only the file name of the text list path is kept, and it is lower-cased, so all
                // text lists land flat in one folder.
                string stPathName = Path.Combine(stPath, Path.GetFileName(memoryDataFile.FileName).ToLowerInvariant());
                // Every entry added by the collector has a stream, so Stream is not null-checked
                // here.
                stream.Position = 0;

                using (AuthFileStream fileStream = new AuthFileStream(stPathName,
                    FileMode.Create, FileAccess.Write))
                {
                    ObjectUtilities.CopyStream(stream, fileStream);
                }
            }
        }

        /// <summary>
        /// Prozedur erzeugt eine OnlinedateiProvider, um die synchrone Downloadmethode nutzen zu können.
        /// </summary>
        /// <param name="cb">ProgressCallback.</param>
        /// <param name="downloadStream">Downloadstream.</param>
        /// <param name="stLocalFileName">Lokaler Dateiname.</param>
        /// <param name="stTargetFileName">Zieldateiname.</param>
        /// <param name="optFileFactory">Kann das Downloadelement mittels eigener Fabrik generieren, wird offline nicht verwendet.</param>
        /// <param name="bAborted">Gibt an ob der Vorgang abgebrochen wurde.</param>
        protected override bool DownloadStream(IProgressCallback cb, Stream downloadStream, string stLocalFileName, string stTargetFileName, ISyncOnlineFileFactory
            optFileFactory, out bool bAborted)
        {
            // The offline variant writes files directly and never goes through the transfer path,
            // so this call is unexpected and reports an abort.
            Debug.Fail("Unexpected call to DownloadStream (" + GetType().Name + ")");
            bAborted = true;
            return false;
        }
    }

    /// <summary>
    /// Für das Ansprechen der Textlistdateien in BootApplication.
    /// </summary>
	[TypeGuid("{46659EE2-5421-4D22-B05F-69A1972B4936}")]
    public class OfflineBootApplicationFilesProvider : IOfflineBootApplicationFilesProvider
    {
        #region IDownloadable-Members

        public void CreateOfflineBootApplicationFiles(int projectHandle, Guid applicationGuid, string path)
        {
            IProject project = APEnvironment.Engine.Projects.GetProjectByHandle(projectHandle);
            if (project != null)
            {
                IMetaObjectStub mosApp = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, applicationGuid);
                // The directory of the given path is used as the base folder, and files always go
                // into the visu subfolder.
                CreateTextListFiles(Path.GetDirectoryName(path), true, mosApp);
            }
        }

        #endregion

        /// <summary>
        /// Konstruktor für den BootApplicationProvider.
        /// </summary>
        public OfflineBootApplicationFilesProvider()
        {
        }

        public bool CreateTextListFiles(string stPath, bool bWithSubDirectory, IMetaObjectStub mosApp)
        {
            using (TextListDownloadOffline textListDownloadOffline = new TextListDownloadOffline(mosApp))
            {
                // Devices that support synchronized transfer get PlcLogic\visu; others get the
                // device's default visu directory.
                bool bUsePLCLogicFolder = DownloadTransferHelper.SupportsSynchronizedFileTransfer(textListDownloadOffline.DeviceGuid);
                return textListDownloadOffline.CreateTextListFiles(stPath, bWithSubDirectory, bUsePLCLogicFolder);
            }
        }
    }
}
