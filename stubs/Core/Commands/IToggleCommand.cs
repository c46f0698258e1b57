// Stand-in for the host IDE platform: a command that is on or off.

namespace _3S.ElreVia.Core.Commands
{
    public interface IToggleCommand : ICommand
    {
        bool Checked { get; }

        bool RadioCheck { get; }
        string[] CreateBatchArguments();
    }
}
