// Stand-in for the host IDE platform: an item of the icon combo box: its text, icon and tag.
using System.Drawing;

namespace _3S.ElreVia.Controls.Controls
{
    public class IconComboBoxItem
    {
        public IconComboBoxItem(string text, Icon icon, object tag)
        {
            Text = text;
            Icon = icon;
            Tag = tag;
        }

        public string Text { get; }

        public Icon Icon { get; }

        public object Tag { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
