/*
 * Customizes the standard source upload command so that executing it runs SourceUpload.Upload
 * directly instead of the original command's execution. The displayed name comes from the
 * resources, and every other member forwards unchanged to the original command.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Utilities;
using System.Diagnostics;

using Lorvolin.GMProgrammer.GMObjectManagement.SourceUpload;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{3D8B8BBD-69E7-4AF2-A9EF-4014CE486102}")]
    public class GMSourceUploadCommand : ICustomizedStandardCommand
    {
        public Guid OriginalCommandGuid => GMProgrammerGuidDefine.GUIDSOURCEUPLOADCOMMAND;
        /// <summary>
        /// Used only to name the command in the too-many-arguments exception thrown by
        /// ExecuteBatch.
        /// </summary>
        private static readonly string[] BATCHCOMMAND = new string[] { "online", "sourceupload" };

        public void AddedToUI(ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // ExecuteBatch accepts only an empty array, so the command runs only when the original
            // command supplies no arguments here.
            return originalCommand.CreateBatchArguments();
        }

        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
            // A null array throws ArgumentNullException, and any non-empty array throws
            // BatchTooManyArgumentsException with the given count and 0 allowed; both happen
            // before any upload starts.
            if(arguments == null)
            {
                throw new ArgumentNullException(nameof(arguments));
            }
            if(arguments.Length > 0)
            {
                throw new BatchTooManyArgumentsException(BATCHCOMMAND, arguments.Length, 0);
            }
            try
            {
                SourceUpload.SourceUpload srcCopy = new SourceUpload.SourceUpload();
                srcCopy.Upload();
            }
            catch(Exception ex)
            {
                // The exception goes to debug output and is rethrown with its original stack
                // trace, so the caller still sees the failure.
                Debug.WriteLine(ex);
                throw;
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
            return Resources.SOURCEUPLOADCOMMAND;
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
            return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }
    }
}
