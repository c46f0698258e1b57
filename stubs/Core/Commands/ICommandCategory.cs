// Stand-in for the host IDE platform: a category that groups commands in the menus.

namespace _3S.ElreVia.Core.Commands
{
    public interface ICommandCategory
    {
        string Text { get; }

        string Description { get; }
    }
}
