/*
 * Adds a menu and batch command that lets the user pick a gateway and device, binds them to the
 * project, and tests the link. Each run clears the stored results and can look up serial ports
 * first. It then shows the settings dialog and, on OK, passes the chosen gateway to
 * GMCommunicationSetting.CommunicationSetting and copies that class's static results into this
 * instance. An echo to the device decides between a success message followed by the
 * set-active-path command, and an error message chosen by the dialog mode. Enabled depends on the
 * active application, its login state and whether the configuration's device is connected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.OnlineUI;

using Lorvolin.GMProgrammer.GMCommonComponent;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMCommunicationSetting
{
	// R}h
	[TypeGuid("{6192803E-7D90-49C9-8EF2-B8246BE9EC94}")]
    public class GMCommunicationSettingCommand : ICommandIF
	{
		#region - ϐ` -
		
			/// <summary>
			/// V^Un
			/// </summary>
			private bool flag = false;

			/// <summary>
			/// ^TCAEgl
			/// </summary>
			private Int32 timeoutValue;

			/// <summary>
			/// t[gl[
			/// </summary>
			private string gatewayName;
		
			/// <summary>
			/// foCXAhXI
			/// </summary>
			private IDeviceAddress deviceAddress;

			/// <summary>
			/// foCXID
			/// </summary>
			private IDeviceIdentification deviceID;

            // USBポートを追加するか？
            private bool addUSBFlag = true;

            /// <summary>
            /// Copied from GMCommunicationSetting after the dialog and reset to null at the start
            /// of every run.
            /// </summary>
            private IOnlineDevice3 onlineDevice = null;

			/// <summary>
			/// Decides whether the dialog shows the timeout input; TimeOutValue is updated only
			/// when it does.
			/// </summary>
			public bool Flag
			{
				get { return flag; }
				set { flag = value; }
			}

            /// <summary>
            /// True by default. When set, the dialog shows the USB port view, and a false result
            /// from GetSerialPort ends the command before the dialog appears.
            /// </summary>
            public bool AddUSBFlag
            {
                get { return addUSBFlag; }
                set { addUSBFlag = value; }
            }

			/// <summary>
			/// Keeps its previous value when the timeout input was not shown or the dialog was
			/// cancelled.
			/// </summary>
			public int TimeOutValue
			{
				get { return timeoutValue; }
				set { timeoutValue = value; }
			}
			public IOnlineDevice3 OnlineDevice
			{
                get { return onlineDevice; }
                set { onlineDevice = value; }
			}

		#endregion

		#region - v[eBKp -
			/// <summary>
			/// R}hݒ^JeSĉ
			/// </summary>
			public Guid Category
			{
				get{ return GMProgrammerGuidDefine.GUIDONLINECOMMANDCATEGORY; }
			}

			/// <summary>
			/// foCXID
			/// </summary>
			public IDeviceIdentification DeviceID
			{
				get { return deviceID; }
			}
			#endregion

		#region - fBfBeB݌^Hؘ_ -
			public string Name
			{

			get{ return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.CmdName; }
			}

			public string Description
			{
                get { return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.CmdDescription; }
			}

			public string ToolTipText
			{
                get { return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.CmdTipText; }
			}

			public bool Enabled
			{
				get
				{
					// The command is disabled without a project, without an active application,
					// while that application is logged in, or while the configuration's online
					// device is connected.
					IProject currentProject = SystemInstances.Engine.Projects.PrimaryProject;
					if (currentProject != null)
					{
						Guid activeAppGuid = currentProject.ActiveApplication;
						if (currentProject.ActiveApplication == Guid.Empty)
						{
							return false;
						}
						//OCX
						else if (IsAppLoggedIn(currentProject.ActiveApplication))
						{
							return false;
						}
						//foCXؑ։
						else if (IsOnlineDevice())
						{
							return false;
						}
						else
						{
							return true;
						}
					}
					return false;
				}
			}

			public string[] BatchCommand
			{
				get
				{
					// Path under which this command is addressed in batch mode.
					return new string[] { "GM Programmer", "GM Communication Setting Command" };
				}
			}

			/// <summary>
			/// t[gݒl
			/// </summary>
			public string GatewayName
			{
				get { return gatewayName; }
				set { gatewayName = value; }
			}

			public Icon SmallIcon
			{
                get { return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.COM_SET_KICK; }
			}

			public Icon LargeIcon
			{
				get { return SmallIcon; }
			}
		#endregion

		#region - IuWFNgԌCX^XX~̕yޏf[^txYpuQ -

		public void AddedToUI()
		{
		}

		public string[] CreateBatchArguments()
		{
			return new string[0];
		}

		/// <summary>
		/// ʐMݒR}hs
		/// </summary>
		/// <param name="arguments">[Fbg</param>
		public void ExecuteBatch(string[] arguments)
		{
			// The command takes no arguments: null throws ArgumentNullException, and any non-empty
			// array throws BatchTooManyArgumentsException.
			if (arguments == null)
			{
				throw new ArgumentNullException("arguments");
			}
			if (arguments.Length < 0)
			{
				throw new BatchTooFewArgumentsException(BatchCommand, arguments.Length, 0);
			}
			if (arguments.Length != 0)
			{
				throw new BatchTooManyArgumentsException(BatchCommand, arguments.Length, 0);
			}
			
            // G[h
			gatewayName = null;
			// Clearing the results first means a cancelled or skipped selection leaves all of them
			// null.
			deviceAddress = null;
			deviceID = null;
            onlineDevice = null;
            
			IGateway gway = null;
            Exception execExcep = null;
            
			GMCommunicationSetView commsetview = new GMCommunicationSetView();
			commsetview.ShowTimeOut = flag;
            commsetview.ShowUSBPortView = addUSBFlag;

            // USB仮想COMのポートを探し登録する
            if (addUSBFlag)
            {
                if (!commsetview.GetSerialPort())
                {
                    return;
                }
            }

			DialogResult backmessage = commsetview.ShowDialog();
			if (backmessage == DialogResult.OK)
			{
                // When GetwayCFG returns false, the selection is skipped, the results stay null,
                // and only the timeout value can still change.
                if (commsetview.GetwayCFG())
                {
                    gway = commsetview.Getway;
                    // foCX̃NVƂ`
                    GMCommunicationSetting.CommunicationSetting(gway);

					// These are read from GMCommunicationSetting's static fields, which
					// CommunicationSetting has just filled.
					gatewayName = GMCommunicationSetting.GatewayName;
					deviceAddress = GMCommunicationSetting.DeviceAddress;
					deviceID = GMCommunicationSetting.DeviceID;

                    onlineDevice = GMCommunicationSetting.OnlineDevice;
                }

                if (commsetview.ShowTimeOut)
                {
                    // The timeout is read only when the dialog showed that input.
                    timeoutValue = commsetview.NumeriacUpDownValue;
                }

                // All three null means the selection was cancelled or skipped, so nothing is
                // reported.
                if (gatewayName == null && deviceAddress == null && deviceID == null)
                {
                    return;
                }
                // A missing result or a failed echo counts as failure. Because || stops at the
                // first true operand, the echo runs only when all four values are present.
                if (onlineDevice == null || gatewayName == null || deviceAddress == null || deviceID == null
					|| !GMCommunicationSetting.ExecuteSendEchoService((IOnlineDevice19)onlineDevice, out execExcep))
				{
					if (commsetview.ShowUSBPortView)
					{
						// In USB-port mode, a target mismatch gets its own dialog built from the
						// exception; other failures show the generic error for the current mode.
						if ((execExcep != null) && (execExcep is TargetMismatchException2))
						{
							GMDeviceMismatchMessage adder = new GMDeviceMismatchMessage();
							adder.TargetMismatchMessageSetting((TargetMismatchException2)execExcep);
							adder.ShowDialog(SystemInstances.FrameForm);
						}
						else
						{
                            SystemInstances.Engine.MessageService.Error(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.AddPortSetErr);
						}
					}
					else
					{
						SystemInstances.Engine.MessageService.Error(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.CommunicationSetErr);
					}
				}
                else
                {
					if (commsetview.ShowUSBPortView)
					{
						SystemInstances.Engine.MessageService.Information(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.AddPortSetSuccess);
					}
					else
					{
						SystemInstances.Engine.MessageService.Information(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.CommunicationSetSuccess);
					}
					// On success, the set-active-path command runs with its own default batch
					// arguments.
					IStandardCommand acPathCommand = SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDSETACTIVEPATHCOMMAND) as IStandardCommand;
					acPathCommand.ExecuteBatch(acPathCommand.CreateBatchArguments());
				}
            }
		}

		/// <summary>
		/// Shown in menus and toolbars but never in context menus.
		/// </summary>
		public bool IsVisible(bool bContextMenu)
		{
            // ScADbvو
			return (!bContextMenu);
		}

		public void RemovedFromUI()
		{
		}
		#endregion
		/// <summary>
		/// Application Login
        /// </summary>
		private bool IsAppLoggedIn(Guid appGuid)
		{
			// An application the online manager does not know counts as not logged in.
			IOnlineApplication app = SystemInstances.OnlineMgr.GetApplication(appGuid);
			return (app != null && app.IsLoggedIn);
		}

		/// <summary>
		/// Online device
        /// </summary>
		private bool IsOnlineDevice()
		{
			try
			{
				IProject currentProject = SystemInstances.Engine.Projects.PrimaryProject;

				if (currentProject != null)
				{

					// Climbs from the active application to the object whose parent GUID is empty
					// and treats that top object as the configuration device.
					IMetaObject configobj = SystemInstances.ObjectMgr.GetObjectToRead(currentProject.Handle, currentProject.ActiveApplication);
					while (configobj.ParentObjectGuid != Guid.Empty)
					{
						configobj = SystemInstances.ObjectMgr.GetObjectToRead(currentProject.Handle, configobj.ParentObjectGuid);
					}

					if (configobj != null)
					{
						IDeviceObject confTopNodeDevObj = configobj.Object as IDeviceObject;
						if (confTopNodeDevObj != null)
						{
							IOnlineDevice onldev = SystemInstances.OnlineMgr.GetOnlineDevice(confTopNodeDevObj.MetaObject.ObjectGuid);
							if (onldev != null)
							{
								if (onldev.IsConnected)
								{
									return true;
								}
							}
						}
					}
				}
			}
			catch
			{
			}

			// Also reached when any step throws, so errors count as not connected.
			return false;
		}

		/// <summary>
		/// Login
		/// OCC
		/// </summary>
		/// <param name="guidApplication">foCX̃GvP[VOCApplicationIGuij</param>
		private void TriggerLoginService(Guid guidApplication)
		{
			// Configures a login for one application with ChangeOnlineOfflineDevices. If
			// BeginLogin succeeds, it asks the online UI services to log in. EndLogin always runs
			// with the same handle, and its errors are ignored.
			object objLoginHandle = new object();
			ILoginService2 serviceWrapper = null;
			IOnlineUIServices3 onlineUIServices = null;

			// The online UI services are created only when their system instance is available;
			// otherwise only the login service runs.
			if (ComponentManager.Singleton.InstanceFactory.IsSystemInstanceAvailable(typeof(IOnlineUIServices).FullName))
			{
				onlineUIServices = ComponentManager.Singleton.CreateInstance<IOnlineUIServices3>(GMProgrammerGuidDefine.GUIDONLINEUIMANAGER);
			}
			try
			{
				//OCX񏀔
				serviceWrapper = ComponentManager.Singleton.CreateInstance<ILoginService2>(GMProgrammerGuidDefine.GUIDLOGINSERVICEWRAPPER);
				List<Guid> applicationGuids = new List<Guid> { guidApplication };
				LoginServiceFlags flags = LoginServiceFlags.ChangeOnlineOfflineDevices;

				// VFCxvZAOCC
				serviceWrapper.ConfigureLogin(objLoginHandle, applicationGuids, flags, null, null);
				if (serviceWrapper.BeginLogin(objLoginHandle))
				{
					//OC
					if (onlineUIServices != null)
					{
						onlineUIServices.Login(guidApplication);
					}
				}
			}
			finally
			{
				try
				{
					if (serviceWrapper != null)
					{
						serviceWrapper.EndLogin(objLoginHandle);
					}
				}
				catch
				{
				}
			}
		}
	}
}
