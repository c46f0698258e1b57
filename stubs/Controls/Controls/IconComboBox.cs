// Stand-in for the host IDE platform: a combo box whose items show an icon before their text.
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class IconComboBox : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                IconComboBoxItem item = Items[e.Index] as IconComboBoxItem;
                int x = e.Bounds.X;
                if (item?.Icon != null)
                {
                    e.Graphics.DrawIcon(item.Icon, new Rectangle(x, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height));
                    x += e.Bounds.Height + 2;
                }
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, new Point(x, e.Bounds.Y), e.ForeColor);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
