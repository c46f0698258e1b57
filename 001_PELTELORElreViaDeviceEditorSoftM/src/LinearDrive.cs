using System;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Draws a linear axis: a rail from the start to the end position (the controller's limits
    /// once the application is logged in) with a carriage at the axis position.
    /// </summary>
    internal class LinearDrive : PictureBox
    {
        private double m_dPosition;
        private double m_dStart;
        private double m_dEnd;
        private double m_dStartAfterLogin;
        private double m_dEndAfterLogin;
        public bool bApplLoggedIn;

        public LinearDrive()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public double Position { get => m_dPosition; set { m_dPosition = value; Invalidate(); } }

        public double StartPosition { get => m_dStart; set { m_dStart = value; Invalidate(); } }

        public double EndPosition { get => m_dEnd; set { m_dEnd = value; Invalidate(); } }

        public double StartPositionAfterLogin { get => m_dStartAfterLogin; set { m_dStartAfterLogin = value; Invalidate(); } }

        public double EndPositionAfterLogin { get => m_dEndAfterLogin; set { m_dEndAfterLogin = value; Invalidate(); } }

        /// <summary>
        /// Where the carriage stands between start (0) and end (1), held to that range.
        /// </summary>
        public double Fraction
        {
            get
            {
                double start = bApplLoggedIn ? m_dStartAfterLogin : m_dStart;
                double end = bApplLoggedIn ? m_dEndAfterLogin : m_dEnd;
                if (end == start)
                    return 0;
                return Math.Max(0, Math.Min(1, (m_dPosition - start) / (end - start)));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int rail = Height / 2;
            e.Graphics.DrawLine(Pens.Black, 4, rail, Width - 4, rail);
            int x = 4 + (int)(Fraction * Math.Max(0, Width - 8));
            e.Graphics.FillRectangle(Brushes.Red, x - 4, rail - 8, 8, 16);
        }
    }
}
