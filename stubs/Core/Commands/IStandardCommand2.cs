// Stand-in for the host IDE platform: a standard command whose arguments depend on whether a context menu invoked it.

namespace _3S.ElreVia.Core.Commands
{
    public interface IStandardCommand2 : IStandardCommand
    {
        string[] CreateBatchArguments(bool bInvokedByContextMenu);
    }
}
