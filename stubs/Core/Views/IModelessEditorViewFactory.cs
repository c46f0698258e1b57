// Stand-in for the host IDE platform: an editor view factory whose views are documents of the frame.

namespace _3S.ElreVia.Core.Views
{
    public interface IModelessEditorViewFactory : IEditorViewFactory
    {
    }
}
