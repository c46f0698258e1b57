/*
 * Represents one archive category as a top-level row that owns its item rows in the order they
 * were added. Column 0 shows the category name with an icon recomputed from the children's check
 * states on each call. The tooltip joins the children's non-blank attention messages. SaveArchive
 * is read from the owning model so child items can pass it to the category.
 */
using System;
using System.Diagnostics;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Utilities;
using System.Linq;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    internal class ArchiveCategoryNode : ITreeTableNode2
    {
        private AbstractArchiveModel model;
        private IProjectArchiveCategory category;
        /// <summary>
        /// Filled through AddItemNode and reordered only by SwapChildren. The order here is the
        /// display order and gives the index used by GetChild and in change events.
        /// </summary>
        private LList<ArchiveItemNode> childNodes = new LList<ArchiveItemNode>();

        internal ArchiveCategoryNode(AbstractArchiveModel model, IProjectArchiveCategory category)
        {
            Debug.Assert(model != null, "modelnull");
            Debug.Assert(category != null, "category");

            this.model = model;
            this.category = category;
        }
        
        public bool HasChildren { get { return ChildCount > 0; } }

        /// <summary>
        /// Returns null; AbstractArchiveModel locates category rows through its Sentinel instead.
        /// </summary>
        public ITreeTableNode Parent { get { return null; } }

        public int ChildCount { get { return childNodes.Count; } }

        public bool SaveArchive
        {
            get { return model.SaveArchive; }
        }

        internal IProjectArchiveCategory Category
        {
            get { return category; }
        }

        public ITreeTableNode GetChild(int nIndex)
        {
            return childNodes[nIndex];
        }

        public int GetIndex(ITreeTableNode node)
        {
            if (node is ArchiveItemNode)
                return childNodes.IndexOf((ArchiveItemNode)node);
            else
                return -1;
        }

        public object GetValue(int nColumnIndex)
        {
            switch (nColumnIndex)
            {
                case 0:
                    // The icon is indeterminate when checked and unchecked children are mixed,
                    // checked when all are checked, and unchecked otherwise. An empty category
                    // sets neither flag and shows unchecked. For example, three items with one
                    // checked show indeterminate.
                    bool bInCheck = false, bInUnCheck = false;

                    foreach (ArchiveItemNode itemNode in childNodes)
                    {
                        if (itemNode.Checked) bInCheck = true;
                        else bInUnCheck = true;
                    }
                    return new IconLabelTreeTableViewCellData((bInCheck && bInUnCheck) ? Common.IMAGEINDETERMINATE : (bInCheck ? Common.IMAGECHECKED : Common.IMAGEUNCHECKED), category.Name);
                default:
                    throw new System.ArgumentOutOfRangeException("nColumnIndex");
            }
        }

        public void SetValue(int nColumnIndex, object value)
        {
            throw new System.InvalidOperationException("This node is read-only.");
        }

        /// <summary>
        /// Swaps in place, so the two items trade indices.
        /// </summary>
        public void SwapChildren(int nIndex1, int nIndex2)
        {
            ArchiveItemNode itemTemp = childNodes[nIndex1];
            childNodes[nIndex1] = childNodes[nIndex2];
            childNodes[nIndex2] = itemTemp;
        }

        public string GetToolTipText(int nColumnIndex)
        {
            // Puts one line per child that has a message. The result is empty when no child has
            // one, which the renderer treats as no attention needed.
            return string.Join(Environment.NewLine, childNodes.Select(node => node.GetToolTipText(nColumnIndex)).Where(text => !string.IsNullOrWhiteSpace(text)));
        }

        public bool IsEditable(int nColumnIndex)
        {
            return false;
        }

        internal void AddItemNode(ArchiveItemNode itemNode)
        {
            Debug.Assert(itemNode != null, "itemNodenull");

            childNodes.Add(itemNode);
        }
    }
}
