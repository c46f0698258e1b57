using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GM.Main
{
    /// <summary>
    /// Splash screen shown by the Splasher on its own thread while the plug-ins are loaded.
    /// </summary>
    internal class SplashForm : Form
    {
        private readonly Label labelProfile = new Label { Dock = DockStyle.Bottom, Height = 20, BackColor = Color.Transparent };
        private readonly Label labelJob = new Label { Dock = DockStyle.Bottom, Height = 20, BackColor = Color.Transparent };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 12 };

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(480, 300);
            BackColor = Color.White;
            BackgroundImage = Resources.Splash_GM;
            BackgroundImageLayout = ImageLayout.Stretch;
            // Bottom-docked controls stack from the last added: the progress bar at the edge, the
            // profile above it, and the job on top.
            Controls.Add(labelJob);
            Controls.Add(labelProfile);
            Controls.Add(progressBar);
        }

        /// <summary>
        /// Shows the profile, the current job and the progress. Safe to call from any thread.
        /// </summary>
        public void SetStatusInfo(string profile, string currentJob, int completedJobs, int totalJobs)
        {
            if (InvokeRequired)
            {
                // Posted without waiting, so the caller's thread never blocks on the UI.
                BeginInvoke(new Action<string, string, int, int>(SetStatusInfo), profile, currentJob, completedJobs, totalJobs);
                return;
            }
            // A profile containing the product name resource switches the splash image. Nothing
            // switches it back.
            if (profile != null && profile.Contains(Resources.COMMON_PRODUCT_NAME_WELVAREX))
            {
                BackgroundImage = Resources.Splash_Welvarex;
            }
            labelProfile.Text = profile;
            labelJob.Text = currentJob;
            // The maximum is at least 1, so zero total jobs still works. The value is clamped: 7
            // of 5 shows 5, and -1 shows 0.
            progressBar.Maximum = Math.Max(totalJobs, 1);
            progressBar.Value = Math.Max(0, Math.Min(completedJobs, progressBar.Maximum));
        }
    }
}
