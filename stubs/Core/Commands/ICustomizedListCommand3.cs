// Stand-in for the host IDE platform: a plug-in's customisation of a list command.
using System;
using System.Drawing;

namespace _3S.ElreVia.Core.Commands
{
    public interface ICustomizedListCommand3 : ICustomizedCommand
    {
        Guid OriginalCommandGuid { get; }

        string[] GetSubcommands(IListCommand originalCommand);

        Icon[] GetSubcommandIcons(IListCommand2 originalCommand);

        int GetDefaultIndex(IListCommand4 originalCommand);

        string[] CreateBatchArguments(int nIndex, bool bInvokedByContextMenu, IListCommand originalCommand);
    }
}
