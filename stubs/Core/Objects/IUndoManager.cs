// Stand-in for the host IDE platform: the undo history of a project.

namespace _3S.ElreVia.Core.Objects
{
    public interface IUndoManager
    {
        void Clear();

        void AddAction(IUndoableAction action);

        bool Dirty { get; }

        void BeginCompoundAction(string stDescription);

        void EndCompoundAction();

        bool CanUndo { get; }

        bool CanRedo { get; }

        object Undo();

        object Redo();
    }
}
