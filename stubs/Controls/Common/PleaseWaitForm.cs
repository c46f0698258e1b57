// Stand-in for the host IDE platform: the small "please wait" window shown while the program loads.
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Common
{
    public class PleaseWaitForm : Form
    {
        public PleaseWaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            Size = new Size(320, 90);
            Text = Application.ProductName;
            Controls.Add(new Label { Text = "Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
