// Stand-in for the host IDE platform: one step of the undo history.

namespace _3S.ElreVia.Core.Objects
{
    public interface IUndoableAction
    {
        string Description { get; }

        bool Merge(IUndoableAction action);

        object Undo();

        object Redo();
    }
}
