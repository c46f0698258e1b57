/*
 * Picks a gateway and device, binds them to the project's configuration device, and talks to that
 * device over a TCP gateway. GMCommunicationSetting stores the gateway name, device
 * identification, address and online device in static fields. It fills them from a
 * device-selection dialog and can test the link with an echo request. GateWaySetting finds or adds
 * a TCP/IP gateway and keeps it in the static getway field, which the scan and online-device
 * helpers read, so GetGateway has to run before them. It also scans for devices by polling an
 * asynchronous address resolution, restarts the gateway Windows service, and reads, writes or
 * removes device settings strings through tagged settings-service requests.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Net;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Online.GwClient;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.OnlineUI;
using System.ServiceProcess;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Management;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMCommunicationSetting
{
	// 共通クラス
	public class GMCommunicationSetting
	{
		#region - 変数宣言 -
		/// <summary>
		/// Static state shared by every caller in the process: CommunicationSetting fills these
		/// fields through the dialog's out parameters and its gateway lookup, and callers read them
		/// back through the properties.
		/// </summary>
		private static string gatewayName;
		private static IDeviceIdentification deviceID;
		private static IDeviceAddress deviceAddress;
		private static IOnlineDevice3 onlineDevice;
		#endregion

		#region プロパティ定義
		/// <summary>
		/// t[g
		/// </summary>
		public static string GatewayName
		{
			get { return gatewayName; }
			set { gatewayName = value; }
		}

		/// <summary>
		/// foCX
		/// </summary>
		public static IDeviceIdentification DeviceID
		{
			get { return deviceID; }
			set { deviceID = value; }
		}

		/// <summary>
		/// foCXAhX
		/// </summary>
		public static IDeviceAddress DeviceAddress
		{
			get { return deviceAddress; }
			set { deviceAddress = value; }
		}

        /// <summary>
        /// ci{ChXIuWFNg
        /// </summary>
		public static IOnlineDevice3 OnlineDevice
		{
			get { return onlineDevice; }
			set { onlineDevice = value; }
		}
		#endregion

		#region CODESYSXg
		/// <summary>
		/// Returns false, with exception left null, when onldev is null. Any exception from
		/// connecting or from the echo is handed back through exception, and the method also
		/// returns false.
		/// </summary>
		public static bool ExecuteSendEchoService(IOnlineDevice19 onldev, out Exception exception)
		{
			// A fresh object is the token that pairs SharedConnect with SharedDisconnect, so the
			// same instance has to reach both calls.
			object objSharedHandle = new object();
			exception = null;
			if (onldev != null)
			{
				try
				{
					// foCXڑ܂pWpbgMTbgl
					onldev.SharedConnect(objSharedHandle);
					int lResponseTime = 0;
					TimeSpan responseTime = new TimeSpan();
					// The response-time outputs are discarded; only the echo's boolean result is
					// returned.
					return onldev.SendEchoService(false, out responseTime, out lResponseTime);
				}
				catch (Exception e)
				{
					exception = e;
					return false;
				}
				finally
				{
					// foCXڑ܂pKv
					if (onldev.IsConnected)
					{
						// Disconnecting only while connected avoids a disconnect call on a device
						// whose connect failed.
						onldev.SharedDisconnect(objSharedHandle);
					}
				}
			}
			return false;
		}
		#endregion

		#region ڑ菈
		/// <summary>
		/// foCXڑݒ菈
		/// </summary>
		/// <param name="gwToUse">CODESYSGateway</param>
		public static void CommunicationSetting(IGateway gwToUse)
		{
			// The dialog results land directly in the static fields. The configuration device is
			// updated only when the project has one; otherwise a standalone online device is
			// created.
			ITargetDescription2 targetDesc = null;
			IMetaObject metaObj = null;
			IDeviceIdentification devIDToUse = null;
			// With no primary project, metaObj and devIDToUse stay null, so the dialog opens
			// without a preselected device and the no-device branch below is taken.
			IProject currentProject = SystemInstances.Engine.Projects.PrimaryProject;
			if (currentProject != null)
			{
				metaObj = GMObjectsHelper.GetMetaObject(SpecifiedObject.CONFIGURATION);
				// A project without its device takes the no-device path below.
				devIDToUse = (metaObj?.Object as IDeviceObject)?.DeviceIdentification;
			}
			while (true)
			{
				ISelectDeviceService3 selectDeviceSvc = ComponentManager.Singleton.CreateInstance<ISelectDeviceService3>(GMProgrammerGuidDefine.GUIDSELECTDEVICESERVICE);
				// Shows the selection dialog over the main frame, preselecting devIDToUse and
				// gwToUse. The chosen gateway name, target description and device ID come back
				// through out parameters straight into gatewayName, targetDesc and deviceID.
				selectDeviceSvc.InvokeWithFilter(SystemInstances.FrameForm, out gatewayName, out targetDesc, out deviceID, devIDToUse, gwToUse, true, false);
				// If the user cancels or any result is null, the method returns without touching
				// deviceAddress or onlineDevice.
				if ((gatewayName != null) && (targetDesc != null) && (deviceID != null))
				{
					deviceAddress = targetDesc.Address;
					// The selected gateway is matched by name to get its GUID and instance. If no
					// name matches, onlineDevice keeps its previous value.
					foreach (IGateway gateway in SystemInstances.OnlineMgr.GetGateways())
					{
                        if (gateway.Name == GatewayName)
                        {
                            try
                            {
                                if (metaObj != null)
                                {
                                    // The meta object is reopened for modification before its
                                    // settings change; the finally block writes it back with
                                    // SetObject.
                                    metaObj = SystemInstances.ObjectMgr.GetObjectToModify(metaObj);

                                    IDeviceObject confTopNodeDevObj = metaObj.Object as IDeviceObject;

                                    // Stores the gateway GUID and device address in the
                                    // configuration device and clears PromptAtLogin.
                                    if (confTopNodeDevObj.CommunicationSettings != null)
                                    {
                                        confTopNodeDevObj.CommunicationSettings.Gateway = gateway.GatewayGuid;
                                        confTopNodeDevObj.CommunicationSettings.Address = deviceAddress;
                                        confTopNodeDevObj.CommunicationSettings.PromptAtLogin = false;
                                    }
                                    // With a project device, the online device is the one the
                                    // online manager keeps for that device object, not a newly
                                    // created one.
                                    onlineDevice = SystemInstances.OnlineMgr.GetOnlineDevice(confTopNodeDevObj.MetaObject.ObjectGuid)
                                        as IOnlineDevice3;
                                }
                                else
                                {
                                    // Without a project device, a standalone online device is
                                    // built from the gateway name, address and device ID.
                                    onlineDevice = ((IOnlineManager11)SystemInstances.OnlineMgr).
                                        CreateOnlineDevice(gateway.Name, deviceAddress, deviceID, true) as IOnlineDevice3;
                                }
                                // The finally block still runs on this return, so the modified
                                // object is saved before leaving.
                                return;
                            }
                            catch (Exception ex)
                            {
                                // The error is shown to the user, and the foreach goes on to any
                                // further gateway with the same name.
                                SystemInstances.Engine.MessageService.Error(ex.Message);
                            }
                            finally
                            {
                                // IsToModify keeps SetObject from running on an object never
                                // opened for modification, for example when GetObjectToModify
                                // threw.
                                if ((metaObj != null) && (metaObj.IsToModify))
                                {
                                    SystemInstances.ObjectMgr.SetObject(metaObj, true, null);
                                }
                            }
                        }
					}
				}
				return;
			}
		}
		#endregion
	}

	#region GateWay쐬N饌X
	/// <summary>
	/// t[gfoCX
	/// </summary>
	public static partial class GateWaySetting
	{
		#region - ϐ` -
        /// <summary>
        /// TCPGatewaỹ|[g^pQ
        /// </summary>
		internal const UInt16 PORTTCPGATEWAY = 11743; 
		/// <summary>
		/// AddStandardGateway compares each installed gateway driver's GUID with this one.
		/// </summary>
		internal static readonly Guid TCPDriverGUID = new Guid("{1a8061b1-cbef-4374-910e-34758a8b914c}");
        
        /// <summary>
        /// Handle of the running address resolution. GateWayScan sets it, and
        /// ResolveBlkDrvAddrComplete passes it to EndResolveBlockDriverAddress.
        /// </summary>
        private static IAsyncResult asyncResForEnumDevices = null;
        /// <summary>
        /// Getway CJv
        /// </summary>
        private static IGateway getway = null;
        
        /// <summary>
        /// Ti[^̏
        /// </summary>
        internal const Byte TCPADDRESSBITLENGTH = 48;
        /// <summary>
        /// KQ̃Xe[^X
        /// </summary>
		private static bool bScanInProgress = false;
		
		/// <summary>
		/// GV
		/// </summary>
		private static IDeviceAddress address = null;
        /// <summary>
        /// T[rX
        /// </summary>
        private static ServiceController sc = new ServiceController("CODESYS Gateway V3");
		#endregion

		#region - Method -

		/// <summary>
		/// e[oXl[
		/// </summary>
		internal abstract class CommandGroup
		{
			/// <summary>
			/// Requests go out in SETTINGS, and the settings methods accept only replies whose
			/// group is SETTINGSREPLAY.
			/// </summary>
			public const UInt16 SETTINGS = 6;
			public const UInt16 SETTINGSREPLAY = 134;
		}

		/// <summary>
		/// R}hID
		/// </summary>
		internal abstract class SettingsCommand
		{
			/// <summary>
			/// Command IDs within the settings group. Each reply must carry the same command ID as
			/// its request, which the read, write and remove methods check.
			/// </summary>
			public const UInt16 SRVGETINTVALUE = 1;
			public const UInt16 SRVSETINTVALUE = 2;
			public const UInt16 SRVGETSTRINGVALUE = 3;
			public const UInt16 SRVSETSTRINGVALUE = 4;
			public const UInt16 SRVREMOVEKEY = 5;
		}

		/// <summary>
		/// New ComplexTag
		/// </summary>
		internal abstract class ComplexTag
		{
			/// <summary>
			/// Every request wraps its data tags in complex tag 129, and every reply carries its
			/// result code in tag 1. That is why all get, set and remove pairs share these values.
			/// </summary>
			public const UInt16 TAGGETINTVALUE = 129;
			public const UInt16 TAGGETINTRESPONSE = 1;

			public const UInt16 TAGSETINTVALUE = 129;
			public const UInt16 TAGSETINTRESPONSE = 1;

			public const UInt16 TAGGETSTRINGVALUE = 129;
			public const UInt16 TAGGETSTRINGRESPONSE = 1;

			public const UInt16 TAGSETSTRINGVALUE = 129;
			public const UInt16 TAGSETSTRINGRESPONSE = 1;

			public const UInt16 TAGREMOVEKEY = 129;
			public const UInt16 TAGREMOVEKEYRESPONSE = 1;
		}

		/// <summary>
		/// New Data Tag
		/// </summary>
		internal abstract class DataTag
		{
			/// <summary>
			/// Data tags inside the complex tag: component name, key name, and an integer or string
			/// value.
			/// </summary>
			public const UInt16 TAGCOMPONENT = 16;
			public const UInt16 TAGKEY = 17;
			public const UInt16 TAGINTVALUE = 18;
			public const UInt16 TAGSTRINGVALUE = 19;
		}

		/// <summary>
		/// Result codes read from reply tag 1. The settings methods treat only ERROK as success.
		/// </summary>
		internal abstract class ErrorCode
		{
			// All layers
			public const UInt16 ERROK = 0;
			public const UInt16 ERRFAILED = 1;
			public const UInt16 ERRPARAMETER = 2;
			public const UInt16 ERRNOTINITIALIZED = 3;
			public const UInt16 ERRVERSION = 4;
			public const UInt16 ERRTIMEOUT = 5;
			public const UInt16 ERRNOBUFFER = 6;
			public const UInt16 ERRPENDING = 10;
			public const UInt16 ERRNUMPENDING = 11;
			public const UInt16 ERRNOTIMPLEMENTED = 12;
			public const UInt16 ERRINVALIDID = 13;
			public const UInt16 ERROVERFLOW = 14;
			public const UInt16 ERRBUFFERSIZE = 15;
			public const UInt16 ERRNOOBJECT = 16;
			public const UInt16 ERRNOMEMORY = 17;
			public const UInt16 ERRDUPLICATE = 18;
			public const UInt16 ERRMEMORYOVERWRITE = 19;
			public const UInt16 ERRINVALIDHANDLE = 20;
			public const UInt16 ERRENDOFOBJECT = 21;
			public const UInt16 ERRNOCHANGE = 22;

			// Layer 7 specific
			public const UInt16 ERRL7TAGMISSING = 768;
			public const UInt16 ERRL7UNKNOWNCMDGROUP = 769;
			public const UInt16 ERRL7UNKNOWNCMD = 770;

			public const UInt16 ERRGENERIC = 65407;
		
		}

		/// <summary>
		/// Flag byte for BeginResolveBlockDriverAddress; GateWayScan passes
		/// ResolveBlkDrvAddressDirectly.
		/// </summary>
		public enum BlockDriverFlags : byte
		{
			ResolveBlkDrvAddressForPlc = 0,
			ResolveBlkDrvAddressForGateway = 1,
			ResolveBlkDrvAddressDirectly = 2,
		};

		/// <summary>
		/// Create standard TCP gateway. 
		/// XO[hNbĔNꂽC}hnGĂ
		/// </summary>
		internal static IGateway AddStandardGateway()
		{
			// Returns null when no driver matches or when any call throws, because the empty catch
			// swallows the exception.
			IGateway retGateway = null;
			try
			{
			foreach( IGatewayDriver driver in SystemInstances.OnlineMgr.GetGatewayDrivers() )
			{
				//If the driver GUID indicates that its the IP gateway driver, 
				// set that as the driver we are going to use to add the gateway. 
				if( driver.DriverGuid == TCPDriverGUID )
				{
					// The driver's default parameters are used, and the gateway is registered
					// under the name Gateway-1.
					IGatewayParams newGatewayParams = driver.CreateParams();	
					// ڑGateway
					retGateway = SystemInstances.OnlineMgr.AddGateway("Gateway-1",driver.DriverGuid, newGatewayParams);
				}
			}
			}
			catch
			{
			}
			return retGateway;
		}

		/// <summary>
		/// TCP/IPGatewayԂ
		/// </summary>
		/// <returns>Gateway</returns>
        internal static IGateway GetGateway()
		{
			// The last gateway whose driver name is TCP/IP is chosen. A standard gateway is added
			// only when none exists, and that can itself return null.
			IGateway setGateway = null;
			// Getwayς
			IGateway[] gateways = SystemInstances.OnlineMgr.GetGateways();
			foreach (IGateway gateway in gateways)
			{
				if (gateway.DriverName == "TCP/IP")
				{
					setGateway = gateway;
				}
			}
            if (setGateway == null)
            {
                setGateway = AddStandardGateway();
            }
            // foCX
            getway = setGateway;
			// The result is also kept in getway, which GateWayScan and GetOnlineDevice read.
			return setGateway;
		}

		/// <summary>
		/// Gateway-1iISXɓo^Ă鎩jɂԃfBIDTCP/IPAhXrXV
		/// </summary>
		internal static void GateWayScan()
		{
			// Loopback is the default. The gateway's first driver parameter replaces it unless
			// that parameter is the text localhost. A value that is not an IP address makes Parse
			// throw, which is reported below.
			IPAddress ipAddress = IPAddress.Parse("127.0.0.1");
			try
			{
				if( null != getway )
				{
					string localAddress = getway.DriverParameters[0] as string;
					if (localAddress != "localhost")
					{
						ipAddress = IPAddress.Parse(localAddress); ;
					}
					DateTime start = DateTime.Now;
					// The wait is capped at 15 seconds, counted from just before connecting.
					TimeSpan scanTimeOut = new TimeSpan(0,0,0,15);		// TCP/IP񌟏oԂ̍ő 15b

					// The gateway is connected here and disconnected by the completion callback.
					getway.Connect();
					// The flag is set before the request starts, so a completion that fires during
					// the Begin call clears it instead of being overwritten afterwards.
					bScanInProgress = true;

					// Resolves a 48-bit address directly: the six bytes from
					// GetIPAddressAndPortBytes (two port bytes, then four address bytes). Found
					// devices go to DeviceCallback, and ResolveBlkDrvAddrComplete ends the
					// request.
					asyncResForEnumDevices = ((IGateway2)getway).BeginResolveBlockDriverAddress(
                        default(BlockDriverType), (byte)BlockDriverFlags.ResolveBlkDrvAddressDirectly,
                        TCPADDRESSBITLENGTH, GetIPAddressAndPortBytes(ipAddress, PORTTCPGATEWAY),
						new EnumDevicesCallback(DeviceCallback),
						new AsyncCallback(ResolveBlkDrvAddrComplete),
						getway);

					// For an asynchronous request, the UI thread pumps messages with DoEvents
					// until the callback clears bScanInProgress or 15 seconds pass. On timeout it
					// just stops waiting.
					if (asyncResForEnumDevices.CompletedSynchronously == false)
					{
						while (bScanInProgress == true)
						{
							Application.DoEvents();

							if (DateTime.Now - start > scanTimeOut)
							{
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Parse and connect failures land here and are shown as an error message.
				SystemInstances.Engine.MessageService.Error(ex.Message);
			}
		}

		/// <summary>
		/// foCXIuWFNg擾
		/// </summary>
		/// <param name="onldev"> foCXIuWFNg </param>
		/// <returns> true</returns>
        internal static bool GetOnlineDevice(out IOnlineDevice13 onldev)
        {
			// Succeeds only once address is set. The device is created on the gateway in getway,
			// so GetGateway has to run first. Returns false when address is null or creation
			// throws.
			onldev = null;
			try
			{
                if (address != null)
                {
                    onldev = SystemInstances.OnlineMgr.CreateOnlineDevice(getway.Name, address) as IOnlineDevice13;
                    return true;
                }
			}
			catch
			{
				return false;
			}
            return false;
        }

		/// <summary>
		/// OMuT[rXvĂXgbvĕxmFČĊNJnB
		/// </summary>
		internal static void ReBoot()
		{
			// Refresh reloads the service status so the checks below see the current state.
			sc.Refresh();
			// A starting or running service is stopped after an information message, waiting up to
			// 60 seconds. A service that cannot stop stays Running, so the start step below is
			// skipped.
			if (sc.Status == ServiceControllerStatus.StartPending || sc.Status == ServiceControllerStatus.Running || sc.Status == ServiceControllerStatus.ContinuePending)
			{
				if (sc.CanStop)
				{
                    SystemInstances.Engine.MessageService.Information(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.RebootQuestion);
					sc.Stop();
					// TicksPerSecond * 60 gives 60 seconds. WaitForStatus throws
					// System.ServiceProcess.TimeoutException if the state is not reached in that
					// time.
					sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(TimeSpan.TicksPerSecond * 60));
				}
			}
			// Stopped, stopping or paused states lead to a start, then another wait of up to 60
			// seconds for Running.
			sc.Refresh();
			if (sc.Status == ServiceControllerStatus.Stopped || sc.Status == ServiceControllerStatus.StopPending || sc.Status == ServiceControllerStatus.PausePending || sc.Status == ServiceControllerStatus.Paused)
			{
				//T[rXJn
				sc.Start();
				//Ԃ̕ω҂B
				sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(TimeSpan.TicksPerSecond * 60));
			}
		}

		/// <summary>
		/// IPAhXƃ|[gԍbg\bh
		/// </summary>
		/// <param name="ipaddress">IPAhX</param>
		/// <param name="usPort">|[g</param>
		/// <returns>IPAhX̃oCgz</returns>
		internal static byte[] GetIPAddressAndPortBytes(IPAddress ipaddress, UInt16 usPort)
		{
			byte[] bArray = new Byte[6];
			try
			{
				Byte[] ipAddrOctets = ipaddress.GetAddressBytes();
				bArray[0] = (Byte)(usPort >> 8);
				bArray[1] = (Byte)usPort;
				for (int i = 2; i < 6; i++)
				{
					bArray[i] = ipAddrOctets[i - 2];
				}
			}
			catch
			{
			}
			return bArray;
		}

		#region - ݒ菑 -

		#region --Armݒ菑---

		/// <summary>
		/// f[^ZbgZbgT[rXv
		/// </summary>
		/// <param name="onlinedevice">foCXR}h쐬IuWFNg</param>
		/// <param name="stComponent">f[^ZbgOlcAIĂIj</param>
		/// <param name="stItem">f[^ZbglcAIĂIi^j</param>
		/// <param name="stValue">f[^ZbgVL[lcAIĂIi󕶎jno</param>
		/// <returns>R}hs</returns>
		internal static bool WriteConfigString(IOnlineDevice13 onlinedevice
			, string stComponent
			, string stItem
			, string stValue)
		{
			// Builds a set-string request: one complex tag holding component, key and value as
			// ASCII data tags, each padded with zero fill bytes.
			ITaggedServiceWriter service = ((IOnlineDevice)onlinedevice).CreateService((UInt32)CommandGroup.SETTINGS, SettingsCommand.SRVSETSTRINGVALUE);
			IComplexNodeWriter complexTag = service.AddComplexTag(ComplexTag.TAGSETSTRINGVALUE);
			IDataNodeWriter stringtag = complexTag.AddDataTag(DataTag.TAGCOMPONENT, ContentAlignment.Align42);
			stringtag.Write(stComponent, System.Text.Encoding.ASCII);
			stringtag.AlignWithFillByte(0);

			stringtag = complexTag.AddDataTag(DataTag.TAGKEY, ContentAlignment.Align42);
			stringtag.Write(stItem, System.Text.Encoding.ASCII);
			stringtag.AlignWithFillByte(0);

			stringtag = complexTag.AddDataTag(DataTag.TAGSTRINGVALUE, ContentAlignment.Align42);
			stringtag.Write(stValue, System.Text.Encoding.ASCII);
			stringtag.AlignWithFillByte(0);

			// ExecuteService sends the request and returns the reply; exceptions from it reach the
			// caller, since nothing here catches them.
			IServiceReader reader = ((IOnlineDevice)onlinedevice).ExecuteService(service);

			// Success needs the reply group, the same command ID and a response tag whose first
			// unsigned short is ERROK. Any other reply, including one without that tag, gives
			// false.
			if (reader.Header.CommandGroup == CommandGroup.SETTINGSREPLAY)
			{
				if (reader.Header.Command == SettingsCommand.SRVSETSTRINGVALUE)
				{
					foreach (var tag in reader)
					{
						if (tag.TagId == ComplexTag.TAGSETSTRINGRESPONSE)
						{
							UInt16 usResult = tag.ReadUShort();
							if (usResult == ErrorCode.ERROK)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		#endregion

		#region --Am---

		/// <summary>
		/// f[^ZbgZbgT[rXv
		/// </summary>
		/// <param name="onlinedevice">foCXR}h쐬IuWFNg</param>
		/// <param name="stComponent">f[^ZbgOlcAIĂIj</param>
		/// <param name="stItem">f[^ZbglcAIĂIi^j</param>
		/// <returns>f[^ZbgVL[l</returns>
		internal static string ReadConfigString(IOnlineDevice13 onlinedevice
			, string stComponent
			, string stItem)
		{
			/* T[rXopp[^(get) */
			//T[rX`쐬
			ITaggedServiceWriter service = ((IOnlineDevice)onlinedevice).CreateService((UInt32)CommandGroup.SETTINGS, SettingsCommand.SRVGETSTRINGVALUE);
			//TAGGETSTRINGVALUE(129)쐬
			IComplexNodeWriter complexTag = service.AddComplexTag(ComplexTag.TAGGETSTRINGVALUE);
			//TAGCOMPONENT(16)쐬
			IDataNodeWriter stringtag = complexTag.AddDataTag(DataTag.TAGCOMPONENT, ContentAlignment.Align42);
            //TAGCOMPONENT(16)Xgo^
            stringtag.Write(stComponent, System.Text.Encoding.ASCII);
			// Zero fill bytes pad each string to its tag's alignment before the next tag starts.
			stringtag.AlignWithFillByte(0);

			//TAGKEY(17)쐬
			stringtag = complexTag.AddDataTag(DataTag.TAGKEY, ContentAlignment.Align42);
			//TAGKEY(17)Xgo^
			stringtag.Write(stItem, System.Text.Encoding.ASCII);
			stringtag.AlignWithFillByte(0);

			// The request carries only component and key; the value comes back in the response
			// tag.
			IServiceReader reader = ((IOnlineDevice)onlinedevice).ExecuteService(service);

			if (reader.Header.CommandGroup == CommandGroup.SETTINGSREPLAY)
			{
				if (reader.Header.Command == SettingsCommand.SRVGETSTRINGVALUE)
				{
					foreach (var tag in reader)
					{
						if (tag.TagId == ComplexTag.TAGGETSTRINGRESPONSE)
						{
							UInt16 usResult = tag.ReadUShort();
							if (usResult == ErrorCode.ERROK)
							{
								// After the result code, the same tag is read on for the value.
								// Failure and a stored empty value both yield string.Empty, so
								// callers cannot tell them apart.
								return tag.ReadString(System.Text.Encoding.ASCII);
							}
						}
					}
				}
			}
			return string.Empty;
		}
		#endregion

		#region --Armíœ---

		/// <summary>
		/// f[^ZbgZbgT[rXv
		/// </summary>
		/// <param name="onlinedevice">foCXR}h쐬IuWFNg</param>
		/// <param name="stComponent">f[^ZbgOlcAIĂIj</param>
		/// <param name="stItem">f[^ZbglcAIĂIi^j</param>
		/// <returns>R}hs</returns>
		internal static bool RemoveConfigString(IOnlineDevice13 onlinedevice
			, string stComponent
			, string stItem)
		{
			/* T[rXopp[^ */
			//T[rX`쐬
			ITaggedServiceWriter service = ((IOnlineDevice)onlinedevice).CreateService((UInt32)CommandGroup.SETTINGS, SettingsCommand.SRVREMOVEKEY);
			//TAGREMOVEKEY(129)쐬
			IComplexNodeWriter complexTag = service.AddComplexTag(ComplexTag.TAGREMOVEKEY);
			//TAGCOMPONENT(16)쐬
			IDataNodeWriter stringtag = complexTag.AddDataTag(DataTag.TAGCOMPONENT, ContentAlignment.Align42);
            //TAGCOMPONENT(16)Xgo^
            stringtag.Write(stComponent, System.Text.Encoding.ASCII);
			stringtag.AlignWithFillByte(0);

			//TAGKEY(17)쐬
			stringtag = complexTag.AddDataTag(DataTag.TAGKEY, ContentAlignment.Align42);
			//TAGKEY(17)Xgo^
			stringtag.Write(stItem, System.Text.Encoding.ASCII);
			stringtag.AlignWithFillByte(0);

			// Same layout as the read request but with the remove command. Only an ERROK result
			// gives true.
			IServiceReader reader = ((IOnlineDevice)onlinedevice).ExecuteService(service);

			if (reader.Header.CommandGroup == CommandGroup.SETTINGSREPLAY)
			{
				if (reader.Header.Command == SettingsCommand.SRVREMOVEKEY)
				{
					foreach (var tag in reader)
					{
						if (tag.TagId == ComplexTag.TAGREMOVEKEYRESPONSE)
						{
							UInt16 usResult = tag.ReadUShort();
							if (usResult == ErrorCode.ERROK)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		#endregion
		#endregion

		#region Callback
		/// <summary>
		/// Completion callback for GateWayScan's resolution. It ends the request, disconnects the
		/// gateway and always clears bScanInProgress so the polling loop can stop.
		/// </summary>
		private static void ResolveBlkDrvAddrComplete(IAsyncResult asyncRes)
		{
			// Get the service object out of the AsyncResult.
			// This is the service object that BeginResolveBlockDriverAddress was called on.
			IGateway2 gateway = null;
			try
			{
				// AsyncState is the gateway that GateWayScan passed as the last argument to
				// BeginResolveBlockDriverAddress.
				gateway = asyncRes.AsyncState as IGateway2;
				if (gateway == null)
				{
					Debug.Fail("Unexpected call");
					return;
				}

				if (asyncResForEnumDevices != null)
				{
					gateway.EndResolveBlockDriverAddress(asyncResForEnumDevices);
				}

				if (gateway.IsConnected)
				{
					gateway.Disconnect();
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex);

				if (gateway.IsConnected)
				{
					gateway.Disconnect();
				}

				// The exception is rethrown after the disconnect, and the finally block still
				// clears the scan flag.
				throw;
			}
			finally
			{
				bScanInProgress = false;
			}
		}
		#endregion 
		#endregion
	}
	#endregion
}
