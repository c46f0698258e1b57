/*
 * Customizes the rename refactoring command so that GMCommonUtil.CheckCanReNameObject decides,
 * node by node, both whether the command is enabled and whether it is shown.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;
    using Lorvolin.GMProgrammer.GMCommon;

    /// <summary>
    /// GM Refactor rename コマンド
    /// </summary>
    [TypeGuid("{32D559C6-CF1E-4288-ABEF-560D8E4D1C42}")]
    public class GMRefactorRenameCommand : GMEditCommandBase, ICustomizedStandardCommand
    {
        /// <summary>
        /// 元のコマンドのGUID（OEMのGUIDが設定される）
        /// </summary>
        public override System.Guid OriginalCommandGuid
        {
            get { return GMProgrammerGuidDefine.GUIDREFACTORRENAMECOMMAND; }
        }

        /// <summary>
        /// コマンドの使用可否
        /// </summary>
        public override bool GetEnabled(ICommand originalCommand)
        {
            // Unlike the base GetEnabled, this check runs whether or not the Navigator has focus
            // and does not look at online state. It needs a primary project, a non-empty
            // selection, the original command enabled and every selected object renamable.
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            if (project != null && (0 < project.SelectedSVNodes.Length) && originalCommand.Enabled)
            {
                foreach (ISVNode node in project.SelectedSVNodes)
                {
                    if (GMCommonUtil.CheckCanReNameObject(node.GetObjectToRead()) == false)
                    {
                        return false;
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// コマンドの表示可否
        /// </summary>
        protected override bool CheckVisibleCommand(ISVNode node)
        {
            // Called from the base IsVisible, so visibility still passes through its Navigator and
            // online gate; here only whether the node's object can be renamed matters.
            if (GMCommonUtil.CheckCanReNameObject(node.GetObjectToRead()) == false)
            {
                return false;
            }
            return true;
        }
    }
}
