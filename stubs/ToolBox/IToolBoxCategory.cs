// Stand-in for the host IDE platform: the group a tool box item is listed under.

namespace _3S.ElreVia.ToolBox
{
    public interface IToolBoxCategory
    {
    }
}
