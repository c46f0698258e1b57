namespace Lorvolin.GMProgrammer.GMVersionUp
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Shown modal while the firmware is sent and the controller updates its units. The version up
    /// dialog closes it when the work is over; the user cannot.
    /// </summary>
    public class VersionUpExcuteSplash : Form
    {
        private ComponentResourceManager resources;
        private Label messageLabel;
        private ProgressBar progressBar;

        public VersionUpExcuteSplash()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the download stage (false) or the update stage (true).
        /// </summary>
        public void SetLable(bool isUpdating)
        {
            this.messageLabel.Text = this.resources.GetString(isUpdating ? "UpdatingText" : "DownloadingText");
        }

        private void InitializeComponent()
        {
            this.resources = new ComponentResourceManager(typeof(VersionUpExcuteSplash));
            this.messageLabel = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // progressBar
            // 
            this.resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = ProgressBarStyle.Marquee;
            // 
            // VersionUpExcuteSplash
            // 
            this.resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "VersionUpExcuteSplash";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
