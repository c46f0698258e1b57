/*
 * Draws archive tree rows. A row with a non-blank tooltip gets a fixed color, a locked item gets
 * the read-only color, and every other row uses the base renderer's color.
 */
using _3S.ElreVia.Controls.Controls;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    internal class ArchiveTreeTableViewRenderer : IconLabelTreeTableViewRenderer
    {
        public static readonly ArchiveTreeTableViewRenderer Instance = new ArchiveTreeTableViewRenderer();

        ArchiveTreeTableViewRenderer() : base(false)
        {
        }

        protected override Brush GetForeColorBrush(TreeTableViewNode node, int nColumnIndex)
        {
            // The attention test runs first, so a locked item that also has a message gets the
            // attention color. A new brush is created on each call.
            if (!string.IsNullOrWhiteSpace((node.View.GetModelNode(node) as ITreeTableNode2)?.GetToolTipText(nColumnIndex)))
            {
                return new SolidBrush(Color.FromArgb(169, 68, 66));
            }
            else if (node.View.GetModelNode(node) is ArchiveItemNode itemNode)
            {
                if(Common.SupportedLiberary.Find(x => itemNode.Id.Contains(x)) != null && itemNode.Id.Contains("Lorvolin Corporation"))
                {
                    return GetReadOnlyForeColorBrush(node, nColumnIndex);
                }
            }
            return base.GetForeColorBrush(node, nColumnIndex);
        }
    }
}
