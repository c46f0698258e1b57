/*
 * Customizes the toggle that switches the active application into or out of simulation. For FMR
 * devices, ExecuteBatch records the new state in isSimulation, subscribes to or unsubscribes from
 * object-modification events, and recomputes the RTEX motion task interval before forwarding the
 * arguments. While subscribed, each modification of an object named RTEX_Master recomputes the
 * interval with the stored state, unless the shared BModify flag is set. Visibility hides the
 * toggle for GM1P devices. When the navigator has focus, the toggle is shown only for a single
 * selected device node at the tree root.
 */
using System.Drawing;
using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{ECD9B6A4-4503-4DA9-B806-2B2EA20FDDF1}")]
    public class GMSwitchSimulationModeActiveApplication : ICustomizedToggleCommand
    {
        #region ICustomizedCommand メンバ

        /// <summary>
        /// ExecuteBatch and OnObjectModified share this flag, so the event handler reapplies the
        /// mode chosen last.
        /// </summary>
        bool isSimulation = false;

        public System.Guid OriginalCommandGuid
        {
            get { return GMProgrammerGuidDefine.GUIDSWITCHSIMULATIONMODEACTIVEAPPLICATION; }
        }

        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IToggleCommand originalCommand)
        {
            return originalCommand.CreateBatchArguments();
        }

        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.FMR)
            {
                // Only the exact string "True" enables simulation; any other first argument, such
                // as "true" or "False", disables it. The arguments array needs at least one
                // element on this path.
                if (arguments[0].Equals("True"))
                {
                    //启用模拟
                    this.isSimulation = true;
                    // C# events keep duplicate handlers. Two "True" calls in a row add the handler
                    // twice, and a later single "False" removes only one of them.
                    SystemInstances.ObjectMgr.ObjectModified += OnObjectModified;
                }
                else
                {
                    // Removing a handler that was never added does nothing, so a first "False"
                    // call only clears the flag.
                    SystemInstances.ObjectMgr.ObjectModified -= OnObjectModified;
                    //禁用模拟
                    this.isSimulation = false;
                }
                // Runs after the flag is updated, so the interval is computed for the new mode.
                UpdateMotionTaskInterval();
            }
            // Non-FMR devices skip the simulation bookkeeping and reach only this forwarding call.
            originalCommand.ExecuteBatch(arguments);
        }

        public string[] GetBatchCommand(ICommand originalCommand)
        {
            return originalCommand.BatchCommand;
        }

        public System.Guid GetCategory(ICommand originalCommand)
        {
            return originalCommand.Category;
        }

        public bool GetChecked(IToggleCommand originalCommand)
        {
            return originalCommand.Checked;
        }

        public string GetDescription(ICommand originalCommand)
        {
            return originalCommand.Description;
        }

        public bool GetEnabled(ICommand originalCommand)
        {
            return originalCommand.Enabled;
        }

        public Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        public string GetName(ICommand originalCommand)
        {
            return originalCommand.Name;
        }

        public bool GetRadioCheck(IToggleCommand originalCommand)
        {
            return originalCommand.RadioCheck;
        }

        public Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        public string GetToolTipText(ICommand originalCommand)
        {
            return originalCommand.ToolTipText;
        }

        /// <summary>
        /// Outside the navigator, the original command's visibility decides. With the navigator
        /// focused, the toggle shows only for one selected node that is a device object and has no
        /// parent.
        /// </summary>
        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            if (GMObjectsHelper.IsGM1PDevice())
            {
                return false;
            }
            if (!GMCommonUtil.IsNavigatorFocused())
            {
                return originalCommand.IsVisible(bContextMenu);
            }
            IProject primaryProject = SystemInstances.Engine.Projects.PrimaryProject;
            // The null-conditional yields null when there is no primary project, and null == 1 is
            // false, so that case ends in the final false.
            if (primaryProject?.SelectedSVNodes.Length == 1)
            {
                ISVNode projectTreeItem = primaryProject.SelectedSVNodes[0];
                if (typeof(IDeviceObject).IsAssignableFrom(projectTreeItem.ObjectType) && null == projectTreeItem.Parent)
                {
                    return true;
                }
            }
            return false;
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }
        #endregion


        /// <summary>
        /// Returns without recalculating while BModify is set. Other modified objects are ignored
        /// unless their name equals RTEX_Master exactly; Equals is case-sensitive.
        /// </summary>
        private void OnObjectModified(object sender, ObjectModifiedEventArgs e)
        {
            if (GMCommonUtil.BModify)
            {
                return;
            }

            IMetaObjectStub model = SystemInstances.ObjectMgr.GetMetaObjectStub(e.ProjectHandle, e.ObjectGuid);
            if (model.Name.Equals("RTEX_Master"))
            {
                UpdateMotionTaskInterval();
            }
        }

        /// <summary>
        /// Both the toggle path and the event path call this helper, so both compute the interval
        /// from the same stored mode.
        /// </summary>
        private void UpdateMotionTaskInterval() 
        {
            GMCommonUtil.UpdateRTEXMotionTaskInterval(this.isSimulation);
        }
    
    }
}
