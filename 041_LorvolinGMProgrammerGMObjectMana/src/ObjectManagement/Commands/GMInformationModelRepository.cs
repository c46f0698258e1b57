/*
 * Customizes the standard information model repository command by forwarding every member to the
 * original command unchanged. The exception is IsVisible, which always returns false, so the
 * command is never shown in any menu or context menu.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{22E9CF61-DCA0-4ED5-89B0-9DA3C98E2942}")]
    class GMInformationModelRepository : ICustomizedStandardCommand
    {
        public Guid OriginalCommandGuid => Lorvolin.GMProgrammer.GMCommon.GMProgrammerGuidDefine.GUIDINFORMATIONMODELREPOSITORYCOMMAND;

        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // Arguments come straight from the original command, whether or not a context menu
            // invoked it.
            return originalCommand.CreateBatchArguments();
        }

        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            // Hiding does not affect execution: a batch call still forwards its arguments
            // unchanged to the original command.
            originalCommand.ExecuteBatch(arguments);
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
            return originalCommand.Description;
        }

        public bool GetEnabled(ICommand originalCommand)
        {
            return originalCommand.Enabled;
        }

        public System.Drawing.Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        public string GetName(ICommand originalCommand)
        {
            return originalCommand.Name;
        }

        public System.Drawing.Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        public string GetToolTipText(ICommand originalCommand)
        {
            return originalCommand.ToolTipText;
        }

        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            // 表示しないようにする
            return false;
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }
    }
}
