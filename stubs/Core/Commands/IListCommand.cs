// Stand-in for the host IDE platform: a command that lists entries (a submenu).

namespace _3S.ElreVia.Core.Commands
{
    public interface IListCommand : ICommand
    {
        string[] Subcommands { get; }
        string[] CreateBatchArguments(int nIndex);
    }
}
