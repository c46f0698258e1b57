// Stand-in for the host IDE platform: a list command as its customisation shows and runs it.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Host
{
    public class HostCustomizedListCommand : IListCommand3, IListCommand4
    {
        private readonly ICustomizedListCommand3 customized;
        private readonly IListCommand original;

        public HostCustomizedListCommand(ICustomizedListCommand3 customized, IListCommand original)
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

        public string[] Subcommands => customized.GetSubcommands(original);

        public Icon[] SubcommandIcons => original is IListCommand2 list2 ? customized.GetSubcommandIcons(list2) : new Icon[0];

        public int DefaultIndex => original is IListCommand4 list4 ? customized.GetDefaultIndex(list4) : 0;

        public void AddedToUI()
        {
            customized.AddedToUI(original);
        }

        public void RemovedFromUI()
        {
            customized.RemovedFromUI(original);
        }

        public string[] CreateBatchArguments(int nIndex)
        {
            return customized.CreateBatchArguments(nIndex, false, original);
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
