// Stand-in for the host IDE platform: the print preview of File > Print: the printed pages one below the other, and a button (or Escape) that closes it.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Host
{
    public class HostPrintPreviewDialog : Form
    {
        private readonly List<Bitmap> pages;

        public HostPrintPreviewDialog(List<Bitmap> pages)
        {
            this.pages = pages;
            Text = "Print Preview";
            Size = new Size(900, 850);
            StartPosition = FormStartPosition.CenterParent;
            var panel = new FlowLayoutPanel { Name = "pages", Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
            foreach (Bitmap page in pages)
            {
                panel.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
            }
            var close = new Button { Name = "close", Text = "Close", Dock = DockStyle.Top, DialogResult = DialogResult.Cancel };
            CancelButton = close;
            Controls.Add(panel);
            Controls.Add(close);
        }

        /// <summary>The printed pages, in their order.</summary>
        public Bitmap[] Pages => pages.ToArray();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                pages.ForEach(p => p.Dispose());
            }
            base.Dispose(disposing);
        }
    }
}
