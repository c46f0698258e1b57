/*
 * Customizes the File Save As command by implementing ICustomizedStandardCommand directly instead
 * of deriving from GMEditCommandBase, so no selection or Navigator gating applies. Most members
 * pass straight to the original command. CreateBatchArguments shows a save dialog whose filter,
 * library or project, is chosen from the current project's file extension. It returns a two-slot
 * array holding the chosen path and the active profile name. ExecuteBatch runs the original
 * command only when both slots are filled, so cancelling the dialog makes the command do nothing.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Components;
    using Lorvolin.GMProgrammer.GMCommon;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// GM Save as Projectコマンド
    /// </summary>
    [TypeGuid("{FA92DBB1-9959-4F1A-B5AB-B8E171C8589A}")]
    public class GMSaveAsProjectCommand : ICustomizedStandardCommand
    {
        #region ICustomizedStandardCommand メンバ

        /// <summary>
        /// 元のコマンドのGUID（OEMのGUIDが設定される）
        /// </summary>
        public System.Guid OriginalCommandGuid
        {
            // Identifies the Save As command that this class customizes.
            get { return GMProgrammerGuidDefine.GUIDFILESAVEASCOMMAND; }
        }

        #region 元のコマンドを直接呼び出す

        /// <summary>
        /// コマンドのカテゴリーを呼び出す
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのカテゴリー</returns>
        public System.Guid GetCategory(ICommand originalCommand)
        {
            // The members in this region forward the call unchanged to the original command.
            return originalCommand.Category;
        }

        /// <summary>
        /// コマンドの名称を取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンド名</returns>
        public string GetName(ICommand originalCommand)
        {
            return originalCommand.Name;
        }

        /// <summary>
        /// コマンドの説明を取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドの説明</returns>
        public string GetDescription(ICommand originalCommand)
        {
            return originalCommand.Description;
        }

        /// <summary>
        /// コマンドのツールチップテキストを取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのツールチップテキスト</returns>
        public string GetToolTipText(ICommand originalCommand)
        {
            return originalCommand.ToolTipText;
        }

        /// <summary>
        /// コマンドのスモールアイコン取得
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのスモールアイコン</returns>
        public System.Drawing.Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        /// <summary>
        /// コマンドのラージアイコン取得
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドのラージアイコン</returns>
        public System.Drawing.Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        /// <summary>
        /// BatchCommand取得
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>BatchCommand</returns>
        public string[] GetBatchCommand(ICommand originalCommand)
        {
            return originalCommand.BatchCommand;
        }

        /// <summary>
        /// コマンドが有効か否かを取得する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>true:有効；false:無効</returns>
        public bool GetEnabled(ICommand originalCommand)
        {
            // Enabled state is taken entirely from the original command, with no selection checks.
            return originalCommand.Enabled;
        }

        /// <summary>
        /// コマンドの表示を取得する
        /// </summary>
        /// <param name="bContextMenu">true：コンテクストメニュー；false：メインメニュー</param>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>true：表示；false：非表示</returns>
        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            return originalCommand.IsVisible(bContextMenu);
        }

        /// <summary>
        /// Added to user interfaceで使用する
        /// </summary>
        /// <param name="originalCommand">呼び出すコマンド</param>
        public void AddedToUI(ICommand originalCommand)
        {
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

        #endregion

        #region 元のコマンドを呼び出してからカスタマイズするもの

        /// <summary>
        /// コマンドの引数を作成する
        /// </summary>
        /// <param name="bInvokedByContextMenu">true：コンテキストメニューから起動；false：メインメニューから呼び出し</param>
        /// <param name="originalCommand">呼び出すコマンド</param>
        /// <returns>コマンドの引数（C#で作成した場合、無しの時は<code>String.Empty</code>を、有りの時は<code>String[]</code>で返す）</returns>
        /// <remarks>標準コマンドの場合はこちら</remarks>
        public virtual string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // Both slots start null and stay null unless the dialog is confirmed; ExecuteBatch
            // relies on this.
            string[] batchArgs = new string[2];
            string filter = string.Empty;

            // -1 is used as the handle when there is no primary project; the lookup by handle then
            // decides which project, if any, is returned.
            int handle = SystemInstances.Engine.Projects.PrimaryProject != null ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            IProject project = SystemInstances.Engine.Projects.GetProjectByHandle(handle);
            // The file name is lower-cased before the EndsWith test against LIBRARYEXTENSION. A
            // match selects the library filter; anything else, including no project, selects the
            // project filter.
            if (project != null && Path.GetFileName(project.Path).ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
            {
                filter = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.FILE_FILTER_SAVE_AS_LIBRARY;
            }
            else
            {
                filter = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.FILE_FILTER_SAVE_AS_PROJECT;
            }

            // The dialog opens with the primary project's file name filled in as the suggested
            // name.
            SaveFileDialog saveAsDialog = new SaveFileDialog
            {
                Title = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.DIALOG_TITLE_SAVE_AS_PROJECT,
                Filter = filter,
                FileName = Path.GetFileName(SystemInstances.Engine.Projects.PrimaryProject.Path)
            };
            // Only OK fills the array; Cancel or closing the dialog leaves it as [null, null].
            if (saveAsDialog.ShowDialog() == DialogResult.OK)
            {
                batchArgs[0] = (saveAsDialog.FileName);
                // The active profile name from the component manager travels as the second
                // argument, alongside the path.
                batchArgs[1] = ComponentManager.Singleton.ActiveProfileName;
            }
            return batchArgs;
        }

        /// <summary>
        /// コマンドの実行
        /// </summary>
        /// <param name="arguments">コマンドの引数</param>
        /// <param name="originalCommand">呼び出すコマンド</param>
        public virtual void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            // Array.IndexOf returns -1 only when no element is null. For example, after Cancel the
            // array is [null, null], IndexOf gives 0 and nothing runs. A null ActiveProfileName
            // also blocks execution.
            if (System.Array.IndexOf<string>(arguments, null) == -1)
            {
                // Runs the original Save As with the chosen path and profile name.
                originalCommand.ExecuteBatch(arguments);
            }
        }

        #endregion

        #endregion
    }
}
