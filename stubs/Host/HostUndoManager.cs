// Stand-in for the host IDE platform: the undo history of a project; the steps added between the begin and end of a compound action make one step.

using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostUndoManager : IUndoManager
    {
        private readonly List<IUndoableAction> actions = new List<IUndoableAction>();
        private readonly Stack<HostCompoundUndoAction> compounds = new Stack<HostCompoundUndoAction>();

        public void Clear()
        {
            actions.Clear();
        }

        public void AddAction(IUndoableAction action)
        {
            (compounds.Count > 0 ? compounds.Peek().actions : actions).Add(action);
        }

        public bool Dirty => actions.Count > 0;

        public void BeginCompoundAction(string stDescription)
        {
            compounds.Push(new HostCompoundUndoAction(stDescription));
        }

        public void EndCompoundAction()
        {
            HostCompoundUndoAction compound = compounds.Pop();
            if (compound.actions.Count > 0)
            {
                AddAction(compound);
            }
        }
    }
}
