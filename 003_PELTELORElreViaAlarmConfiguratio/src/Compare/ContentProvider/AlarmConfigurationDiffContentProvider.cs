/*
 * Adds block-level accept to the alarm configuration compare: a pair with one side missing can be
 * taken over whole, as an insertion into or a deletion from the left tree's list. CanAcceptBlock
 * and AcceptBlock each look at the node that is present. When that node's provider is another
 * block-accepting provider, the request goes to that provider, and it is handled here only when
 * the node belongs to this instance. Insertions and deletions are recorded in the modifications
 * table inherited from the base and target the list node saved by GetLeftTree, so the left tree
 * must be built before any block is accepted.
 */
using _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes;
using _3S.ElreVia.ProjectCompare;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.ContentProvider
{
    internal class AlarmConfigurationDiffContentProvider : AlarmConfigurationDiffContentProviderBase, IDiffGenericContentProviderBlockAccept
    {
        internal AlarmConfigurationDiffContentProvider(IObjectProvider leftProvider, IObjectProvider rightProvider) :
            base(leftProvider, rightProvider)
        {
        }

        #region Implementation of IDiffGenericContentProviderBlockAccept

        public bool CanAcceptBlock(IDiffGenericNodePair selection)
        {
            if (selection == null)
                throw new ArgumentNullException("selection");

            if (selection.Left == null &&
                    selection.Right == null)
                return false;

            // The left node is preferred; the right one is used only when the left side is absent,
            // as in an insertion.
            IDiffGenericNodeWithProvider nodeWithProvider = (selection.Left != null ? selection.Left : selection.Right) as IDiffGenericNodeWithProvider;
            if (nodeWithProvider != null)
            {
                IDiffGenericContentProviderBlockAccept provider = nodeWithProvider.Provider as IDiffGenericContentProviderBlockAccept;
                if (provider != null)
                {
                    // Nodes created by another provider are routed to it, so each provider decides
                    // on and records only its own nodes.
                    if (ReferenceEquals(provider, this))
                        return DoCanAcceptBlock(selection);
                    else
                        return provider.CanAcceptBlock(selection);
                }
            }
            return false;
        }

        public IEnumerable<KeyValuePair<IDiffGenericNodePair, bool>> AcceptBlock(IDiffGenericNodePair selection)
        {
            if (selection == null)
                throw new ArgumentNullException("selection");

            if (selection.Left == null &&
                    selection.Right == null)
                return Enumerable.Empty<KeyValuePair<IDiffGenericNodePair, bool>>();

            IDiffGenericNodeWithProvider nodeWithProvider = (selection.Left != null ? selection.Left : selection.Right) as IDiffGenericNodeWithProvider;

            if (nodeWithProvider != null)
            {
                IDiffGenericContentProviderBlockAccept provider = nodeWithProvider.Provider as IDiffGenericContentProviderBlockAccept;
                if (provider != null)
                {
                    if (ReferenceEquals(provider, this))
                        return DoAcceptBlock(selection);
                    else
                        return provider.AcceptBlock(selection);
                }
            }
            return Enumerable.Empty<KeyValuePair<IDiffGenericNodePair, bool>>();
        }
        #endregion

        private bool DoCanAcceptBlock(IDiffGenericNodePair singleSelection)
        {
            Debug.Assert(singleSelection != null, "singleSelection != null");

            if (singleSelection.Left == null &&
                   singleSelection.Right == null)
                return false;

            // Only one-sided pairs qualify: Left null with an alarm instance node on the right is
            // an insertion, and Right null with one on the left is a deletion; a pair with both
            // sides present returns false.
            if (singleSelection.Left == null)
            {
               return CanInsertBlock(singleSelection.Right);
            }
            else if (singleSelection.Right == null)
            {
                return CanDeleteBlock(singleSelection.Left);
            }
            return false;
        }

        private bool CanInsertBlock(IDiffGenericNode nodeRight)
        {
            Debug.Assert(nodeRight != null, "nodeRight != null");
            if(nodeRight as InstanceAlarmVariableDiffNode != null)
            {
                return true;
            }
            return false;
        }

        private bool CanDeleteBlock(IDiffGenericNode nodeLeft)
        {
            Debug.Assert(nodeLeft != null, "nodeLeft != null");

            if (nodeLeft as InstanceAlarmVariableDiffNode != null)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Being an iterator, this method records nothing until the caller enumerates the result;
        /// it then performs the one insertion or deletion and reports the selection as accepted
        /// with true.
        /// </summary>
        private IEnumerable<KeyValuePair<IDiffGenericNodePair, bool>> DoAcceptBlock(IDiffGenericNodePair singleSelection)
        {
            Debug.Assert(singleSelection != null, "singleSelection != null");

            if (singleSelection.Left == null)
            {
                InsertBlock(singleSelection.Right);
            }
            else if (singleSelection.Right == null)
            {
                DeleteBlock(singleSelection.Left);
            }
            yield return new KeyValuePair<IDiffGenericNodePair, bool>(singleSelection, true);
        }

        private void InsertBlock(IDiffGenericNode nodeRight)
        {
            IDiffGenericListMemberNode newInsertableNode = nodeRight as IDiffGenericListMemberNode;
            // Appends to the list node captured in GetLeftTree; the change reaches the object only
            // when Finish commits.
            _modifications.AcceptInsertionToList(_leftListNode, newInsertableNode);
        }

        private void DeleteBlock(IDiffGenericNode nodeToDelete)
        {
            IDiffGenericListMemberNode newInsertableNode = nodeToDelete as IDiffGenericListMemberNode;
            _modifications.AcceptDeletionFromList(_leftListNode, newInsertableNode);
        }
    }
}
