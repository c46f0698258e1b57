// Stand-in for the host IDE platform: a list command, second version.

namespace _3S.ElreVia.Core.Commands
{
    public interface IListCommand2 : IListCommand
    {
    }
}
