// Stand-in for the host IDE platform: a list command, fourth version.

namespace _3S.ElreVia.Core.Commands
{
    public interface IListCommand4 : IListCommand2
    {
        int DefaultIndex { get; }
    }
}
