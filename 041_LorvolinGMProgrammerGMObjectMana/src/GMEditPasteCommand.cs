/*
 * Customizes the paste command's visibility. IsVisible forces the command to show when exactly one
 * node is selected, the original is visible, and that node is an application object named
 * "Application"; every other case goes to the base class. The per-node check hides paste on
 * default objects, on safety logic or motion function devices, and on nodes under a unit whose
 * parent is named "Unit_Configuration", which is stricter than delete, where those two device
 * kinds stay enabled.
 */
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using GMCommon = Lorvolin.GMProgrammer.GMCommon;
using System;

namespace Lorvolin.GMProgrammer.GMObjectManagement {
    [TypeGuid("{16A2852C-8C2E-40EC-AAD3-C5F4E982BE21}")]
    public class GMEditPasteCommand : GMEditCommandBase, ICustomizedStandardCommand {
        public override Guid OriginalCommandGuid {
            get => GMCommon.GMProgrammerGuidDefine.GUIDEDITPASTECOMMAND;
        }
        public override bool IsVisible(bool bContextMenu, ICommand originalCommand) {
            IProject primaryProject = SystemInstances.Engine.Projects.PrimaryProject;
            if(primaryProject != null && primaryProject.SelectedSVNodes.Length == 1 && originalCommand.IsVisible(bContextMenu)) {
                ISVNode node = primaryProject.SelectedSVNodes[0];
                // Applicationへの貼り付けは常に表示
                if(typeof(IApplicationObject).IsAssignableFrom(node.ObjectType) && node.Name == "Application") {
                    return true;
                }
            }
            // Multi-selections, missing projects and an invisible original all reach this call.
            return base.IsVisible(bContextMenu, originalCommand);
        }
        protected override bool CheckVisibleCommand(ISVNode node) {
            if(node != null) {
                if(GMCommon.GMStructuredViewHelper.CheckDefaultObject(node)) return false;
                // The device's object is read twice, once for each device kind tested.
                if(GMCommon.GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), GMCommon.DeviceIdentifire.SafetyLogic) || GMCommon.GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), GMCommon.DeviceIdentifire.MotionFunction)) return false;
                if(GMCommon.GMStructuredViewHelper.IsParent(node, GMCommon.SpecifiedObject.UNIT) && node.Parent.GetObjectToRead().Name == "Unit_Configuration") return false;
            }

            return true;
        }
    }
}
