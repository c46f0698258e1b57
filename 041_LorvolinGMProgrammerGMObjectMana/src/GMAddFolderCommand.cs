/*
 * Customizes the add-folder command, whose original is named by OriginalCommandGuid, through two
 * per-node checks overridden from GMEditCommandBase. The command is visible only where IsAncestor
 * reports the application object above the node, and it is disabled anywhere under the safety
 * project configuration or on the default top application object.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMProgrammer.GMCommon;
using System;

namespace Lorvolin.GMProgrammer.GMObjectManagement {
    [TypeGuid("{BB1FAA94-8B77-457F-AD20-90001EF27464}")]
    public class GMAddFolderCommand : GMEditCommandBase, ICustomizedStandardCommand {

        public override Guid OriginalCommandGuid {
            get => GMProgrammerGuidDefine.GUIDADDFOLDERCOMMAND;
        }

        protected override bool CheckEnabledCommand(ISVNode node) {
            if(node != null) {
                if(GMStructuredViewHelper.IsAncestor(node, SpecifiedObject.SAFETY_PROJECT_CONFIGURATION)) return false;
                if(GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.APPLICATION_TOP)) return false;
            }

            // A null node skips both tests and counts as enabled.
            return true;
        }

        protected override bool CheckVisibleCommand(ISVNode node) {
            return GMStructuredViewHelper.IsAncestor(node, SpecifiedObject.APPLICATION);
        }
    }
}
