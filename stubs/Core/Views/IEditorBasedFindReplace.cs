// Stand-in for the host IDE platform: an editor in which find and replace mark, select and replace by position.

namespace _3S.ElreVia.Core.Views
{
    public interface IEditorBasedFindReplace
    {
    }
}
