/*
 * Wraps the simple mapping editor command and hides it when the primary project's file is a
 * library. A project counts as a library when its lowercased file name ends with the library
 * extension. CreateBatchArguments returns an empty array without consulting the original command.
 * Every other member, including Enabled, comes unchanged from the original command.
 */
using Lorvolin.GMProgrammer.GMCommon;
using System.IO;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{C4FAE943-A8F8-490F-BF16-C96067F520D8}")]
    public class GMEditIoMappingCommand : ICustomizedStandardCommand
    {
        public System.Guid OriginalCommandGuid
        { 
            get 
            {
              return GMProgrammerGuidDefine.GUIDSIMPLEMAPPINGEDITORCOMMAND;
            }
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, _3S.ElreVia.Core.Commands.IStandardCommand originalCommand)
        {
            // Ignores bInvokedByContextMenu, so context-menu and other invocations send the same
            // empty argument list.
            return new string[] { };
        }

        public void AddedToUI(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          originalCommand.AddedToUI();
        }

        public void ExecuteBatch(string[] arguments, _3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            originalCommand.ExecuteBatch(arguments);
        }

        public string[] GetBatchCommand(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.BatchCommand;
        }

        public System.Guid GetCategory(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.Category;
        }

        public string GetDescription(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.Description;
        }

        public bool GetEnabled(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.Enabled;
        }

        public System.Drawing.Icon GetLargeIcon(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.LargeIcon;
        }

        public string GetName(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.Name;
        }

        public System.Drawing.Icon GetSmallIcon(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.SmallIcon;
        }

        public string GetToolTipText(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          return originalCommand.ToolTipText;
        }

        public bool IsVisible(bool bContextMenu, _3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            // With no primary project the handle -1 is looked up instead. If that lookup yields
            // null, the library check is skipped.
            int projectHandle = SystemInstances.Engine.Projects.PrimaryProject != null ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            IProject project = SystemInstances.Engine.Projects.GetProjectByHandle(projectHandle);
            if (project != null)
            {
                string name = Path.GetFileName(project.Path);
                // The name is lowercased before the comparison, so the test matches upper-case
                // file names provided LIBRARYEXTENSION itself is lowercase.
                if (name.ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
                {
                    return false;
                }
            }
            // Reached for projects that are not libraries or when no project is found; the
            // original command's visibility then decides. Library projects only hide the command
            // here, and its enabled state is left as the original reports.
            return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          originalCommand.RemovedFromUI();
        }
    }
}
