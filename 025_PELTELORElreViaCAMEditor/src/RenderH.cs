/*
 * Picks per-cell brushes for drawing tree-table nodes: text is gray unless the model node reports
 * its column editable, and non-input cells of CAM table entries get a light-gray diagonal hatch.
 * Each call creates a new brush, which the caller must dispose.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Controls.Rendering;

namespace _3S.ElreVia.CAMEditor
{
    internal static class RenderH
    {
        public static Brush GetForeColorBrush(TreeTableViewNode node, int nColumnIndex)
        {
            // A direct cast, so a model node that doesn't implement ITreeModelNode throws instead
            // of falling back to a default color.
            ITreeModelNode modNode = (ITreeModelNode)node.View.GetModelNode(node);
            if (modNode.IsEditable(nColumnIndex))
            {
                return new SolidBrush(node.View.ForeColor);
            }
            else
            {
                return new SolidBrush(Color.Gray);
            }
        }

        public static Brush GetBackColorBrush(TreeTableViewNode node, int nColumnIndex)
        {
            CAMTableEntryNode modNode = node.View.GetModelNode(node) as CAMTableEntryNode;
            // Nodes that aren't CAM table entries get the plain transparent background.
            if (modNode == null || modNode.IsInputField(nColumnIndex))
            {
                return new SolidBrush(Color.Transparent);
            }
            else
            {
                return new HatchBrush(HatchStyle.BackwardDiagonal, Color.LightGray, Color.Transparent);
            }
        }
    }
}
