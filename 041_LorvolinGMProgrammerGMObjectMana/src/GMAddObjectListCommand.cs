/*
 * Customizes the add-object list command through its subcommand list, its icons and per-node
 * checks. When the original offers exactly one subcommand, GetSubcommands and GetSubcommandIcons
 * both pad their arrays to two entries so that names and icons stay the same length; with any
 * other count, the original arrays pass through unchanged. Visibility excludes nodes under the
 * motion drive parameter emulator and otherwise needs the application above the node or the PLC
 * system object itself. Enabling is refused on two default objects and when GMObjectsHelper
 * reports the object limit.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMObjectManagement {
    [TypeGuid("{51A5638D-09F8-4457-890D-6366B29FF1D8}")]
    public class GMAddObjectListCommand : GMEditCommandBase, ICustomizedListCommand3{
        public override Guid OriginalCommandGuid {
            get => GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND;
        }

        public override string[] GetSubcommands(IListCommand originalCommand) {
            if(originalCommand.Subcommands.Length == 1) {
                // Example: original subcommands {"A"} become {"A", "-"}, which adds a second entry
                // whose icon is supplied by GetSubcommandIcons.
                var temp = new String[] { originalCommand.Subcommands[0], "-" };
                return temp;
            } else {
                return originalCommand.Subcommands;
            }
        }

        public int GetDefaultIndex(IListCommand4 originalCommand) {
            return originalCommand.DefaultIndex;
        }

        /// <summary>
        /// サブコマンドのアイコン
        /// </summary>
        /// <param name="originalCommand"></param>
        /// <returns></returns>
        public Icon[] GetSubcommandIcons(IListCommand2 originalCommand) {

            IListCommand3 subCommand3;
            // Only IListCommand3 exposes SubcommandIcons, so any other original yields an empty
            // array rather than null.
            if((subCommand3 = originalCommand as IListCommand3) != null) {
                if(originalCommand.Subcommands.Length == 1) {
                    // The single icon is repeated so that the icon count matches the padded
                    // two-entry subcommand list. This relies on SubcommandIcons having at least
                    // one element whenever there is one subcommand.
                    var temp = new Icon[] { subCommand3.SubcommandIcons[0], subCommand3.SubcommandIcons[0] };
                    return temp;
                } else {
                    return subCommand3.SubcommandIcons;
                }
            } else {
                return new Icon[0];
            }
        }


        /// <summary>
        /// オブジェクトの概要確認
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected override bool CheckEnabledCommand(ISVNode node) {
            if (node != null)
            {
                if (GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.SAFETY_PROJECT_CONFIGURATION)
                    || GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.MOTION_DRIVE_PARAMETER_EMULATOR)) return false;

                // 上限数を超えている場合コマンドは使用不可
                if (GMObjectsHelper.IsLimitObject(node.GetObjectToRead()))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// The parent test runs first, so a node directly under the emulator stays hidden even
        /// though the application check below would also pass for it.
        /// </summary>
        protected override bool CheckVisibleCommand(ISVNode node) {
            // Emulatorにパラメータオブジェクトは追加させない
            if(GMStructuredViewHelper.IsParent(node, SpecifiedObject.MOTION_DRIVE_PARAMETER_EMULATOR)) return false;

            // Either condition is enough: any node below the application, or the default PLC
            // system object itself.
            return GMStructuredViewHelper.IsAncestor(node, SpecifiedObject.APPLICATION) || GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.PLC_SYSTEM);
        }
    }
}
