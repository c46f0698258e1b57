// Stand-in for the host IDE platform: the editor of a transition object.

namespace _3S.ElreVia.TransitionEditor
{
    public interface ITransitionEditor
    {
    }
}
