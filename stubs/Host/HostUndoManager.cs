// Stand-in for the host IDE platform: the undo history of a project.

using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostUndoManager : IUndoManager
    {
        private readonly System.Collections.Generic.List<IUndoableAction> actions = new System.Collections.Generic.List<IUndoableAction>();

        public void Clear()
        {
            actions.Clear();
        }

        public void AddAction(IUndoableAction action)
        {
            actions.Add(action);
        }

        public bool Dirty => actions.Count > 0;
    }
}
