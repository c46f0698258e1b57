/*
 * Uploads a project archive file from a controller that the user picks, then offers to extract it
 * and open the result. Upload asks for a device through a selection service, passing a TCP/IP
 * gateway from GetGateway, which falls back to AddStandardGateway. It reuses an online device
 * already bound to the chosen address or creates one, and connects only if needed. It chooses the
 * remote file path from the runtime version given by GetRtsVersionOnline and streams the file into
 * the folder from GetCreateDirForTemporaryFiles while driving a progress bar. Afterwards it
 * disconnects only a connection it opened itself and hands the file to the project archive service
 * for selection, extraction and an optional open command.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Utilities;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMObjectManagement.SourceUpload
{
    /// <summary>
    /// Holds no mutable state: rtsVersion3580 and guidFileOpenCommand are read by Upload, and
    /// tcpDriverGuid is read by AddStandardGateway.
    /// </summary>
    internal class SourceUpload : ISourceUpload
    {
        /// <summary>
        /// The minimum version of 3S RTS which supports upload project file.
        /// </summary>
        private readonly Version rtsVersion3580 = new Version("3.5.8.0");
        /// <summary>
        /// 下位機接続に使用するドライバのGUID
        /// </summary>
        private readonly Guid tcpDriverGuid = new Guid("{1a8061b1-cbef-4374-910e-34758a8b914c}");
        /// <summary>
        /// Gets the guid to use the Open command.
        /// </summary>
        private readonly Guid guidFileOpenCommand = new Guid("{9D09E965-6254-46fd-9C21-B27FD2E97B52}");

        /// <summary>
        /// Upload source code with additional parameters
        /// </summary>
        /// <param name="online">online II interface </param>
        /// <param name="stPathForUpload">項目ファイルのアップロード先パス</param>
        public void UploadWithParameters(IOnlineDevice10 online, string stPathForUpload)
        {
        }

        /// <summary>
        /// ソースアップロード
        /// </summary>
        public void Upload()
        {
            ////--------------------------------------------------
            //Set the device from which the project is to upload
            ////--------------------------------------------------
            String DeviceName = null;
            // The device selection dialog fills these three as out arguments, and all three null
            // together is taken as a cancel.
            ITargetDescription2 targetDesc = null;
            IDeviceIdentification DeviceIdentification = null;
            IOnlineDevice3 onlineDevice = null;

            //Get Gateway
            IGateway gateway = this.GetGateway();

            //Get Device Identification associated with the project
            IDeviceIdentification PrjDeviceIdentification = null;
            // The project's device identification is only passed to the selection dialog; with no
            // primary project, null is passed instead.
            IProject proj = SystemInstances.Engine.Projects.PrimaryProject;
            if (proj != null)
            {
                // The meta object found for the device is cast to IDeviceObject so that its
                // identification can be read.
                IMetaObject PLC = Lorvolin.GMProgrammer.GMCommon.GMObjectsHelper.GetMetaObject(SpecifiedObject.Device);
                IDeviceObject devObj = (IDeviceObject)PLC.Object;
                PrjDeviceIdentification = devObj.DeviceIdentification;
            }

            //Select Device
            ISelectDeviceService3 selectDeviceService = ComponentManager.Singleton.CreateInstance<ISelectDeviceService3>(GMProgrammerGuidDefine.GUIDSELECTDEVICESERVICE);
            // Receives the gateway from GetGateway and the project identification, and returns the
            // chosen name, target description and identification.
            selectDeviceService.InvokeWithFilter(SystemInstances.FrameForm, out DeviceName, out targetDesc, out DeviceIdentification, PrjDeviceIdentification, gateway, true, false);

            // Only the all-null result counts as a cancel; a partly filled result goes on to the
            // checks below.
            if (DeviceName == null && targetDesc == null && DeviceIdentification == null)
            {
                // canceled
                return;
            }

            // The address from the target description serves three purposes: the error text,
            // matching an existing online device and creating a new one.
            IDeviceAddress addr = targetDesc.Address;
            if (DeviceIdentification == null)
            {
                // In the error text the address appears in square brackets, or as a single dash
                // when the description has no address.
                string addrTxt = "-";
                if (addr != null)
                {
                    addrTxt = "[" + addr.ToString() + "]";
                }
                SystemInstances.Engine.MessageService.Error(string.Format(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.SpecifiedDeviceNotFound, addrTxt));
                return;
            }

            ////--------------------------------------------------
            //Check whether there is already an online device corresponding to the device address.
            //In this case, reuse it.
            ////--------------------------------------------------
            bool disconnectAfterUpload = false;

            // Scans every object of the primary project and, for each device object, compares the
            // address its online device is using with the selected one, so that an existing
            // session is reused rather than duplicated.
            if (APEnvironment.Engine.Projects.PrimaryProject != null)
            {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                foreach (Guid devId in APEnvironment.ObjectMgr.GetAllObjects(projectHandle))
                {
                    if (typeof(IDeviceObject).IsAssignableFrom(APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, devId).ObjectType))
                    {
                        // An exception while checking one device is swallowed, so the scan moves
                        // on to the next object.
                        try
                        {
                            IOnlineDevice5 devOnline = SystemInstances.OnlineMgr.GetOnlineDevice(devId) as IOnlineDevice5;
                            if (devOnline.GetDeviceAddressInUse().Equals(addr))
                            {
                                onlineDevice = devOnline;
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // Created from the dialog's name, address and identification; the as-cast means a
            // result that is not IOnlineDevice3 becomes null.
            if (onlineDevice == null)
            {
                // creation required
                onlineDevice = ((IOnlineManager11)SystemInstances.OnlineMgr).CreateOnlineDevice(DeviceName, addr, DeviceIdentification, true) as IOnlineDevice3;
            }
            // Without an online device, Upload returns here without any message.
            if (onlineDevice == null)
            {
                return;
            }

            // 接続・切断はここで行う
            if (!onlineDevice.IsConnected)
            {
                // Records that this method opened the connection, so only such a connection is
                // closed after the transfer; a reused device that was already connected stays
                // connected.
                disconnectAfterUpload = true;

                // sets secure communication to encrypted communication
                IOnlineDeviceSecurity IOnlineDevSecure = onlineDevice as IOnlineDeviceSecurity;
                // Encryption is set only when the device exposes the security interface and the
                // address carries a volatile target description; it is then true exactly when that
                // description reports encryption as Supported.
                if (IOnlineDevSecure != null)
                {
                    IDeviceAddress3 secureAddr = addr as IDeviceAddress3;
                    if (secureAddr != null && secureAddr.VolatileInfos.VolatileTargetDescription != null)
                    {
                        IOnlineDevSecure.TryEncryptedCommunication = secureAddr.VolatileInfos.VolatileTargetDescription.Encryption == RuntimeEncryptionSupport.Supported;
                    }
                }

                // Connecting must come before the version query below, because GetRtsVersionOnline
                // reads the version only from a connected device.
                onlineDevice.Connect();
            }

            ////--------------------------------------------------
            // Preparation for upload
            ////--------------------------------------------------
            string remoteProjectFileName = "Archive.prj";
            if (this.GetRtsVersionOnline(onlineDevice) >= this.rtsVersion3580)
            {
                remoteProjectFileName = "$PlcLogic$/" + remoteProjectFileName;
            }

            string dirpath = this.GetCreateDirForTemporaryFiles();
            // The local copy always has the same name, and FileMode.Create below truncates it, so
            // each upload overwrites the previous file.
            string projectArchiveFileDest = Path.Combine(dirpath, "ArchiveUpload.prj");
            AuthFileStream fileStreamProjectArchiveUpload = null;

            // start lengthy operation
            IProgressCallback progressCallback = APEnvironment.Engine.StartLengthyOperation();
            // Abortable lets the user request an abort, which the polling loop checks through
            // Aborting.
            progressCallback.Abortable = true;

            // upload variable
            bool isUploadCanceled = false;

            // ----------------------------------------------
            // ////--------------------------------------------------
            // From here on, this method communicates with the PLC.
            // ////--------------------------------------------------
            try
            {
                fileStreamProjectArchiveUpload = new AuthFileStream(projectArchiveFileDest, FileMode.Create);
                IFileUpload2 IfuProjectArchive = onlineDevice.CreateFileUpload(fileStreamProjectArchiveUpload, remoteProjectFileName) as IFileUpload2;

                // Starts the transfer asynchronously; the returned handle is used for progress
                // queries, cancellation and EndUpload.
                var handle = IfuProjectArchive.BeginUpload(true, null, null);
                long bytesTransferred = 0;
                UploadProgress uploadProgress;
                long progressReceived, progressTotal;
                IfuProjectArchive.GetProgress(handle, out uploadProgress, out progressReceived, out progressTotal);

                // If the total size is not reported yet, wait briefly and query the progress again.
                if (progressTotal == 0)
                {
                    // Only one retry is made, so if the total is still 0 the progress task starts
                    // with a maximum of 0.
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                    IfuProjectArchive.GetProgress(handle, out uploadProgress, out progressReceived, out progressTotal);
                }

                // There is an upper limit because it cannot be handled in int.
                if (progressTotal > int.MaxValue)
                {
                    // The progress API takes int, so a larger total is clamped; for example, a 3
                    // GB archive shows a maximum of 2147483647.
                    progressTotal = (long)int.MaxValue;
                }

                // Upload Progress Monitoring: Transfer start.
                string progressCaption;

                progressCaption = Resources.SourceProgressTransferringArchiveFile;
                progressCallback.NextTask(progressCaption, (int)progressTotal, Resources.SourceProgressBytes);

                // Polls every 10 ms until the upload's wait handle is signalled, refreshing the
                // state each time and pumping window messages so the UI and its abort control keep
                // responding.
                while (!handle.AsyncWaitHandle.WaitOne(10, false))
                {
                    IfuProjectArchive.GetProgress(handle, out uploadProgress, out progressReceived, out progressTotal);
                    switch (uploadProgress)
                    {
                        case UploadProgress.Init:
                            progressCallback.TaskProgress(Resources.SourceProgressInitializing, 0);
                            break;

                        case UploadProgress.Transferring:
                            progressCaption = Resources.SourceProgressUpload;
                            // IProgressCallback2 takes the absolute received count, while the
                            // plain callback takes increments. For example, polls reading 4096 and
                            // then 10240 received bytes give steps of 4096 and 6144.
                            if (progressCallback is IProgressCallback2 progressCallback2)
                            {
                                progressCallback2.TaskProgressAbsolute(progressCaption, (int)progressReceived);
                            }
                            else
                            {
                                progressCallback.TaskProgress(progressCaption, (int)(progressReceived - bytesTransferred));
                            }

                            // Updated in both branches so that the next increment is measured from
                            // this poll.
                            bytesTransferred = progressReceived;
                            break;

                        case UploadProgress.Finalizing:
                            progressCallback.TaskProgress(Resources.SourceProgressFinishing, 0);
                            break;
                    }

                    if (progressCallback.Aborting)
                    {
                        // Cancel is requested on every poll while Aborting is set; the loop still
                        // waits for the handle to be signalled before leaving.
                        IfuProjectArchive.CancelUpload(handle);
                    }

                    Application.DoEvents();
                }

                // Completes the operation. Any exception from here or from earlier steps reaches
                // the catch, which reports a generic no-upload-file error and marks the upload as
                // failed.
                IfuProjectArchive.EndUpload(handle);

                // end of upload//
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                SystemInstances.Engine.MessageService.Error(Resources.SourceUploadPrompt_NoUploadFile);
                isUploadCanceled = true;
            }
            finally
            {
                // progress bar.
                progressCallback?.Finish();
                // The progress bar and the write stream are released whether or not the transfer
                // succeeded, and this happens before the device is disconnected.
                fileStreamProjectArchiveUpload?.Close();
            }

            // Close the connection of the online device.
            if (disconnectAfterUpload)
            {
                // Runs after both success and failure, so a connection opened by this method is
                // never left open.
                onlineDevice.Disconnect();
            }

            if (isUploadCanceled)
            {
                return;
            }

            // ----------------------------------------------
            // ////--------------------------------------------------
            // Deploy the received extracted file.
            // ////--------------------------------------------------
            try
            {
                // The archive is first opened only to read its version, items, additional item
                // names and platform id for the selection dialog.
                fileStreamProjectArchiveUpload = new AuthFileStream(projectArchiveFileDest, FileMode.Open);
                IProjectArchiveService archiveService = APEnvironment.CreateProjectArchiveService();
                archiveService.LoadArchiveFile(fileStreamProjectArchiveUpload, out string version, out IEnumerable<IProjectArchiveItem> items, out IEnumerable<string> cpItems, out string platformId);
                fileStreamProjectArchiveUpload.Close();
                // Set to null after closing so that the finally block does not close the same
                // stream again if the dialog cancels.
                fileStreamProjectArchiveUpload = null;

                // The user chooses the destination folder, the items and a resolve table; any
                // result other than OK ends Upload without extracting.
                if (archiveService.SelectArchiveContentsToExtract(APEnvironment.FrameForm, version, items, cpItems, platformId, out string destinationFolder, out IEnumerable<IProjectArchiveItem> selectedItems, out IDictionary<string, string> resolveTable) != DialogResult.OK)
                {
                    return;
                }

                // Reopened because the first stream was closed after the contents were read.
                fileStreamProjectArchiveUpload = new AuthFileStream(projectArchiveFileDest, FileMode.Open);

                // The open prompt appears only after a successful extraction with a destination
                // folder, and only if the command manager is an ICommandManager2. Answering Yes
                // runs the open command with the folder as its sole argument.
                if (archiveService.ExtractArchiveFile(fileStreamProjectArchiveUpload, destinationFolder, selectedItems, resolveTable, APEnvironment.CreateExtractProjectArchiveNotifyHandler()))
                {
                    if (destinationFolder != null)
                    {
                        if (APEnvironment.Engine.CommandManager is ICommandManager2 commandManager && SystemInstances.Engine.MessageService.Prompt(Resources.PromptOpenExtractedProject, PromptChoice.YesNo, PromptResult.Yes) == PromptResult.Yes)
                        {
                            commandManager.ExecuteCommand(this.guidFileOpenCommand, new string[] { destinationFolder });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure during loading or extraction is shown with the full exception text.
                SystemInstances.Engine.MessageService.Error(e.ToString());
            }
            finally
            {
                fileStreamProjectArchiveUpload?.Close();
            }

            return;
        }

        /// <summary>
        /// ゲートウェイの取得
        /// GetGateway
        /// </summary>
        /// <returns>IGateway</returns>
        internal IGateway GetGateway()
        {
            // Because the loop does not stop at a match, the last gateway whose driver name is
            // exactly "TCP/IP" wins.
            IGateway gateway = null;
            IGateway[] Gateways = SystemInstances.OnlineMgr.GetGateways();

            // Find the TCP/IP Gateway
            foreach (IGateway gw in Gateways)
            {
                if (gw.DriverName == "TCP/IP")
                {
                    gateway = gw;
                }
            }

            // Gateway does not exist, add it
            if (gateway == null)
            {
                // With no TCP/IP gateway registered, a standard one is added; AddStandardGateway
                // can also return null.
                gateway = this.AddStandardGateway();
            }

            return gateway;
        }

        /// <summary>
        /// コード省略後通信設定追加の機能
        /// The function addition after abbreviated communication
        /// </summary>
        /// <returns>IGateway</returns>
        internal IGateway AddStandardGateway()
        {
            IGateway gateway = null;
            try
            {
                // Each driver whose GUID equals tcpDriverGuid gets a gateway named Gateway-1 with
                // that driver's default parameters.
                foreach (IGatewayDriver gDriver in SystemInstances.OnlineMgr.GetGatewayDrivers())
                {
                    if (gDriver.DriverGuid == this.tcpDriverGuid)
                    {
                        //Create default gateway parameters
                        IGatewayParams gParams = gDriver.CreateParams();

                        gateway = SystemInstances.OnlineMgr.AddGateway("Gateway-1", gDriver.DriverGuid, gParams);
                    }
                }
            }
            catch
            {
                // ignore exception, the drivers might not be installed
            }

            // Returns null if no driver matched, and also if an exception was thrown before any
            // gateway was added.
            return gateway;
        }

        /// <summary>
        /// Get RTS version on the connected device
        /// If no TargetIdent information is included in the project, an RTS version of 0.0.0.0 is returned
        /// 接続済み機器上のRTSバージョン取得
        ///接続済み機器上のRTSバージョンを取得する。
        /// プロジェクトにターゲシテ情報が含まれない場合、0.0.0.0というRTSバージョン情報を返す
        /// </summary>
        /// <param name="connectedOnlineDevice">Connected device information. | 接続済み機器情報</param>
        /// <returns>RTS Version</returns>

        internal Version GetRtsVersionOnline(IOnlineDevice connectedOnlineDevice)
        {
            Version rtsVersion = new Version("0.0.0.0");

            if (connectedOnlineDevice is IOnlineDevice18 newConnectedOnlineDevice)
            {
                if (connectedOnlineDevice.IsConnected)
                {
                    try
                    {
                        string strDeviceTypeDescription;
                        string strDeviceTypeId;
                        string strDeviceDescription;
                        Version rtsVersionResult;

                        // Of the four out values, only the runtime version is used.
                        newConnectedOnlineDevice.GetTargetIdent(out strDeviceTypeDescription, out strDeviceTypeId, out strDeviceDescription, out rtsVersionResult);

                        rtsVersion = rtsVersionResult;
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            return rtsVersion;
        }

        /// <summary>
        /// Get the temporary directory.
        /// </summary>
        /// <returns>The path of the temporary directory</returns>
        internal string GetCreateDirForTemporaryFiles()
        {
            // try getting the temporary file path.
            try
            {
                // The folder is the system temp path joined with the product path component, and
                // it is created if missing.
                string tempDir = Path.Combine(Path.GetTempPath(), APEnvironment.Engine.OEMCustomization.ProductPathComponent);

                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }

                return tempDir;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }

            // Reached only when building or creating the folder throws; the message goes to debug
            // output and the application's startup folder is used, so callers always receive a
            // path.
            return Application.StartupPath;
        }
    }
}
