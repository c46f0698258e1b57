// Stand-in for the host IDE platform: a group box whose header collapses it to the header's height and expands it again.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class ExpandableGroupBox : GroupBox
    {
        private const int HeaderHeight = 20;
        private readonly ToolTip toolTip = new ToolTip();
        private bool collapsed;
        private string headerTooltip;

        public event EventHandler AfterExpand;

        public event EventHandler AfterCollapse;

        public bool Collapsible { get; set; }

        public int ExpandedHeight { get; set; }

        public string HeaderTooltip
        {
            get { return headerTooltip; }
            set { headerTooltip = value; toolTip.SetToolTip(this, value); }
        }

        /// <summary>
        /// A collapsed box is as high as its header and hides its controls.
        /// </summary>
        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                if (value == collapsed || (value && !Collapsible))
                {
                    return;
                }
                if (value)
                {
                    ExpandedHeight = Height;
                }
                collapsed = value;
                foreach (Control control in Controls)
                {
                    control.Visible = !value;
                }
                Height = value ? HeaderHeight : Math.Max(ExpandedHeight, HeaderHeight);
                (value ? AfterCollapse : AfterExpand)?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < HeaderHeight)
            {
                Collapsed = !Collapsed;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Collapsible)
            {
                TextRenderer.DrawText(e.Graphics, collapsed ? "+" : "-", Font, new Point(Width - 16, 0), ForeColor);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
