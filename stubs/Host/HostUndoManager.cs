// Stand-in for the host IDE platform: the undo history of a project: the actions done, and those undone that can be redone until a new action is added; the steps added between the begin and end of a compound action make one step.
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostUndoManager : IUndoManager
    {
        private readonly List<IUndoableAction> actions = new List<IUndoableAction>();
        private readonly Stack<IUndoableAction> undone = new Stack<IUndoableAction>();
        private readonly Stack<HostCompoundUndoAction> compounds = new Stack<HostCompoundUndoAction>();

        public void Clear()
        {
            actions.Clear();
            undone.Clear();
        }

        public void AddAction(IUndoableAction action)
        {
            (compounds.Count > 0 ? compounds.Peek().actions : actions).Add(action);
            undone.Clear();
        }

        public bool Dirty => actions.Count > 0;

        public bool CanUndo => actions.Count > 0;

        public bool CanRedo => undone.Count > 0;

        public object Undo()
        {
            IUndoableAction action = actions[actions.Count - 1];
            actions.RemoveAt(actions.Count - 1);
            undone.Push(action);
            return action.Undo();
        }

        public object Redo()
        {
            IUndoableAction action = undone.Pop();
            actions.Add(action);
            return action.Redo();
        }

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
