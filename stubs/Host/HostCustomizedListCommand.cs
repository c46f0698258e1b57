// Stand-in for the host IDE platform: a list command as its customisation shows and runs it.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Host
{
    public class HostCustomizedListCommand : HostCustomizedCommandBase<ICustomizedListCommand3, IListCommand>, IListCommand3, IListCommand4
    {
        public HostCustomizedListCommand(ICustomizedListCommand3 customized, IListCommand original) : base(customized, original)
        {
        }

        public string[] Subcommands => customized.GetSubcommands(original);

        public Icon[] SubcommandIcons => original is IListCommand2 list2 ? customized.GetSubcommandIcons(list2) : new Icon[0];

        public int DefaultIndex => original is IListCommand4 list4 ? customized.GetDefaultIndex(list4) : 0;

        public string[] CreateBatchArguments(int nIndex)
        {
            return customized.CreateBatchArguments(nIndex, false, original);
        }
    }
}
