using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.PlcLogicObject;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.TextList.SyncDownload
{
  
    #region class TextListDownloadBase
    /// <summary>
    /// Basisklasse für Textlist-Downloads
    /// </summary>
    internal abstract class TextListDownloadBase : IDisposable
    {
        /// <summary>
        /// Application (or device/PlcLogic) stub from which the device and all text lists are
        /// resolved.
        /// </summary>
        private readonly IMetaObjectStub _mosApp;

        /// <summary>Property-Guid für das Textlistobjekt.</summary>
        public static readonly Guid TextListObjectProperty = new Guid("{9DB18249-9FCF-4264-A9DE-410A659A36B3}");

        public const string LicenseGVLName = "VisualLicenseGVL";
        public const string GlobalClientManagerGVLName = "VisualGlobalClientManagerGVLGenerated";

        /// <summary>
        /// Basisklasse für Projektobjekte zum Download-Verfahren.
        /// </summary>
        /// <param name="mosApp"></param>
        protected TextListDownloadBase(IMetaObjectStub mosApp)
        {
            _mosApp = mosApp;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected virtual bool Abort()
        {
            return false;
        }

        /// <summary>
        /// Methode für generischen Download der internen Dateien.
        /// </summary>
        internal virtual void Download()
        {
            IProgressCallback cb = APEnvironment.Engine.StartLengthyOperation();
            List<MemoryDataFile> memoryDataFiles = new List<MemoryDataFile>();
            try
            {
                // Not abortable while the streams are built; abort is enabled only once the
                // transfer begins in DownloadFiles.
                cb.Abortable = false;

                // erzeugen und sammeln aller Stream-Dateien aus Projektobjekten zum Download
                List<string> files = new List<string>();

                TextListDownloadFilesCollector downloadCollector = new TextListDownloadFilesCollector(_mosApp);
                downloadCollector.CollectTextListDownloadFiles(files, memoryDataFiles);

                DownloadFiles(cb, memoryDataFiles, files);
            }
            finally
            {
                foreach (MemoryDataFile memoryDataFile in memoryDataFiles)
                {
                    // A MemoryDataFile built from a null or empty byte array has no stream, so
                    // null must be skipped here.
                    if (memoryDataFile.Stream != null)
                        memoryDataFile.Stream.Dispose();
                }
                cb.Finish();
            }
        }

        /// <summary>
        /// Methode für den Download der internen Dateien.
        /// </summary>
        /// <param name="cb">ProgressCallback.</param>
        /// <param name="memoryDataFiles">Liste von Projektdaten im Speicher.</param>
        /// <param name="files">Liste von Projektdateien.</param>
        private void DownloadFiles(IProgressCallback cb, List<MemoryDataFile> memoryDataFiles, List<string> files)
        {
            Debug.Assert(cb != null, "cb != null");
            Debug.Assert(memoryDataFiles != null, "memoryDataFiles != null");
            Debug.Assert(files != null, "files != null");

            Guid gdDevice = DeviceGuid;

            string stRuntimePath = DownloadTransferHelper.GetDefaultVisuDir(gdDevice);
            // Decided once per device; it controls whether target names carry the runtime
            // directory.
            bool syncTransferSupported = DownloadTransferHelper.SupportsSynchronizedFileTransfer(gdDevice);
           
            cb.Abortable = true;
            foreach (string stPath in files)
            {
                bool bWasReadOnly = false;
                bool bAborted = false;
                string stLocalFileName, stTargetFileName;
                SplitFilePath(stPath, out stLocalFileName, out stTargetFileName);
                try
                {
                    // The loop stops only if the file existed and was sent and the connection is
                    // gone or the transfer reported an abort. Missing files are skipped without
                    // checking for abort.
                    if (DownloadFile(cb, stLocalFileName, stRuntimePath, stTargetFileName, ref bWasReadOnly, syncTransferSupported, out bAborted) && (Abort() || bAborted))
                        break;
                }
                catch (Exception ex)
                {
                    APEnvironment.MessageService.Error(ex.Message, "VisualObject_DownloadFile_Error");
                }
                finally
                {
                    // The read-only flag cleared for the transfer is restored even if the transfer
                    // throws.
                    if (bWasReadOnly)
                    {
                        FileInfo fileInfo = new FileInfo(stLocalFileName);
                        fileInfo.IsReadOnly = true;
                    }
                }
            }
            // Memory files are still transferred after the local-file loop is left through break;
            // they then check abort again on their own.
            DownloadMemoryDataFile(cb, memoryDataFiles, stRuntimePath, syncTransferSupported);
        }

        /// <summary>
        /// Methode für den Download der im Speicher befindlichen Projektdaten.
        /// </summary>
        /// <param name="cb">ProgressCallback.</param>
        /// <param name="memoryDataFiles">Liste von Projektdaten im Speicher.</param>
        /// <param name="stRuntimePath">Runtime Pfad.</param>
        internal void DownloadMemoryDataFile(IProgressCallback cb, List<MemoryDataFile> memoryDataFiles, string stRuntimePath, bool syncTransferSupported)
        {
            foreach (MemoryDataFile memoryDataFile in memoryDataFiles)
            {
                if (memoryDataFile.Stream != null)
                {
                    Stream stream = memoryDataFile.Stream;

                    bool bAborted = false;
                    string stFile = memoryDataFile.FileName;
                    string stFilename = GetTargetFilename(stRuntimePath, stFile, syncTransferSupported);
                    // Position is reset because the stream was left at its end after the text list
                    // was written into it.
                    stream.Position = 0;
                    DownloadStream(cb, stream, stFile, stFilename, memoryDataFile.ConditionalSyncVisuFileFactory, out bAborted);
                    if (Abort() || bAborted)
                        break;
                }
            }
        }

        /// <summary>
        /// With synchronized transfer only the bare file name is used. Otherwise the name is
        /// prefixed with the runtime directory. Backslashes become '/' and the result is
        /// lower-cased, e.g. "Visu\\TL.txt" -&gt; "visu/tl.txt".
        /// </summary>
        private string GetTargetFilename(string runtimePath, string fileNameOrPath, bool syncTransferSupported)
        {
            string filename;
            if (syncTransferSupported)
            {
                filename = Path.GetFileName(fileNameOrPath);
            }
            else
            {
                filename = Path.Combine(runtimePath, Path.GetFileName(fileNameOrPath));
            }

            return filename.Replace("\\", "/").ToLowerInvariant();
        }

        /// <summary>
        /// Prozedur für den generischen Download der internen Dateien.
        /// </summary>
        /// <param name="cb">ProgressCallback.</param>
        /// <param name="stLocalFileName">Lokaler Dateiname.</param>
        /// <param name="stRuntimePath">Runtime Pfad.</param>
        /// <param name="stFile">Dateiname.</param>
        /// <param name="bWasReadOnly">Gibt an das das downloadte File read-only war.</param>
        /// <param name="bAborted">Gibt an ob der Vorgang abgebrochen wurde.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Reviewed. Suppression is OK here.")]
        private bool DownloadFile(IProgressCallback cb, string stLocalFileName, string stRuntimePath, string stFile, ref bool bWasReadOnly, bool syncTransferSupported, out bool bAborted)
        {
            // Returns true only when the local file exists and was passed on. A read-only file is
            // made writable first and reported through bWasReadOnly so the caller can restore it.
            string stFilename = GetTargetFilename(stRuntimePath, stFile, syncTransferSupported);

            FileInfo fileInfo = new FileInfo(stLocalFileName);
            if (fileInfo.Exists)
            {
                bWasReadOnly = fileInfo.IsReadOnly;
                if (bWasReadOnly)
                    fileInfo.IsReadOnly = false;

                using (Stream stream = new AuthFileStream(stLocalFileName, FileMode.Open))
                {
                    DownloadStream(cb, stream, stLocalFileName, stFilename, null, out bAborted);
                }
                return true;
            }
            bAborted = false;
            return false;
        }

        /// <summary>
        /// Methode um den lokalen Dateinamen und den Zieldateipfad zu generieren.
        /// </summary>
        /// <param name="stPath">Pfad mit Dateinamen.</param>
        /// <param name="stLocalPath">Lokaler Pfad.</param>
        /// <param name="stTargetPath">Zielpfad.</param>
        private static void SplitFilePath(string stPath, out string stLocalPath, out string stTargetPath)
        {
            Debug.Assert(stPath != null, "stPath != null");
            // Entries use "local|target". Only the first two parts are used, and a name without
            // '|' serves as both. For example, "C:\\a.txt|b.txt" gives local "C:\\a.txt" and
            // target "b.txt".
            if (stPath.IndexOf('|') >= 0)
            {
                string[] aSplitPath = stPath.Split('|');
                stLocalPath = aSplitPath[0];
                stTargetPath = aSplitPath[1];
            }
            else
            {
                stLocalPath = stTargetPath = stPath;
            }
        }

		/// <summary>
		/// Prozedur erzeugt eine OnlinedateiProvider, um die synchrone Downloadmethode nutzen zu können.
		/// </summary>
		/// <param name="cb">ProgressCallback.</param>
		/// <param name="downloadStream">Downloadstream.</param>
		/// <param name="stLocalFileName">Lokaler Dateiname.</param>
		/// <param name="stTargetFileName">Zieldateiname.</param>
		/// <param name="optFileFactory">Kann das Downloadelement mittels eigener Fabrik generieren.</param>
		/// <param name="bAborted">Gibt an ob der Vorgang abgebrochen wurd.</param>
		protected abstract bool DownloadStream(IProgressCallback cb, Stream downloadStream, string stLocalFileName, string stTargetFileName, ISyncOnlineFileFactory optFileFactory, out bool bAborted);

        /// <summary>
        /// Prozedur liefert die Guid des zugehörigen Geräts.
        /// </summary>
        internal Guid DeviceGuid
        {
            // Resolved anew on each access from the project handle and the object guid.
            get { return ObjectUtilities.GetDeviceGuid(_mosApp.ProjectHandle, _mosApp.ObjectGuid); }
        }


        #region class TextListDownloadOnlineBase
        /// <summary>
        /// Ableitung von der Textlist-Downloadbasisklasse für die OnlineFunktion.
        /// </summary>
        internal abstract class TextListDownloadOnlineBase : TextListDownloadBase
        {
            /// <summary>
            /// Service group, service number, tags and flag value for the invalidate-clients
            /// request; they are sent unchanged in the request built below.
            /// </summary>
            private const long ServiceGroupLowLevel = 4;
            private const ushort ServiceInvalidateClients = 16;
            private const ushort TagApplicationName = 1;
            private const ushort TagFlags = 2;
            private const uint InvalidateClientsFlags = 3;

            protected readonly IOnlineDevice3 _onlineDevice;
            protected readonly bool _onlineChange;

            /// <summary>
            /// Ableitung von der Basisklasse für Online-Download.
            /// </summary>
            /// <param name="mosApp"></param>
            /// <param name="onlineChange">Gibt an ob die Datei Online Eingespielt werden soll.</param>
            protected TextListDownloadOnlineBase(IMetaObjectStub mosApp, bool onlineChange)
                : base(mosApp)
            {
                _onlineChange = onlineChange;

				// The online device is shared-connected on construction and released in Dispose,
				// so instances must be disposed.
				_onlineDevice = (IOnlineDevice3)APEnvironment.OnlineMgr.GetOnlineDevice(DeviceGuid);
				_onlineDevice.SharedConnect(this);
            }

            /// <summary>
            /// Versendet einen Befehl, um auf der Steuerung neue Client erstellen zu lassen.
            /// </summary>
            /// <param name="onlineDevice"></param>
            /// <param name="stApplicationName">Name der Applikation.</param>
            internal static void SendInvalidateClients(IOnlineDevice3 onlineDevice, string stApplicationName)
            {
                // Request layout: tag 1 holds the application name as ASCII, padded with zero
                // bytes to alignment; tag 2 holds the flags. Both tags use Align40.
                ITaggedServiceWriter writer = onlineDevice.CreateService(ServiceGroupLowLevel, ServiceInvalidateClients);

                IDataNodeWriter applicationNameWriter = writer.AddDataTag(TagApplicationName, ContentAlignment.Align40);
                applicationNameWriter.Write(stApplicationName, Encoding.ASCII);
                applicationNameWriter.AlignWithFillByte(0);

                IDataNodeWriter flagsWriter = writer.AddDataTag(TagFlags, ContentAlignment.Align40);
                flagsWriter.Write(InvalidateClientsFlags);

                onlineDevice.ExecuteService(writer);
            }

            protected override bool Abort()
            {
                // A lost connection counts as an abort request between files.
                return !_onlineDevice.IsConnected;
            }

            protected override void Dispose(bool disposing)
            {
                // Disconnects only while still connected; a connection already gone is not
                // released again.
                if (_onlineDevice.IsConnected)
                    _onlineDevice.SharedDisconnect(this);
                base.Dispose(disposing);
            }

        }
        #endregion

        #region class TextListDownloadOfflineBase
        /// <summary>
        /// Ableitung von der Textlist-Downloadbasisklasse für die PlcLogic-Erstellung.
        /// </summary>
        internal abstract class TextListDownloadOfflineBase : TextListDownloadBase
        {
            protected TextListDownloadOfflineBase(IMetaObjectStub mosApp)
                : base(mosApp)
            {
            }
        }
        #endregion

        #region class TextListDownloadSyncOnline
        /// <summary>
        /// Ableitung von der Textlist-Online-Downloadbasisklasse für synchrone Downloadmethoden.
        /// </summary>
        internal class TextListDownloadSyncOnline : TextListDownloadOnlineBase
        {
            #region (privates)

            private readonly ITextListDownloadProcessor _textListDownloadProcessor;

            #endregion

            internal TextListDownloadSyncOnline(IMetaObjectStub mosApp, ITextListDownloadProcessor downloadProcessor)
                : base(mosApp, false)
            {
                Debug.Assert(downloadProcessor != null, "downloadProcessor != null");
                _textListDownloadProcessor = downloadProcessor;
            }

			protected override bool DownloadStream(IProgressCallback cb, Stream downloadStream, string stLocalFileName, string stTargetFileName, ISyncOnlineFileFactory optFileFactory, out bool bAborted)
            {
                return _textListDownloadProcessor.ProcessStream(cb, downloadStream, stLocalFileName, stTargetFileName, optFileFactory, out bAborted);
            }
        }
        #endregion


        #region class TextListDownloadSyncOffline
        /// <summary>
        /// Ableitung von der Textlist-Offline-Downloadbasisklasse für synchrone Downloadmethoden.
        /// </summary>
        internal class TextListDownloadSyncOffline : TextListDownloadOfflineBase
        {
            #region (privates)

            private readonly ITextListDownloadProcessor _textListDownloadProcessor;

            #endregion

            internal TextListDownloadSyncOffline(IMetaObjectStub mosApp, ITextListDownloadProcessor downloadProcessor)
                : base(mosApp)
            {
                Debug.Assert(downloadProcessor != null, "downloadProcessor != null");
                _textListDownloadProcessor = downloadProcessor;
            }

			protected override bool DownloadStream(IProgressCallback cb, Stream downloadStream, string stLocalFileName, string stTargetFileName, ISyncOnlineFileFactory optFileFactory, out bool bAborted)
            {
                return _textListDownloadProcessor.ProcessStream(cb, downloadStream, stLocalFileName, stTargetFileName, optFileFactory, out bAborted);
            }

        }
        #endregion

        /// <summary>
        /// Enthält Downloadinformationen einer Datei aus dem Projekt.
        /// </summary>
        internal class MemoryDataFile
        {
            /// <summary>
            /// The stream, when present, is owned by whoever disposes the list entries; this class
            /// never disposes it.
            /// </summary>
            private readonly string _stFileName;
            private readonly Stream _stream;
            private ISyncOnlineFileFactory _optSpecializedSyncFileFactory;

            /// <summary>
            /// Konstruktor für MemoryDataFile.
            /// </summary>
            /// <param name="stFileName">Name der Downloaddatei.</param>
            /// <param name="data">Download-Bytes.</param>
            public MemoryDataFile(string stFileName, byte[] data)
            {
                _stFileName = stFileName;

                // Null or empty data leaves Stream null, and callers skip such entries.
                if (data != null && data.Length > 0)
                    _stream = new ChunkedMemoryStream(data);
            }

			/// <summary>
			/// Konstruktor für MemoryDataFile.
			/// </summary>
			/// <param name="stFileName">Name der Downloaddatei.</param>
			/// <param name="stream">Download-Stream.</param>
			public MemoryDataFile(string stFileName, Stream stream)
			{
				Debug.Assert(stFileName != null, "stFileName != null");
				Debug.Assert(stream != null, "stream != null");
				_stFileName = stFileName;
				_stream = stream;
			}

            /// <summary>
            /// Einmaliger Dateiname.
            /// </summary>
            public string FileName
            {
                get
                {
                    return _stFileName;
                }
            }

			/// <summary>
			/// Liefert den Stream zum Lesen oder <c>null</c>.
			/// </summary>
			/// <remarks>
			/// Der Stream muss vom Aufrufer disposed werden.
			/// </remarks>
			public Stream Stream
			{
				get
				{
					return _stream;
				}
			}

            /// <summary>
            /// Optional factory handed to DownloadStream for memory files; it stays null unless a
            /// caller sets it.
            /// </summary>
            public ISyncOnlineFileFactory ConditionalSyncVisuFileFactory
            {
                get { return _optSpecializedSyncFileFactory; }
                set { _optSpecializedSyncFileFactory = value; }
            }
        }
    }
    #endregion
}
