/*
 * Paints a rotary axis as a disc with a pointer. Each property setter invalidates the control, so
 * it repaints. bApplLoggedIn chooses which period the angle uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Draws a rotary axis: a disc with a pointer at the axis position within its period (the
    /// controller's period once the application is logged in).
    /// </summary>
    internal class RotaryDrive : PictureBox
    {
        private double m_dPosition;
        private double m_dPeriod;
        private double m_dPeriodAfterLogin;
        public bool bApplLoggedIn;

        public RotaryDrive()
        {
            // Turns on double buffering and user painting, and redraws on resize so the disc stays
            // centred.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public double Position { get => m_dPosition; set { m_dPosition = value; Invalidate(); } }

        public double Period { get => m_dPeriod; set { m_dPeriod = value; Invalidate(); } }

        public double PeriodAfterLogin { get => m_dPeriodAfterLogin; set { m_dPeriodAfterLogin = value; Invalidate(); } }

        /// <summary>
        /// The pointer's angle in degrees, clockwise from the top.
        /// </summary>
        public double Angle
        {
            get
            {
                double period = bApplLoggedIn ? m_dPeriodAfterLogin : m_dPeriod;
                // A period of zero or less keeps the pointer at the top.
                if (period <= 0)
                    return 0;
                // C#'s % keeps the sign of the position. With a period of 360, a position of -90
                // gives -0.25, which becomes 0.75, or 270°. A position of 450 gives 0.25, or 90°.
                double fraction = (m_dPosition % period) / period;
                return (fraction < 0 ? fraction + 1 : fraction) * 360.0;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The disc uses the smaller side minus a 4-pixel margin, and the size is never
            // negative.
            int size = Math.Max(0, Math.Min(Width, Height) - 4);
            var disc = new Rectangle((Width - size) / 2, (Height - size) / 2, size, size);
            e.Graphics.DrawEllipse(Pens.Black, disc);
            // Screen angle 0 points right and y grows downward. Subtracting 90 puts 0° at the top
            // and makes angles grow clockwise.
            double radians = (Angle - 90) * Math.PI / 180.0;
            var centre = new PointF(disc.X + size / 2f, disc.Y + size / 2f);
            e.Graphics.DrawLine(Pens.Red, centre, new PointF(centre.X + (float)(Math.Cos(radians) * size / 2), centre.Y + (float)(Math.Sin(radians) * size / 2)));
        }
    }
}
