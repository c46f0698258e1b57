/*
 * Wraps the device scanner command. It is enabled only when exactly one project-tree node is
 * selected in the primary project and that node is a device object whose identification is in the
 * GM3 or GM4 series. Batch arguments, execution, text and icons all come from the original
 * command. Outside context menus the command is always visible. In a context menu it appears only
 * while the navigator is the active view, and then only if the enable check passes.
 */
using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.NavigatorControl;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{FCFBC8BB-676C-43F3-A736-1F1130DA9B4A}")]
    public class GMDeviceScannerComand : ICustomizedStandardCommand
    {
        public System.Guid OriginalCommandGuid
        { 
            get 
            {
              return GMProgrammerGuidDefine.GUIDDEVICESCANNERCOMMAND;
            }
        }

        public void AddedToUI(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, _3S.ElreVia.Core.Commands.IStandardCommand originalCommand)
        {
            return originalCommand.CreateBatchArguments();
        }

        public void ExecuteBatch(string[] arguments, _3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            originalCommand.ExecuteBatch(arguments);
        }

        public string[] GetBatchCommand(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.BatchCommand;
        }

        public System.Guid GetCategory(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.Category;
        }

        public string GetDescription(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.Description;
        }

        /// <summary>
        /// Each check returns false early: no primary project, a null selection, or zero or several
        /// selected nodes. For example, two selected nodes give Length 2 and the result is false,
        /// even if both are GM3 devices.
        /// </summary>
        public bool GetEnabled(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            IProject projectPrimary = SystemInstances.Engine.Projects.PrimaryProject;
            if (projectPrimary == null) { return false; }
            ISVNode[] nodes = projectPrimary.SelectedSVNodes;
            if ((nodes == null) || (nodes.Length == 0) || (nodes.Length > 1))
            {
                return false;
            }
            // The stub's type is checked before the object is loaded, so only device objects are
            // read.
            IMetaObjectStub activeFrameStub = SystemInstances.ObjectMgr.GetMetaObjectStub(nodes[0].ProjectHandle, nodes[0].ObjectGuid);
            if (typeof(IDeviceObject).IsAssignableFrom(activeFrameStub.ObjectType))
            {
                // A null object falls through to the final false.
                IMetaObject value = SystemInstances.ObjectMgr.GetObjectToRead(nodes[0].ProjectHandle, nodes[0].ObjectGuid);
                if (value != null)
                {
                    // A match with either series is enough to enable the command.
                    if (GMObjectsHelper.CheckDeviceIdentification(value, DeviceIdentifire.GM3_SERIES) || GMObjectsHelper.CheckDeviceIdentification(value, DeviceIdentifire.GM4_SERIES))
                    {
                        return true;
                    }
                }
            }

          return false;
        }

        public System.Drawing.Icon GetLargeIcon(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.LargeIcon;
        }

        public string GetName(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.Name;
        }

        public System.Drawing.Icon GetSmallIcon(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.SmallIcon;
        }

        public string GetToolTipText(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.ToolTipText;
        }

        /// <summary>
        /// Calls outside a context menu always show the command regardless of the selection.
        /// </summary>
        public bool IsVisible(bool bContextMenu, _3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            if (!bContextMenu) { return true; }
            // Reuses GetEnabled, so a context-menu entry that appears is also enabled; in any
            // other active view the entry is hidden.
            if (SystemInstances.Engine.Frame.ActiveView is INavigatorControl)
            {
                return GetEnabled(originalCommand);
            }
            return false;
        }

        public void RemovedFromUI(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          originalCommand.RemovedFromUI();
        }

    }
}
