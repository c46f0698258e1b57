// Stand-in for the host IDE platform: a view whose tools the tool box view offers while it is active.

namespace _3S.ElreVia.ToolBox
{
    public interface IHasToolBoxItems
    {
        IToolBoxItem[] ToolBoxItems { get; }

        IToolBoxItem SelectedToolBoxItem { get; }
    }
}
