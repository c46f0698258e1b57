// Stand-in for the host IDE platform: one step of the undo history.

namespace _3S.ElreVia.Core.Objects
{
    public interface IUndoableAction
    {
        object Undo();

        object Redo();
    }
}
