/*
 * Customizes the standard single-cycle active application command: every member forwards to the
 * original command, and IsVisible hides it whenever the current device is a GM Series 1P. For any
 * other device the original command's own visibility stays in force, including its context-menu
 * handling.
 */
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Utilities;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{D88F51BF-1CB1-47F3-ACBF-BB04F675D5D5}")]
    class GMSingleCycleActiveApplicationCommand : ICustomizedStandardCommand
    {
        /// <summary>
        /// オリジナルのメニューを作成するためのオリジナルコマンドGUID
        /// </summary>
        public Guid OriginalCommandGuid => Lorvolin.GMProgrammer.GMCommon.GMProgrammerGuidDefine.GUIDSINGLECYCLEACTIVEAPPLICATIONCOMMAND;

        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            return originalCommand.CreateBatchArguments();
        }

        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            // Only visibility depends on the device type; execution is not blocked here, so a
            // batch call still reaches the original command on a GM Series 1P.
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
            // The device check runs on every call, so visibility follows whichever device is
            // current when the menu asks, not a value stored in this class.
            if (GMCommon.GMObjectsHelper.IsGM1PDevice())
            {
                // GM Series 1Pはプログラム逐次スキャンなので、Single Cycle Targetの設定はいらない。
                return false;
            }

            return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }
    }
}
