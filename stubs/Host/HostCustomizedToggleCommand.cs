// Stand-in for the host IDE platform: a toggle command as its customisation shows and runs it.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Host
{
    public class HostCustomizedToggleCommand : IToggleCommand
    {
        private readonly ICustomizedToggleCommand customized;
        private readonly IToggleCommand original;

        public HostCustomizedToggleCommand(ICustomizedToggleCommand customized, IToggleCommand original)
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

        public bool Checked => customized.GetChecked(original);

        public bool RadioCheck => customized.GetRadioCheck(original);

        public void AddedToUI()
        {
            customized.AddedToUI(original);
        }

        public void RemovedFromUI()
        {
            customized.RemovedFromUI(original);
        }

        public string[] CreateBatchArguments()
        {
            return customized.CreateBatchArguments(false, original);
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
