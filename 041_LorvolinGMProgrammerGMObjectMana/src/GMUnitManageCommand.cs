using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommand;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// Unit management: the units of the unit configuration selected in the navigator, where a unit
    /// is added from the device catalogue.
    /// </summary>
    [TypeGuid("{3B0538F4-8338-4260-934A-E2441FF8FA49}")]
    public class GMUnitManageCommand : CustomCommandBase, IStandardCommand
    {
        public string Name => GMCommon.Properties.Resources.COMMAND_NAME_UNIT_MANAGE + "...";
        public string Description => string.Format(GMCommon.Properties.Resources.COMMAND_DESCRIPTION, GMCommon.Properties.Resources.COMMAND_NAME_UNIT_MANAGE);
        public string ToolTipText => GMCommon.Properties.Resources.COMMAND_NAME_UNIT_MANAGE;

        public override bool IsVisible(bool bContextMenu)
        {
            // Shown offline on the unit configuration only.
            if (GMCommonUtil.IsNavigatorFocused() && !GMCommonUtil.IsOnLine())
            {
                IMetaObject target = GetSelectedObject(true);
                return GMObjectsHelper.CheckDeviceIdentification(target, SpecifiedObject.UnitConfig);
            }
            return base.IsVisible(bContextMenu);
        }

        public override void ExecuteBatch(string[] arguments)
        {
            GMDeviceManageForm dlg = new GMDeviceManageForm { Text = GMCommon.Properties.Resources.COMMAND_NAME_UNIT_MANAGE };
            dlg.ShowDialog(_3S.ElreVia.Core.SystemInstances.FrameForm);
        }
    }
}
