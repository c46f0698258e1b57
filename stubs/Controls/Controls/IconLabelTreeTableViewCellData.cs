// Stand-in for the host IDE platform: a tree table cell showing an icon and a label.

namespace _3S.ElreVia.Controls.Controls
{
    public class IconLabelTreeTableViewCellData
    {
        public IconLabelTreeTableViewCellData(int imageIndex, object label)
        {
            ImageIndex = imageIndex;
            Label = label;
        }

        public IconLabelTreeTableViewCellData(System.Drawing.Image image, object label)
        {
            ImageIndex = -1;
            Image = image;
            Label = label;
        }

        public int ImageIndex { get; }

        public System.Drawing.Image Image { get; }

        public object Label { get; }
    }
}
