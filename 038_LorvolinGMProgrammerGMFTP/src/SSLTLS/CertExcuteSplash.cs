/*
 * A modal wait form with a marquee progress bar and two captions, one for transferring files and
 * one for applying them to the device. SetLable keeps exactly one caption visible, and the owner
 * shows the form with ShowDialog and closes it once the background work is done.
 */
namespace Lorvolin.GMProgrammer.GMFTP.SSLTLS
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    // Form that displayed in a scene where Setting processing is done in the back.
    public class CertExcuteSplash : Form
    {
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox;
        private Label FileDowmload_Lable;
        private Label UpdateExcute_Lable;

        public CertExcuteSplash()
        {
            this.InitializeComponent();
        }

        // Exchanges the description to display during file transfer and during application to device.
        public void SetLable(bool isupdate)
        {
            // true shows the applying caption and false shows the transfer caption, so after any
            // call exactly one of the two is visible.
            if (isupdate)
            {
                this.UpdateExcute_Lable.Visible = true;
                this.FileDowmload_Lable.Visible = false;
            }
            else
            {
                this.UpdateExcute_Lable.Visible = false;
                this.FileDowmload_Lable.Visible = true;
            }
        }

        // This event occurs on forms loading. 
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // On each load the form is activated, selected and brought to the front, then centred
            // on the screen.
            base.Activate();
            base.Select();

            // Forcing to foreground.
            base.BringToFront();

            base.CenterToScreen();
        }

        #region Windows Forms        
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        // Do not modify
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CertExcuteSplash));
            this.progressBar = new ProgressBar();
            this.panel1 = new Panel();
            this.FileDowmload_Lable = new Label();
            this.UpdateExcute_Lable = new Label();
            this.pictureBox = new PictureBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox).BeginInit();
            this.SuspendLayout();

            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.MarqueeAnimationSpeed = 50;
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.UseWaitCursor = true;

            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.FileDowmload_Lable);
            this.panel1.Controls.Add(this.UpdateExcute_Lable);
            this.panel1.Controls.Add(this.progressBar);
            this.panel1.Controls.Add(this.pictureBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.UseWaitCursor = true;

            // 
            // FileDowmload_Lable
            // 
            resources.ApplyResources(this.FileDowmload_Lable, "FileDowmload_Lable");
            this.FileDowmload_Lable.Name = "FileDowmload_Lable";
            this.FileDowmload_Lable.UseWaitCursor = true;

            // 
            // UpdateExcute_Lable
            // 
            resources.ApplyResources(this.UpdateExcute_Lable, "UpdateExcute_Lable");
            this.UpdateExcute_Lable.Name = "UpdateExcute_Lable";
            this.UpdateExcute_Lable.UseWaitCursor = true;

            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            this.pictureBox.UseWaitCursor = true;

            // 
            // CertExcuteSplash
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CertExcuteSplash";
            this.ShowIcon = false;
            this.UseWaitCursor = true;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.pictureBox).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
