using System;
using System.IO;
using System.Windows.Forms;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMFTP.SSLTLS
{
	/// <summary>
	///	 Simplifies the communications with the device.
	/// </summary>
	public static class OnlineCommunications
	{
		#region Fields
		private static IOnlineDevice3 onlineDevice;

		/// <summary>
		/// The current online device.
		/// </summary>
		public static IOnlineDevice3 OnlineDevice
		{
			get { return onlineDevice; }

			set { onlineDevice = value; }
		}

		//Assorted object just to use as the connect object for the SharedConnect/Disconnect calls
		private static object connectObject = new object();
		#endregion

		#region Methods
		/// <summary>
		/// tell if we can connect to the device or not
		/// </summary>
		/// <returns></returns>
		internal static bool CanConnectDevice()
		{
			int projectHandle = _3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject.Handle;
			Guid activeAppGuid = _3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication;
			if(_3S.ElreVia.Core.SystemInstances.ObjectMgr.ExistsObject(projectHandle, activeAppGuid))
			{
				IMetaObjectStub deviceStub = _3S.ElreVia.Core.SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, activeAppGuid);

				// Walk up the parent chain from the active application to its root object, which
				// is taken to be the device.
				while(deviceStub.ParentObjectGuid != Guid.Empty)
				{
					deviceStub = _3S.ElreVia.Core.SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, deviceStub.ParentObjectGuid);
				}

				IMetaObject deviceMeta = _3S.ElreVia.Core.SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, deviceStub.ObjectGuid);

				if (deviceMeta is null)
				{
					return false;
				}

				// Anything that is not a device object, or a device in simulation mode, cannot be
				// reached, so false is returned without connecting.
				if (deviceMeta.Object is _3S.ElreVia.DeviceObject.IDeviceObject4 deviceObject)
				{
					//Don't attempt to connect to a simulation device
					if (deviceObject.SimulationMode)
					{
						return false;
					}

				}
				else
				{
					return false;
				}

				// Stored in the shared field so TriggerFileDownload and EndAsync later act on this
				// same device.
				onlineDevice = _3S.ElreVia.Core.SystemInstances.OnlineMgr.GetOnlineDevice(deviceStub.ObjectGuid) as IOnlineDevice3;

				if (onlineDevice is null)
				{
					return false;
				}

				try
				{
					if (!onlineDevice.IsConnected)
					{
						// Connects with the class-level connectObject; EndAsync and the error path
						// below disconnect with that same object.
						onlineDevice.SharedConnect(connectObject);
					}

				}
				catch(Exception ex)
				{
					_3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(ex.Message);

					// A connect that failed part way may still leave the device connected, so
					// release it before reporting false.
					if (onlineDevice.IsConnected)
					{
						onlineDevice.SharedDisconnect(connectObject);
					}
					
					return false;
				}

				return true;
			}
			else return false;
		}

		/// <summary>
		/// Download files to the device using the device's IOnlineDevice.FileDownloadService
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		internal static bool TriggerFileDownload(FileStream file, string filePath)
		{
			bool isSuccess = false;

			// Nothing is attempted, and false is returned, unless a file is given and
			// CanConnectDevice has set onlineDevice.
			if (file != null && onlineDevice != null &&
				onlineDevice != null)
			{
				object connectObject = new object();
				IFileDownload2 fileDownload = null;
				IMetaObject deviceMeta = GMObjectsHelper.GetMetaObject(_3S.ElreVia.Core.SystemInstances.Engine.Projects.PrimaryProject.Handle, SpecifiedObject.Device);
				// The upload goes to the project's Device object, looked up again here, which can
				// differ from the device that CanConnectDevice stored.
				IOnlineDevice3 device = _3S.ElreVia.Core.SystemInstances.OnlineMgr.GetOnlineDevice(deviceMeta.ObjectGuid) as IOnlineDevice3;
				IAsyncResult asyncResult = null;

				try
				{
					device.SharedConnect(connectObject);

					device.CreateDirFunctionService();
					// The target path keeps only the file name of the local stream, appended to
					// filePath.
					fileDownload = device.CreateFileDownload(file, Path.Combine(filePath, Path.GetFileName(file.Name))) as IFileDownload2;
					asyncResult = fileDownload.BeginDownload(true, null, null);

					// For each loop of the following while statement the status of the transmission may be requested and shown.
					long sizeOfDataDownloaded = 0;
					long totalSize = -1;
					long prevDownloadedSize = 0;
					// Polls every 10 ms rather than blocking, so the UI keeps running through
					// DoEvents while the upload is in progress.
					while (!asyncResult.AsyncWaitHandle.WaitOne(10, false))
					{
						DownloadProgress downloadProgress;
						fileDownload.GetProgress(asyncResult, out downloadProgress, out sizeOfDataDownloaded, out totalSize);

						switch (downloadProgress)
						{
							// Transmission status unknown
							case DownloadProgress.Unknown:
								break;

							// Transmission in progress
							case DownloadProgress.InProgress:
								prevDownloadedSize = sizeOfDataDownloaded;
								break;

							// Transmission completed
							case DownloadProgress.Completed:
								isSuccess = true;
								break;
						}

						// Allow Windows to process events
						Application.DoEvents();
					}
					fileDownload.GetProgress(asyncResult, out DownloadProgress finalProgress, out sizeOfDataDownloaded, out totalSize);
					isSuccess |= finalProgress == DownloadProgress.Completed;
				}
				catch(Exception ex)
				{
					_3S.ElreVia.Core.SystemInstances.Engine.MessageService.Error(Resources.VersionUp_DownloadFailed + ex.Message);
				}
				finally
				{
					// Runs on success and on failure: disconnects the device connected above,
					// closes the caller's stream, then ends the asynchronous download.
					if (device != null && device.IsConnected)
					{
						device.SharedDisconnect(connectObject);
					}

					if(file != null)
					{
						file.Close();
					}

					if(fileDownload != null && asyncResult != null)
					{
						fileDownload.EndDownload(asyncResult);
					}
				}
			}

			return isSuccess;
		}

		/// <summary>
		/// User has cancel the Download/Upload progress
		/// close file and stop the process.
		/// </summary>
		internal static void EndAsync()
		{
			// Called when the user cancels; it only drops the shared connection made by
			// CanConnectDevice.
			if (onlineDevice != null && onlineDevice.IsConnected)
			{
				onlineDevice.SharedDisconnect(connectObject);
			}
		}
		#endregion
	}
}
