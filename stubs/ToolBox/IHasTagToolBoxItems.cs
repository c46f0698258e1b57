// Stand-in for the host IDE platform: an editor whose tool box has tag items.

namespace _3S.ElreVia.ToolBox
{
    public interface IHasTagToolBoxItems
    {
    }
}
