/*
 * Customizes the project environment command with a project file conversion check. Both
 * CreateBatchArguments and ExecuteBatch create a new GMVersionCompatibilityForm and call
 * Initialize. Only a successful Initialize leads on to the conversion confirmation and then the
 * dialog. Name, description and tooltip come from the resources, and the remaining members forward
 * to the original command.
 */
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Utilities;
using System.Drawing;


namespace Lorvolin.GMProgrammer.GMObjectManagement.ProjectFileConversion
{
    [TypeGuid("{CF39F51F-D94E-413C-BEFB-DE5DB8CDAFD8}")]
    public class GMProjectFileConversionCommand : ICustomizedStandardCommand
    {
        //Project Environmentコマンドを差し替えたいので、そちらのGuidを指定。
        public Guid OriginalCommandGuid => Lorvolin.GMProgrammer.GMCommon.GMProgrammerGuidDefine.GUIDPROJECTENVIRONMENT;

        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            //プロジェクト情報を常にチェックさせる
            GMVersionCompatibilityForm _compatibilityForm = new GMVersionCompatibilityForm();
            if (_compatibilityForm.Initialize())
            {
                // The single argument only signals that Initialize succeeded; ExecuteBatch never
                // reads its arguments and repeats the check itself.
                return new string[] { "project can convert" };
            }
            else
                return new string[] { };
        }

        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            GMVersionCompatibilityForm _compatibilityForm = new GMVersionCompatibilityForm();
            // If Initialize fails, an information message is shown instead. If it succeeds but
            // ProjectFileConvertConfirm returns false, nothing further happens.
            if (_compatibilityForm.Initialize())
            {
                if (_compatibilityForm.ProjectFileConvertConfirm())
                {
                    // The dialog is modal and owned by the main frame window.
                    _compatibilityForm.ShowDialog((IWin32Window)SystemInstances.FrameForm);
                }
            }
            else
            {
                SystemInstances.Engine.MessageService.Information(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.DeviceUp_NoUpdate);
            }
        }

        public string[] GetBatchCommand(ICommand originalCommand)
        {
            return originalCommand.BatchCommand;
        }

        public Guid GetCategory(ICommand originalCommand)
        {
            return originalCommand.Category;
        }

        public string GetDescription(ICommand originalCommand)
        {
            //以下でstringリソースのHelpTextを読み込む。リソース強化されたためstringリソースに変更
            return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.ProjectFileConversionCommand_Description;
        }

        public bool GetEnabled(ICommand originalCommand)
        {
            return originalCommand.Enabled;
        }

        public Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        public string GetName(ICommand originalCommand)
        {
            //以下でstringリソースのDisplayNameを読み込む。リソース強化されたためstringリソースに変更
            return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.ProjectFileConversionCommand_Name;
        }

        public Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        /// <summary>
        /// Returns the same resource string as GetDescription, so description and tooltip always
        /// match.
        /// </summary>
        public string GetToolTipText(ICommand originalCommand)
        {
            //以下でstringリソースのHelpTextを読み込む。リソース強化されたためstringリソースに変更
            return Lorvolin.GMProgrammer.GMCommon.Properties.Resources.ProjectFileConversionCommand_Description;
        }

        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }

    }
}
