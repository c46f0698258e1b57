/*
 * Customizes the standard clear-list command so the user must confirm before it runs.
 * CreateBatchArguments shows a yes/no prompt and returns either an empty argument array or the
 * predefined clear-list arguments. ExecuteBatch passes whatever arguments it receives to the
 * original command unchanged. Every other member reports the original command's own values.
 */
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    [TypeGuid("{4F0867AE-4ACB-4400-93E6-5D87BD9618BD}")]
    public class GMClearListCommand : ICustomizedStandardCommand
    {
        /// <summary>
        /// Ties this customization to the command it wraps, using the id from the shared GUID
        /// definitions.
        /// </summary>
        public System.Guid OriginalCommandGuid
        { 
            get
            {
                return GMProgrammerGuidDefine.GUIDCLEARLISTCOMMAND;
            }
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // The prompt is stored under COMMANDCLEARLISTMESSAGEKEY and uses NO as its default
            // choice.
            PromptResult result = _3S.ElreVia.Core.SystemInstances.MessageService.Prompt(Resources.GMCLEARLISTCOMAND_MSG,
                         PromptChoice.YESNO, PromptResult.NO,
                         GMProgrammerDefine.COMMANDCLEARLISTMESSAGEKEY, PromptResult.NO);
            // Any answer other than YES cancels, not only an explicit NO. The empty array then
            // carries no clear-list arguments.
            if (result != PromptResult.YES)
            {
                return new string[0];
            }
            return GMProgrammerDefine.COMMANDCLEARLIST;
        }

        public void AddedToUI(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            originalCommand.AddedToUI();
        }

        /// <summary>
        /// Also receives the empty array produced by a declined prompt and forwards it as is.
        /// </summary>
        public void ExecuteBatch(string[] arguments, _3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
            originalCommand.ExecuteBatch(arguments);
        }

        /// <summary>
        /// This member and the ones below return the original command's values, so the text, icons,
        /// category, enabled state and visibility stay those of the wrapped command.
        /// </summary>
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
          return originalCommand.IsVisible(bContextMenu);
        }

        public void RemovedFromUI(_3S.ElreVia.Core.Commands.ICommand originalCommand)
        {
          originalCommand.RemovedFromUI();
        }
    }
}
