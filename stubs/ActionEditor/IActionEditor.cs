// Stand-in for the host IDE platform: the editor of an action object.

namespace _3S.ElreVia.ActionEditor
{
    public interface IActionEditor
    {
    }
}
