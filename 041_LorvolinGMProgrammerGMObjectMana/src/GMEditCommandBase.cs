/*
 * Serves as the base for customized edit commands. Each member receives the original command and
 * by default passes the call straight to it, so a subclass overrides only what it changes.
 * GetEnabled and IsVisible add a gate while the Navigator has focus: the command is off while
 * online, and it needs a primary project, at least one selected node and the original command's
 * own approval. It then asks CheckEnabledCommand or CheckVisibleCommand about every selected node.
 * Subclasses supply OriginalCommandGuid and usually override the per-node checks.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using System;
    using System.Drawing;
    using Lorvolin.GMProgrammer.GMCommon;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Objects;
    using System.Linq;
    using _3S.ElreVia.TaskConfig;
    using _3S.ElreVia.DeviceObject;
    using Lorvolin.GMProgrammer.GMCommon.Properties;

    /// <summary>
    /// GMのコマンドの基底クラス
    /// </summary>
    public class GMEditCommandBase
    {
        /// <summary>
        /// 元のコマンドのGUID（OEMのGUIDが設定される）
        /// </summary>
        public virtual Guid OriginalCommandGuid
        {
            // Empty here; each subclass returns the GUID of the command it customizes.
            get { return Guid.Empty; }
        }

        /// <summary>
        /// コマンドのカテゴリーを呼び出す
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのカテゴリー</returns>
        public virtual Guid GetCategory(ICommand originalCommand)
        {
            // This getter and the ones that follow return the original command's value unchanged;
            // override one to replace only that piece.
            return originalCommand.Category;
        }

        /// <summary>
        /// コマンドの名称を取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンド名</returns>
        public virtual string GetName(ICommand originalCommand)
        {
            return originalCommand.Name;
        }

        /// <summary>
        /// コマンドの説明を取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドの説明</returns>
        public virtual string GetDescription(ICommand originalCommand)
        {
            return originalCommand.Description;
        }

        /// <summary>
        /// コマンドのツールチップテキストを取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのツールチップテキスト</returns>
        public virtual string GetToolTipText(ICommand originalCommand)
        {
            return originalCommand.ToolTipText;
        }

        /// <summary>
        /// コマンドのスモールアイコン取得
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのスモールアイコン</returns>
        public virtual Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        /// <summary>
        /// コマンドのラージアイコン取得
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのラージアイコン</returns>
        public virtual Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        /// <summary>
        /// BatchCommand取得
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>BatchCommand</returns>
        public virtual string[] GetBatchCommand(ICommand originalCommand)
        {
            return originalCommand.BatchCommand;
        }

        /// <summary>
        /// Subcommands取得
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>Subcommands</returns>
        public virtual string[] GetSubcommands(IListCommand originalCommand)
        {
            // Takes IListCommand rather than ICommand because only list commands carry
            // Subcommands.
            return originalCommand.Subcommands;
        }

        /// <summary>
        /// コマンドが有効か否かを取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>true:有効；false:無効</returns>
        public virtual bool GetEnabled(ICommand originalCommand)
        {
            // Navigatorがフォーカスを持つ場合は設定を反映する
            if (GMCommonUtil.IsNavigatorFocused())
            {
                // When online, the command is disabled from the Navigator before the selection is
                // looked at.
                if (GMCommonUtil.IsOnLine())
                {
                    return false;
                }

                IProject project = SystemInstances.Engine.Projects.PrimaryProject;
                // Three conditions must all hold: a primary project, a non-empty selection and the
                // original command enabled. If any one fails, the else branch returns false.
                if (project != null && (0 < project.SelectedSVNodes.Length) && originalCommand.Enabled)
                {
                    foreach (ISVNode node in project.SelectedSVNodes)
                    {
                        // One rejected node disables the command for the whole multi-selection.
                        // For example, with three nodes selected where the second is a device
                        // under a Robot, the loop stops there and returns false.
                        if (CheckEnabledCommand(node) == false)
                        {
                            return false;
                        }
                    }

                    // Every selected node passed CheckEnabledCommand.
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Without Navigator focus, the original command's state is used as it is, with no node
            // checks.
            return originalCommand.Enabled;
        }

        /// <summary>
        /// コマンドの表示を取得する
        /// </summary>
        /// <param name="bContextMenu">true：コンテクストメニュー；false：メインメニュー</param>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>true：表示；false：非表示</returns>
        public virtual bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            // Navigatorがフォーカスを持つ場合は設定を反映する
            if (GMCommonUtil.IsNavigatorFocused())
            {
                if (GMCommonUtil.IsOnLine())
                {
                    // Online hides the command from the Navigator, the same way it disables it in
                    // GetEnabled.
                    return false;
                }

                IProject project = SystemInstances.Engine.Projects.PrimaryProject;
                // The original command's visibility for the same menu kind is part of the
                // condition, so this can only narrow what the original shows.
                if (project != null && (0 < project.SelectedSVNodes.Length) && originalCommand.IsVisible(bContextMenu))
                {
                    foreach (ISVNode node in project.SelectedSVNodes)
                    {
                        // Any single node that fails CheckVisibleCommand hides the command for the
                        // whole selection.
                        if (CheckVisibleCommand(node) == false)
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

            // Without Navigator focus, visibility is left entirely to the original command.
            return originalCommand.IsVisible(bContextMenu);
        }

        /// <summary>
        /// Added to user interfaceで使用する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        public virtual void AddedToUI(ICommand originalCommand)
        {
            // Forwards the UI lifecycle so the original command still receives it.
            originalCommand.AddedToUI();
        }

        /// <summary>
        /// Removed from user interfaceで使用する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        public virtual void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }

        /// <summary>
        /// コマンドの引数を作成する
        /// </summary>
        /// <param name="bInvokedByContextMenu">true：コンテキストメニューから起動；false：メインメニューから呼び出し</param>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドの引数（C#で作成した場合、無しの時は<code>String.Empty</code>を、有りの時は<code>String[]</code>で返す）</returns>
        /// <remarks>標準コマンドの場合はこちら</remarks>
        public virtual string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // The context-menu flag is not passed on; the standard command builds its arguments
            // itself.
            return originalCommand.CreateBatchArguments();
        }

        /// <summary>
        /// コマンドの引数を作成する（インデックス指定）
        /// </summary>
        /// <param name="nIndex">インデックス</param>
        /// <param name="bInvokedByContextMenu">true：コンテキストメニューから起動；false：メインメニューから呼び出し</param>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドの引数（C#で作成した場合、無しの時は<code>String.Empty</code>を、有りの時は<code>String[]</code>で返す）</returns>
        /// <remarks>リストコマンドの場合はこちら</remarks>
        public virtual string[] CreateBatchArguments(int nIndex, bool bInvokedByContextMenu, IListCommand originalCommand)
        {
            // The list index selects which subcommand's arguments the original command builds.
            return originalCommand.CreateBatchArguments(nIndex);
        }

        /// <summary>
        /// コマンドの実行
        /// </summary>
        /// <param name="arguments">コマンドの引数</param>
        /// <param name="originalCommand">呼び出すコマンド</param>
        public virtual void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            // Runs the original command with the arguments produced by CreateBatchArguments.
            originalCommand.ExecuteBatch(arguments);
        }

        /// <summary>
        /// コマンドの使用可否
        /// </summary>
        /// <remarks>複数選択時にnodeが複数指定されてるので、それに対してチェックを行う</remarks>
        /// <returns>true:使用、false:未使用</returns>
        protected virtual bool CheckEnabledCommand(ISVNode node)
        {
            // A null node imposes no restriction and falls through to true.
            if (node != null)
            {
                // PLCタスク関連付けの直下
                if (typeof(ITaskPOUCallObject).IsAssignableFrom(node.ObjectType))
                {
                    // Blocks a task POU call object whose parent is the task object; the ?.
                    // operator passes null when the node has no parent.
                    if (GMStructuredViewHelper.IsParent(node?.Parent, SpecifiedObject.TaskObject))
                    {
                        return false;
                    }
                }

                // Taskの子要素
                if (typeof(ITaskObject).IsAssignableFrom(node.ObjectType))
                {
                    // Blocks a task object placed directly under the Application or under the task
                    // object.
                    if (GMStructuredViewHelper.IsParent(node, SpecifiedObject.Application) ||
                        GMStructuredViewHelper.IsParent(node, SpecifiedObject.TaskObject))
                    {
                        return false;
                    }
                }

                // 指定しているFolder
                if (typeof(IFolderObject).IsAssignableFrom(node.ObjectType))
                {
                    // Default folders of the Application or Library kind are protected.
                    if (GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.Application) ||
                        GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.Library))
                    {
                        return false;
                    }
                    // Default folders of the task object kind are protected as well.
                    if (GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.TaskObject))
                    {
                        return false;
                    }
                }

                // Robot：Robot本体（ICI_PV700）、Robot本体（SXLシリーズ）
                if (GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), DeviceIdentifire.Robot) ||
                    GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), DeviceIdentifire.RobotSXL))
                {
                    // Robot bodies of either identification are blocked, matched by device
                    // identification rather than by object type.
                    return false;
                }

                // Robot配下のデバイス
                if (typeof(IDeviceObject).IsAssignableFrom(node.ObjectType))
                {
                    // IsAncestor blocks any device with a Robot anywhere above it, not only its
                    // direct children.
                    if (GMStructuredViewHelper.IsAncestor(node, SpecifiedObject.Robot))
                    {
                        return false;
                    }
                }

                // SVCCardSync
                if (GMObjectsHelper.CheckDeviceIdentification(node.GetObjectToRead(), DeviceIdentifire.SVCCardSync))
                {
                    // SVCCardSync is the last check; the checks run in this order, and the first
                    // match returns false.
                    return false;
                }
            }
            // Nothing matched, so the node allows the command.
            return true;
        }

        /// <summary>
        /// コマンドの表示可否
        /// </summary>
        /// <remarks>複数選択時にnodeが複数指定されてるので、それに対してチェックを行う</remarks>
        /// <returns>true:表示、false:非表示</returns>
        protected virtual bool CheckVisibleCommand(ISVNode node)
        {
            // The base visibility check hides only default objects, calling CheckDefaultObject
            // with no object kind.
            if (node != null)
            {
                // 指定しているFolder
                if (GMStructuredViewHelper.CheckDefaultObject(node))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
