// Stand-in for the host IDE platform: the base of a command as its customisation shows and runs it: each member asks the customisation, handing it the original command.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Host
{
    public abstract class HostCustomizedCommandBase<TCustomized, TOriginal> : ICommand where TCustomized : ICustomizedCommand where TOriginal : ICommand
    {
        protected readonly TCustomized customized;
        protected readonly TOriginal original;

        protected HostCustomizedCommandBase(TCustomized customized, TOriginal original)
        {
            this.customized = customized;
            this.original = original;
        }

        public Guid Category => customized.GetCategory(original);

        public string Name => customized.GetName(original);

        public string Description => customized.GetDescription(original);

        public string ToolTipText => customized.GetToolTipText(original);

        public Icon SmallIcon => customized.GetSmallIcon(original);

        public Icon LargeIcon => customized.GetLargeIcon(original);

        public bool Enabled => customized.GetEnabled(original);

        public string[] BatchCommand => customized.GetBatchCommand(original);

        public void AddedToUI()
        {
            customized.AddedToUI(original);
        }

        public void RemovedFromUI()
        {
            customized.RemovedFromUI(original);
        }

        public void ExecuteBatch(string[] arguments)
        {
            customized.ExecuteBatch(arguments, original);
        }

        public bool IsVisible(bool bContextMenu)
        {
            return customized.IsVisible(bContextMenu, original);
        }
    }
}
