/*
 * Defines a device-management command that opens GMDeviceManageForm as a modal dialog over the
 * main frame. While the navigator has focus, the command is shown only offline and only for a
 * selected Servo or RobotController object, or an IIOBoard10 object named "RTEX_Master". When the
 * device type is GM4_CORRECTION, a RobotController selection hides it instead. Elsewhere the base
 * class decides visibility.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommand;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    [TypeGuid("{E9A88AD1-D601-4436-BF7F-B89530FC57EC}")]
    public class GMDeviceManageCommand : CustomCommandBase, IStandardCommand
    {
        public string Name => GMCommon.Properties.Resources.COMMAND_NAME_DEVICE_MANAGE + "...";
        public string Description => string.Format(GMCommon.Properties.Resources.COMMAND_DESCRIPTION, GMCommon.Properties.Resources.COMMAND_NAME_DEVICE_MANAGE);
        public string ToolTipText => GMCommon.Properties.Resources.COMMAND_NAME_DEVICE_MANAGE;

        public override bool IsVisible(bool bContextMenu)
        {
            if (GMCommonUtil.IsNavigatorFocused())
            {
                // オンライン中は非表示とする
                if (GMCommonUtil.IsOnLine())
                {
                    return false;
                }
                else 
                {
                    IMetaObject target = GetSelectedObject(true);
                    // ROコン判定
                    if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.GM4_CORRECTION)
                    {
                        if (GMObjectsHelper.CheckDeviceIdentification(target, SpecifiedObject.RobotController))
                        {
                            return false;
                        }
                    }

                    if (GMObjectsHelper.CheckDeviceIdentification(target, SpecifiedObject.Servo) ||
                        (GMObjectsHelper.CheckDeviceIdentification(target, SpecifiedObject.RobotController) ||
                        (GMObjectsHelper.CheckDeviceIdentification(target, SpecifiedObject.IIOBoard10) && target.Name == "RTEX_Master")))
                    {
                        return true;
                    }
                }
                return false;
            }
            else {
                return base.IsVisible(bContextMenu);
            }
        }

        public override void ExecuteBatch(string[] arguments)
        {
            // Each run creates a new form, and ShowDialog blocks until that form is closed.
            GMDeviceManageForm dlg = new GMDeviceManageForm();
            dlg.ShowDialog(_3S.ElreVia.Core.SystemInstances.FrameForm);
        }

    }
}
