/*
 * Wraps the view-devices command and disables it when the primary project's file name ends with
 * the library extension. CreateBatchArguments supplies no arguments of its own and returns an
 * empty array however the command was invoked. Every other member forwards to the original command
 * unchanged.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;
using Lorvolin.GMProgrammer.GMCommon;
using System.IO;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{6D74E901-E8A0-435D-8F07-F99AC0C693F1}")]
    public class GMViewDevicesCommand : ICustomizedStandardCommand
    {
        #region ICustomizedCommand メンバ

        public System.Guid OriginalCommandGuid {

            get { return GMProgrammerGuidDefine.GUIDVIEWDEVICESCOMMAND; }
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            return new string[] { };
        }

        public void AddedToUI(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            originalCommand.AddedToUI();
        }

        public void ExecuteBatch(string[] arguments, _3S.ElreVia.Core.Commands.ICommand originalCommand){
            originalCommand.ExecuteBatch(arguments);
        }

        public string[] GetBatchCommand(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.BatchCommand;
        }

        public System.Guid GetCategory(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.Category;
        }

        public string GetDescription(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.Description;
        }

        public bool GetEnabled(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            // With no primary project the handle -1 is looked up. If that yields null, the library
            // check is skipped and the original Enabled value decides.
            int projectHandle = SystemInstances.Engine.Projects.PrimaryProject != null ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            IProject project = SystemInstances.Engine.Projects.GetProjectByHandle(projectHandle);
            if (project != null)
            {
                string name = Path.GetFileName(project.Path);
                // The file name is lowercased first, so the comparison ignores case only if
                // LIBRARYEXTENSION is itself lowercase.
                if (name.ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
                {
                    return false;
                }
            }
            return originalCommand.Enabled;
        }

        public Icon GetLargeIcon(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.LargeIcon;
        }

        public string GetName(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.Name;
        }

        public Icon GetSmallIcon(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.SmallIcon;
        }

        public string GetToolTipText(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.ToolTipText;
        }

        /// <summary>
        /// Visibility is not filtered, so in a library project the command can still appear, but
        /// disabled.
        /// </summary>
        public bool IsVisible(bool bContextMenu, _3S.ElreVia.Core.Commands.ICommand originalCommand){
            return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(_3S.ElreVia.Core.Commands.ICommand originalCommand){
            originalCommand.RemovedFromUI();
        }
        #endregion
    }
}
