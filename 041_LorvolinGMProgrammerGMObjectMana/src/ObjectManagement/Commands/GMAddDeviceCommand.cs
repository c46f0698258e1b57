/*
 * Customizes the standard add-device command by forwarding members to the original command, except
 * that batch arguments are always empty and the command is hidden while the primary project is a
 * library.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Commands;
using System.IO;
using Lorvolin.GMProgrammer.GMCommon;

#pragma warning disable 1591

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{EB174B24-5695-44C0-88A4-66015B5B8CEF}")]
    public class GMAddDeviceCommand : ICustomizedStandardCommand
    {
        public Guid OriginalCommandGuid => GMProgrammerGuidDefine.GUIDADDVICECOMMAND;

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // The original command is never asked for arguments, so the batch always runs with an
            // empty array, whether invoked from the context menu or not.
            return new string[] { };
        }

        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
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
            // ライブラリプロジェクトの場合は非表示(contextMenuのAddDevice)
            Int32 iProjHandle = SystemInstances.Engine.Projects.PrimaryProject != null ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            // With no primary project the handle is -1, and the null check below covers a lookup
            // that finds no project; the original visibility then applies.
            var prj = SystemInstances.Engine.Projects.GetProjectByHandle(iProjHandle);
            // Only the file name is lower-cased, so a match needs LIBRARYEXTENSION to be
            // lower-case. A matching project hides the command whatever bContextMenu is.
            if (prj!=null && Path.GetFileName(prj.Path).ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
            {
                return false;
            }
            else
            {
                return originalCommand.IsVisible(bContextMenu);
            }
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }
    }
}
