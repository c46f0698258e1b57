/*
 * Customizes the edit-object command by checking the whole current selection of the primary
 * project. GetEnabled rejects the selection if any node's parent passes the emulator parent test,
 * and otherwise follows the original command's enabled state. IsVisible needs the original to be
 * visible, at least one selected node, and every selected node to pass CheckVisibleCommand. The
 * per-node checks exclude the GM project, application and PLC logic default objects as well as
 * default folders.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core;
using GMCommon = Lorvolin.GMProgrammer.GMCommon;
using System;

namespace Lorvolin.GMProgrammer.GMObjectManagement {
    [TypeGuid("{1F6A5F46-18AF-4C9E-8135-F09ABE836B20}")]
    public class GMEditObjectCommand : GMEditCommandBase, ICustomizedStandardCommand {
        public override Guid OriginalCommandGuid {
            get => GMCommon.GMProgrammerGuidDefine.GUIDEDITOBJECTCOMMAND;
        }


        public override bool GetEnabled(ICommand originalCommand) {
            IProject primaryProject = SystemInstances.Engine.Projects.PrimaryProject;
            // With no project, an empty selection or a disabled original, the result is the
            // original's enabled state, which is false in that last case.
            if(primaryProject != null && primaryProject.SelectedSVNodes.Length > 0 && originalCommand.Enabled) {
                foreach(ISVNode node in primaryProject.SelectedSVNodes) {
                    // The helper is given node.Parent, not node, so the test sits one level higher
                    // than the same IsParent call in GMAddObjectListCommand.CheckVisibleCommand.
                    if(node != null && node.Parent != null && GMCommon.GMStructuredViewHelper.IsParent(node.Parent, GMCommon.SpecifiedObject.MOTION_DRIVE_PARAMETER_EMULATOR)) {
                        return false;
                    }
                }
                // Every selected node passed, so the command is enabled for the whole selection.
                return true;
            } else {
                return originalCommand.Enabled;
            }
        }


        /// <summary>
        /// Unlike GetEnabled, a missing project or an empty selection hides the command rather than
        /// deferring to the original.
        /// </summary>
        public override bool IsVisible(bool bContextMenu, ICommand originalCommand) {
            IProject primaryProject = SystemInstances.Engine.Projects.PrimaryProject;
            if(primaryProject != null && primaryProject.SelectedSVNodes.Length > 0 && originalCommand.IsVisible(bContextMenu)) {
                foreach(ISVNode node in primaryProject.SelectedSVNodes) {
                    // The first node that fails hides the command for the whole multi-selection;
                    // for example, selecting a normal object together with the application object
                    // hides it.
                    if(!CheckVisibleCommand(node)) {
                        return false;
                    }
                }
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 編集コマンドができないオブジェクトをチェックする
        /// </summary>
        /// <param name="node">オブジェクト</param>
        /// <returns>表示できるのはTRUE</returns>
        /// <remarks>実行中にenable判定できないので、余分に表示させることになる。</remarks>
        protected override bool CheckEnabledCommand(ISVNode node) {
            // A null node passes every check and counts as enabled.
            if (node != null)
            {
                if (GMCommon.GMStructuredViewHelper.CheckDefaultObject(node, GMCommon.SpecifiedObject.PLC_LOGIC)
                    || GMCommon.GMStructuredViewHelper.CheckDefaultObject(node, GMCommon.SpecifiedObject.APPLICATION))
                {
                    return false;
                }

                // フォルダ
                if (GMCommon.GMStructuredViewHelper.CheckDefaultFolder(node)) return false;
            }

            return true;
        }


        /// <summary>
        /// 編集コマンドが表示できるオブジェクトをチェックする
        /// </summary>
        /// <param name="node">オブジェクト</param>
        /// <returns>表示できるのはTRUE</returns>
        protected override bool CheckVisibleCommand(ISVNode node) {
            // As in CheckEnabledCommand, a null node is treated as allowed.
            if (node != null)
            {
                // ①選択したオブジェクトがGMProject⇒「GMProject」オブジェクト、
                // ②上記以外⇒「PLC_Configuration」オブジェクト、Application
                if (GMCommon.GMStructuredViewHelper.CheckDefaultObject(node, GMCommon.SpecifiedObject.GM_PROJECT)
                    || GMCommon.GMStructuredViewHelper.CheckDefaultObject(node, GMCommon.SpecifiedObject.APPLICATION))
                {
                    return false;
                }

                // フォルダ
                if (GMCommon.GMStructuredViewHelper.CheckDefaultFolder(node)) return false;
            }

            return true;
        }
    }
}
