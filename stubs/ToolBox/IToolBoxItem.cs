// Stand-in for the host IDE platform: a tool of an editor, offered in the tool box view.

namespace _3S.ElreVia.ToolBox
{
    public interface IToolBoxItem
    {
        string Name { get; }

        string Description { get; }
    }
}
