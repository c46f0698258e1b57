// Stand-in for the host IDE platform: undo steps grouped into one: undone last first, redone in order.
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostCompoundUndoAction : IUndoableAction
    {
        internal readonly List<IUndoableAction> actions = new List<IUndoableAction>();

        public HostCompoundUndoAction(string stDescription)
        {
            Description = stDescription;
        }

        public string Description { get; }

        public bool Merge(IUndoableAction action)
        {
            return false;
        }

        public object Undo()
        {
            Enumerable.Reverse(actions).ToList().ForEach(a => a.Undo());
            return null;
        }

        public object Redo()
        {
            actions.ForEach(a => a.Redo());
            return null;
        }
    }
}
