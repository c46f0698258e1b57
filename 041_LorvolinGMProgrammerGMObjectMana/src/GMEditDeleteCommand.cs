/*
 * Customizes the delete command with per-node checks. The command is hidden on any default object,
 * and on a node under a unit whose parent object is named "Unit_Configuration". Safety logic and
 * motion function devices are always enabled; every other node, including null, is left to the
 * base class check.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using GMCommon = Lorvolin.GMProgrammer.GMCommon;
using System;

namespace Lorvolin.GMProgrammer.GMObjectManagement {

    /// <summary>
    /// GM用削除コマンド
    /// </summary>
    [TypeGuid("{C366999D-5206-4221-B1DC-65813151128E}")]
    public class GMEditDeleteCommand : GMEditCommandBase, ICustomizedStandardCommand {

        /// <summary>
        /// 元コマンドのGUID
        /// </summary>
        public override Guid OriginalCommandGuid {
            get => GMCommon.GMProgrammerGuidDefine.GUIDEDITDELETECOMMAND;
        }

        protected override bool CheckVisibleCommand(ISVNode node) {
            if(node != null) {
                if(GMCommon.GMStructuredViewHelper.CheckDefaultObject(node)) return false;
                // The name comparison reads node.Parent, so it is reached only after IsParent has
                // matched the unit.
                if(GMCommon.GMStructuredViewHelper.IsParent(node, GMCommon.SpecifiedObject.UNIT) && node.Parent.GetObjectToRead().Name == "Unit_Configuration") return false;
            }

            return true;
        }

        protected override bool CheckEnabledCommand(ISVNode node) {
            if(node != null) {
                // These two device kinds return true before the base check runs, so nothing in the
                // base class can disable delete for them.
                if(GMCommon.GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), GMCommon.DeviceIdentifire.SafetyLogic) || GMCommon.GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), GMCommon.DeviceIdentifire.MotionFunction)) return true;
            }
            return base.CheckEnabledCommand(node);
        }
    }
}
