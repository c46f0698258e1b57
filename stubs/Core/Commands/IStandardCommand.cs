// Stand-in for the host IDE platform: a command shown in the standard menus.

namespace _3S.ElreVia.Core.Commands
{
    public interface IStandardCommand : ICommand
    {
        string[] CreateBatchArguments();
    }
}
