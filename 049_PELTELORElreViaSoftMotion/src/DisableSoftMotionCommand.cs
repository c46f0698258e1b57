/*
 * A device command that disables SoftMotion for a device. In menus it is shown only when the
 * chosen device's SoftMotion status is Enabled. Enabled is always true, so visibility alone
 * controls the menu entry. CreateBatchArguments turns the current selection into the single
 * root-device name that ExecuteBatch expects. ExecuteBatch looks that name up in the primary
 * project and reports errors through the message service.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Engine;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia.Core.TargetSettings;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.LibManObject;
using ElreVia.SoftMotion.Resources;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceEditorSoftMotion;

namespace _3S.ElreVia.SoftMotion {
    [TypeGuid("{B742D820-248B-408F-B239-D79997D5309D}")]
	[AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_cmd_disable_softmotion.htm")]
	public class DisableSoftMotionCommand : IStandardCommand, ICommand
	{
		#region ICommand Members
		public Guid Category => CH.GUID_DEVICECMDCATEGORY;

		public string Name => Strings.Cmd_DisableSoftMotion_Name;

		public string Description => Strings.Cmd_DisableSoftMotion_Desc;

		public string ToolTipText => Name;

		public Icon SmallIcon => null;

		public Icon LargeIcon => null;

		public bool Enabled => true; //Update of menu entry depends on IsVisible() because of performance

		public string[] BatchCommand
		{
			get
			{
				return new string[] { "softmotion", "disable" };
			}
		}

		public void AddedToUI() { }

		
		public string[] CreateBatchArguments()
		{
			IDeviceObject root = CH.GetRootOfSelectedObject(); 
			// With no root selected, the result is an empty array, which ExecuteBatch rejects
			// because it requires exactly one argument.
			if( root == null )
				return new string[] { };
			return new string[] { root.MetaObject.Name };
		}

        public void ExecuteBatch(string[] arguments)
		{
			IProject project = APEnvironment.Engine.Projects.PrimaryProject;
			// A wrong argument count or a missing primary project both produce the
			// invalid-arguments error, and nothing else is done.
			if (arguments.Length != 1 || project == null) 
			{
				APEnvironment.MessageService.Error(Strings.Err_DisableSM_InvalidArgs, "Err_DisableSM_InvalidArgs");
				return;
			}
			string deviceName = arguments[0];
			IDeviceObject device = CH.FindRootDeviceByName(project.Handle, deviceName);
			// Short-circuit evaluation skips the disable call when no device matches, and both
			// that case and a false result from the disable call report the same failure message.
			if (device == null || !(CH.DisableSoftMotion(device)))
				APEnvironment.MessageService.Error(Strings.Err_DisableSM_Failed, "Err_DisableSM_Failed");
		}

		public bool IsVisible(bool bContextMenu)
		{
			// In the context menu, the command is hidden unless the device tree is the active
			// view.
			if (bContextMenu && !CH.IsDeviceTreeActiveView())
			{
				return false;
			}

			// The context menu checks the directly selected device, while the main menu checks the
			// root of the selection.
			IDeviceObject device = bContextMenu ? CH.GetSelectedDevice() : CH.GetRootOfSelectedObject();
			if (device == null)
			{
				return false;
			}

			// The direct cast requires the device to implement IDeviceObject5.
			return SoftMotionPLCSettings.GetStatus((IDeviceObject5)device) == ESoftMotionPLCStatus.Enabled;
		}

		public void RemovedFromUI() { }

		#endregion
	}
}
