/*
 * Represents one archive item as a leaf row under its category, holding the item id and its check
 * state. Column 0 takes the display name from the parent's category and chooses an icon from the
 * check state. Locked items, whose id contains a SupportedLiberary name and the fixed vendor
 * string, get the disabled icon. The tooltip is the attention message an IProjectArchiveCategory4
 * category gives for the current state.
 */
using _3S.ElreVia.Controls.Controls;
using System.Diagnostics;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Utilities;
using System;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    internal class ArchiveItemNode : ITreeTableNode2
    {
        private ArchiveCategoryNode parentNode;
        private string stId;
        /// <summary>
        /// Starts unchecked. AbstractArchiveModel.SetCheck changes it through Checked and raises
        /// the change events itself, since this setter raises none.
        /// </summary>
        private bool bChecked = false;

        internal ArchiveItemNode(ArchiveCategoryNode parentNode, string stId)
        {
            Debug.Assert(parentNode != null, "parentNodeNull");
            Debug.Assert(stId != null, "stIdNull");
            this.parentNode = parentNode;
            this.stId = stId;
        }

        public bool HasChildren { get { return false; } }

        public int ChildCount { get { return 0; } }

        public ITreeTableNode Parent { get { return parentNode; } }

        internal string Id { get { return stId; } }

        internal bool Checked 
        {
            get { return bChecked; }
            set { bChecked = value; }
        }

        public ITreeTableNode GetChild(int nIndex)
        {
            throw new System.ArgumentOutOfRangeException("nIndex");
        }

        public int GetIndex(ITreeTableNode node)
        {
            return -1;
        }
        public object GetValue(int nColumnIndex)
        {
            switch (nColumnIndex)
            {
                case 0:
                    string label = parentNode.Category.GetArchiveItemDisplayName(stId);
                    // The lock test comes before the state test, so a locked item shows the
                    // disabled icon even when bChecked is true.
                    if (Common.SupportedLiberary.Find(x => stId.Contains(x)) != null && stId.Contains("Lorvolin Corporation"))
                        return new IconLabelTreeTableViewCellData(Common.IMAGEDISABLEDUNCHECKED, label);
                    return new IconLabelTreeTableViewCellData(bChecked ? Common.IMAGECHECKED : Common.IMAGEUNCHECKED, label);
                default:
                    throw new System.ArgumentOutOfRangeException("nColumnIndex");
            }
        }

        public bool IsEditable(int nColumnIndex)
        {
            return false;
        }

        public void SetValue(int nColumnIndex, object value)
        {
            throw new System.InvalidOperationException("This node is read-only.");
        }

        public void SwapChildren(int nIndex1, int nIndex2)
        {
            throw new System.ArgumentOutOfRangeException("nIndex1");
        }

        public string GetToolTipText(int nColumnIndex)
        {
            if (parentNode.Category is IProjectArchiveCategory4)
            {
                // Passes the current check state, so the message can differ after each toggle.
                // Other categories return null.
                return ((IProjectArchiveCategory4)parentNode.Category).GetRequiredUserAttention(stId, bChecked, parentNode.SaveArchive);
            }
            return null;
        }
    }
}
