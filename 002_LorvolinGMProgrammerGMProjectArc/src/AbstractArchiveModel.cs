/*
 * Holds the check state of a two-level tree: the model's Sentinel root owns ArchiveCategoryNode
 * rows, and each of those owns ArchiveItemNode leaves. SetCheck is the one path here that changes
 * check state. For user-driven changes it asks categories that implement IProjectArchiveCategory3
 * before the change and notifies them after it. It raises change events so that both the item row
 * and its category row redraw. IsChecked, GetCheckedItems and DoesRequireAttention walk the same
 * tree without changing it. The abstract SaveArchive flag is passed unchanged to each category
 * callback in this class.
 */
using System.Collections;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Utilities;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Diagnostics;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    internal abstract class AbstractArchiveModel : DefaultTreeTableModel
    {
        /// <summary>
        /// Orders tree nodes by the label text in column 0, ignoring case, so "beta" sorts after
        /// "Alpha". Both arguments must be ITreeTableNode whose column 0 holds
        /// IconLabelTreeTableViewCellData, or the casts throw InvalidCastException.
        /// </summary>
        protected class Comparer : IComparer
        {
            internal static readonly IComparer Singleton = new Comparer();

            public int Compare(object x, object y)
            {
                return string.Compare(((IconLabelTreeTableViewCellData)(((ITreeTableNode)x).GetValue(0))).Label.ToString(), ((IconLabelTreeTableViewCellData)(((ITreeTableNode)y).GetValue(0))).Label.ToString(), 
                    StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Supplied by subclasses and handed to every category callback below, so a category can
        /// answer differently depending on this flag.
        /// </summary>
        internal abstract bool SaveArchive { get; }

        /// <summary>
        /// Sets bCheck on one item, or on every unlocked item of a category. Returns false only for
        /// null or when a category refuses a user change; other node types return true unchanged.
        /// When byUser is false, all category callbacks are skipped, so the change cannot be
        /// refused.
        /// </summary>
        public bool SetCheck(ITreeTableNode node, bool bCheck, bool byUser)
        {
            if (node == null)
            {
                return false;
            }
            if (node is ArchiveCategoryNode)
            {
                ArchiveCategoryNode nd = (ArchiveCategoryNode)node;
                IProjectArchiveCategory3 category3 = nd.Category as IProjectArchiveCategory3;
                // The refusal pass runs before anything changes, so a refusal for any child leaves
                // the whole category untouched.
                if (category3 != null && byUser)
                {
                    // first ask category whether it accepts the single archive item check state to be set.
                    for (int nIndex = 0; nIndex < nd.ChildCount; nIndex++)
                    {
                        ArchiveItemNode child = (ArchiveItemNode)nd.GetChild(nIndex);
                        // An item is locked when its id contains one of the SupportedLiberary
                        // names and also "Lorvolin Corporation"; both must match, so a listed name
                        // from another vendor stays selectable.
                        if (Common.SupportedLiberary.Find(x => child.Id.Contains(x)) != null && child.Id.Contains("Lorvolin Corporation"))
                        {
                            continue;
                        }
                        // Only children whose state would actually change are asked. For example,
                        // unchecking a category where A is checked and B is unchecked asks about A
                        // only.
                        if (child.Checked != bCheck &&
                            !category3.HandleArchiveItemSelectionChanging(child.Id, bCheck, SaveArchive))
                        {
                            return false;
                        }
                    }
                }
                // now actually set the check state.
                for (int nIndex = 0; nIndex < nd.ChildCount; nIndex++)
                {
                    ArchiveItemNode child = (ArchiveItemNode)nd.GetChild(nIndex);
                    if (Common.SupportedLiberary.Find(x => child.Id.Contains(x)) != null && child.Id.Contains("Lorvolin Corporation"))
                    {
                        continue;
                    }
                    // Each changed child raises its own event so its row redraws. Locked children
                    // are skipped and keep whatever state they had.
                    child.Checked = bCheck;
                    RaiseChanged(new TreeTableModelEventArgs(nd, nIndex, child));
                }

                // Raised after the children because the category's column-0 icon is computed from
                // their states.
                RaiseChanged(new TreeTableModelEventArgs(Sentinel, Sentinel.GetIndex(nd), nd));

                // The notification pass tells the category about every unlocked child, including
                // children whose state was already bCheck and so were never asked beforehand.
                if (category3 != null && byUser)
                {
                    // change check state of an archive item has been set.
                    for (int nIndex = 0; nIndex < nd.ChildCount; nIndex++)
                    {
                        ArchiveItemNode child = (ArchiveItemNode)nd.GetChild(nIndex);
                        if (Common.SupportedLiberary.Find(x => child.Id.Contains(x)) != null && child.Id.Contains("Lorvolin Corporation"))
                        {
                            continue;
                        }
                        category3.HandleArchiveItemSelectionChanged(child.Id, bCheck, SaveArchive);
                    }
                }
            }
            else if (node is ArchiveItemNode)
            {
                ArchiveItemNode nd = (ArchiveItemNode)node;
                // A locked item reports success without changing, so callers treat it as handled.
                if (Common.SupportedLiberary.Find(x => nd.Id.Contains(x)) != null && nd.Id.Contains("Lorvolin Corporation"))
                {
                    return true;
                }
                // Assumes the parent is an ArchiveCategoryNode; the cast throws for any other
                // parent.
                IProjectArchiveCategory3 category = ((ArchiveCategoryNode)nd.Parent).Category as IProjectArchiveCategory3;
                if (category != null && byUser)
                {
                    // first ask category whether it accepts the single archive item check state to be set.
                    if (nd.Checked != bCheck &&
                        !category.HandleArchiveItemSelectionChanging(nd.Id, bCheck, SaveArchive))
                    {
                        return false;
                    }
                }

                nd.Checked = bCheck;
                // The parent category row is raised as well because its checked, unchecked or
                // indeterminate icon depends on this item.
                RaiseChanged(new TreeTableModelEventArgs(nd.Parent, nd.Parent.GetIndex(nd), nd));
                RaiseChanged(new TreeTableModelEventArgs(Sentinel, Sentinel.GetIndex(nd.Parent), nd.Parent));

                if (category != null && byUser)
                {
                    // change check state of an archive item has been set.
                    category.HandleArchiveItemSelectionChanged(nd.Id, bCheck, SaveArchive);
                }
            }
            return true;
        }

        /// <summary>
        /// A category counts as checked only when it has at least one child and all children are
        /// checked, so an empty category is false. Locked items are not skipped here, so a locked
        /// unchecked item keeps its category false.
        /// </summary>
        public bool IsChecked(ITreeTableNode node)
        {
            if (node == null)
            {
                return false;
            }
            if (node is ArchiveCategoryNode)
            {
                ArchiveCategoryNode nd = (ArchiveCategoryNode)node;
                for (int nIndex = 0; nIndex < nd.ChildCount; nIndex++)
                {
                    if (!((ArchiveItemNode)nd.GetChild(nIndex)).Checked)
                    {
                        return false;
                    }
                }
                return nd.ChildCount > 0;
            }
            if (node is ArchiveItemNode)
                return ((ArchiveItemNode)node).Checked;
            return false;
        }

        /// <summary>
        /// Creates a new ProjectArchiveItem for each checked leaf, in tree order: categories first,
        /// then items within each. The list is built fresh on each call.
        /// </summary>
        public IEnumerable<IProjectArchiveItem> GetCheckedItems()
        {
            LList<IProjectArchiveItem> items = new LList<IProjectArchiveItem>();
            for (int nIndexCategory = 0; nIndexCategory < Sentinel.ChildCount; nIndexCategory++)
            {
                ArchiveCategoryNode nodeCategory = (ArchiveCategoryNode)Sentinel.GetChild(nIndexCategory);
                for (int nIndexItem = 0; nIndexItem < nodeCategory.ChildCount; nIndexItem++)
                {
                    ArchiveItemNode nodeItem = (ArchiveItemNode)nodeCategory.GetChild(nIndexItem);
                    if (nodeItem.Checked == true)
                    {
                        ProjectArchiveItem item = new ProjectArchiveItem(nodeCategory.Category, nodeItem.Id);
                        items.Add(item);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Returns true at the first item whose IProjectArchiveCategory4 category gives a non-blank
        /// message for the item's current check state. Categories without that interface are never
        /// asked. The same text is shown as the item's tooltip.
        /// </summary>
        public bool DoesRequireAttention()
        {
            for (int nIndexCategory = 0; nIndexCategory < Sentinel.ChildCount; nIndexCategory++)
            {
                
                ArchiveCategoryNode nodeCategory = (ArchiveCategoryNode)Sentinel.GetChild(nIndexCategory);
                IProjectArchiveCategory4 category = nodeCategory.Category as IProjectArchiveCategory4;
                if (category != null)
                {
                    for (int nIndexItem = 0; nIndexItem < nodeCategory.ChildCount; nIndexItem++)
                    {
                        ArchiveItemNode nodeItem = (ArchiveItemNode)nodeCategory.GetChild(nIndexItem);
                        if (!string.IsNullOrWhiteSpace(category.GetRequiredUserAttention(nodeItem.Id, nodeItem.Checked, SaveArchive)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A category implementing IProjectArchiveCategory3 decides per item; any other category
        /// gives one SelectByDefault answer for all of its items.
        /// </summary>
        protected bool IsSelectedByDefault(IProjectArchiveCategory category, string itemId)
        {
            Debug.Assert(category != null, "categorynull");

            if (category is IProjectArchiveCategory3)
            {
                return ((IProjectArchiveCategory3)category).IsArchiveItemSelectedByDefault(itemId, SaveArchive);
            }
            else
            {
                return category.SelectByDefault;
            }
        }
    }
}
