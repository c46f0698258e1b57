// Stand-in for the host IDE platform: the changes accepted in a compare: each is kept until the compare is
// finished and then written into the object through the node it was accepted on.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{4f50d56b-3093-4c7b-840b-5a0f4c5ac66e}")]
    public class HostDiffModificationsTable : IDiffGenericModificationsTable
    {
        private readonly List<Action<IObject>> modifications = new List<Action<IObject>>();

        public void AcceptValueModification(IDiffGenericNodePair selection)
        {
            if (selection.Left is IDiffGenericNodeWithSimpleValue left && selection.Right is IDiffGenericNodeWithSimpleValue right)
            {
                modifications.Add(target => left.AssignValue(target, right.Value));
            }
        }

        public void AcceptInsertionToList(IDiffGenericListNode listNode, IDiffGenericListMemberNode member)
        {
            modifications.Add(target => listNode.Insert(target, member));
        }

        public void AcceptDeletionFromList(IDiffGenericListNode listNode, IDiffGenericListMemberNode member)
        {
            modifications.Add(target => listNode.Delete(target, member));
        }

        public void AcceptChildReplacements(IDiffGenericNodeWithReplacableChildren node, int nIndex, IDiffGenericNode source)
        {
            modifications.Add(target => node.ReplaceChildren(target, nIndex, source));
        }

        public void AssignModifications(IObject target)
        {
            foreach (Action<IObject> modification in modifications)
            {
                modification(target);
            }
            modifications.Clear();
        }

        public bool IsDirty()
        {
            return modifications.Count > 0;
        }
    }
}
