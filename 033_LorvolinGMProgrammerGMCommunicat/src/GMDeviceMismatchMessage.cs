/*
 * Shows a dialog comparing the firmware version on the target device with the version in the
 * project settings, both taken from a TargetMismatchException2, and offers a version-up command or
 * a project conversion. TargetMismatchMessageSetting must be called before the form is shown; it
 * picks which message lines are visible and whether the convert button can be used. Each button
 * closes the form before it runs its command through the engine's command manager.
 */
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core;
using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.Core.Commands;

namespace Lorvolin.GMProgrammer.GMCommunicationSetting
{
    /// <summary>
    /// Device Mistach Message 
    /// </summary>
    public class GMDeviceMismatchMessage : Form
    {
        /// <summary>
        /// Init 
        /// </summary>
        public GMDeviceMismatchMessage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// target device not matching settings message 
        /// </summary>
        /// <param name="ex"></param>
        public void TargetMismatchMessageSetting(TargetMismatchException2 ex)
        {
            // DeviceId is the connected target and DeviceIdSettings is the project setting; both
            // strings go to System.Version, which throws if either is not a valid dotted version.
            string targetID = ex.DeviceId.Version;
            string deviceID = ex.DeviceIdSettings.Version;
            Version firmwareVersion = new Version(targetID);
            Version projectVersion = new Version(deviceID);
            if (firmwareVersion.CompareTo(projectVersion) < 0)
            {
                this.msg1Line1.Visible = true;
                this.msg1Line2.Visible = true;
                this.msg2Line1.Visible = false;
                this.msg2Line2.Visible = false;
                this.msg2Line3.Visible = false;
                // An older firmware shows only the first message, and project conversion is not
                // offered.
                this.procovert.Visible = false;
            }
            else if (firmwareVersion.CompareTo(projectVersion) > 0)
            {
                this.msg1Line1.Visible = false;
                this.msg1Line2.Visible = false;
                this.msg2Line1.Visible = true;
                this.msg2Line2.Visible = true;
                this.msg2Line3.Visible = true;
                this.procovert.Visible = true;
                // The convert button is shown for newer firmware, but it is enabled only when the
                // project environment command has arguments to run.
                this.procovert.Enabled = this.ProjectCovertCheck();
            }
            // Equal versions skip both branches, so only these two labels are updated and
            // visibility stays as InitializeComponent left it.
            this.projectVersion.Text = deviceID;
            this.firmwareVersion.Text = targetID;
        }

        /// <summary>
        /// Check the project if can convert.
        /// </summary>
        /// <returns></returns>
        private bool ProjectCovertCheck()
        {
            ICommandManager9 commandManager9 = _3S.ElreVia.Core.SystemInstances.Engine.CommandManager as ICommandManager9;
            // Without an ICommandManager9, conversion is reported as unavailable.
            if (commandManager9 == null)
            {
                return false;
            }
            ICustomizedStandardCommand customizedStandardCommand = commandManager9.GetCustomizedCommand(GMProgrammerGuidDefine.GUIDPROJECTENVIRONMENT) as ICustomizedStandardCommand;
            IStandardCommand standCommand = commandManager9.GetCommand(GMProgrammerGuidDefine.GUIDPROJECTENVIRONMENT) as IStandardCommand;
            // Passing true asks for batch arguments; an empty array means there is nothing to
            // convert.
            string[] commandBatchArguments = customizedStandardCommand.CreateBatchArguments(true, standCommand);
            return commandBatchArguments.Length != 0;
        }

        /// <summary>
        /// Version up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VerupClick(object sender, EventArgs e)
        {
            // The form closes first, and the version-up command then runs with its default batch
            // arguments.
            this.Close();
            IStandardCommand standardCommand = _3S.ElreVia.Core.SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDVERSIONUPCOMMAND) as IStandardCommand;
            ((ICommand)standardCommand).ExecuteBatch(standardCommand.CreateBatchArguments());
        }
        
        /// <summary>
        /// Project covert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProCovertClick(object sender, EventArgs e)
        {
            // Closes even when the command manager lacks ICommandManager9, in which case no
            // conversion runs.
            this.Close();
            ICommandManager9 commandManager9 = _3S.ElreVia.Core.SystemInstances.Engine.CommandManager as ICommandManager9;
            if (commandManager9 == null)
            {
                return;
            }
            ICustomizedStandardCommand customizedStandardCommand = commandManager9.GetCustomizedCommand(GMProgrammerGuidDefine.GUIDPROJECTENVIRONMENT) as ICustomizedStandardCommand;
            IStandardCommand standCommand = commandManager9.GetCommand(GMProgrammerGuidDefine.GUIDPROJECTENVIRONMENT) as IStandardCommand;
            // Runs the project environment command through its customized form, passing the
            // standard command and its default arguments.
            customizedStandardCommand.ExecuteBatch(standCommand.CreateBatchArguments(), standCommand);
        }

        /// <summary>
        /// Cancle and close 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancleClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMDeviceMismatchMessage));
            this.cancle = new System.Windows.Forms.Button();
            this.procovert = new System.Windows.Forms.Button();
            this.verup = new System.Windows.Forms.Button();
            this.projectVersionLb = new System.Windows.Forms.Label();
            this.firmwareVersionLb = new System.Windows.Forms.Label();
            this.projectVersion = new System.Windows.Forms.Label();
            this.firmwareVersion = new System.Windows.Forms.Label();
            this.msg1Line1 = new System.Windows.Forms.Label();
            this.msg1Line2 = new System.Windows.Forms.Label();
            this.msg2Line1 = new System.Windows.Forms.Label();
            this.msg2Line2 = new System.Windows.Forms.Label();
            this.msg2Line3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cancle
            // 
            resources.ApplyResources(this.cancle, "cancle");
            this.cancle.Name = "cancle";
            this.cancle.UseVisualStyleBackColor = true;
            this.cancle.Click += new System.EventHandler(this.CancleClick);
            // 
            // procovert
            // 
            resources.ApplyResources(this.procovert, "procovert");
            this.procovert.Name = "procovert";
            this.procovert.UseVisualStyleBackColor = true;
            this.procovert.Click += new System.EventHandler(this.ProCovertClick);
            // 
            // verup
            // 
            resources.ApplyResources(this.verup, "verup");
            this.verup.Name = "verup";
            this.verup.UseVisualStyleBackColor = true;
            this.verup.Click += new System.EventHandler(this.VerupClick);
            // 
            // projectVersionLb
            // 
            resources.ApplyResources(this.projectVersionLb, "projectVersionLb");
            this.projectVersionLb.Name = "projectVersionLb";
            // 
            // firmwareVersionLb
            // 
            resources.ApplyResources(this.firmwareVersionLb, "firmwareVersionLb");
            this.firmwareVersionLb.Name = "firmwareVersionLb";
            // 
            // projectVersion
            // 
            resources.ApplyResources(this.projectVersion, "projectVersion");
            this.projectVersion.Name = "projectVersion";
            // 
            // firmwareVersion
            // 
            resources.ApplyResources(this.firmwareVersion, "firmwareVersion");
            this.firmwareVersion.Name = "firmwareVersion";
            // 
            // msg1Line1
            // 
            resources.ApplyResources(this.msg1Line1, "msg1Line1");
            this.msg1Line1.Name = "msg1Line1";
            // 
            // msg1Line2
            // 
            resources.ApplyResources(this.msg1Line2, "msg1Line2");
            this.msg1Line2.Name = "msg1Line2";
            // 
            // msg2Line1
            // 
            resources.ApplyResources(this.msg2Line1, "msg2Line1");
            this.msg2Line1.Name = "msg2Line1";
            // 
            // msg2Line2
            // 
            resources.ApplyResources(this.msg2Line2, "msg2Line2");
            this.msg2Line2.Name = "msg2Line2";
            // 
            // msg2Line3
            // 
            resources.ApplyResources(this.msg2Line3, "msg2Line3");
            this.msg2Line3.Name = "msg2Line3";
            // 
            // GMDeviceMismatchMessage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.msg2Line3);
            this.Controls.Add(this.firmwareVersion);
            this.Controls.Add(this.projectVersion);
            this.Controls.Add(this.firmwareVersionLb);
            this.Controls.Add(this.projectVersionLb);
            this.Controls.Add(this.verup);
            this.Controls.Add(this.procovert);
            this.Controls.Add(this.cancle);
            this.Controls.Add(this.msg2Line1);
            this.Controls.Add(this.msg1Line1);
            this.Controls.Add(this.msg2Line2);
            this.Controls.Add(this.msg1Line2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMDeviceMismatchMessage";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cancle;
        /// <summary>
        /// Shown only when the firmware is newer than the project; enabled by ProjectCovertCheck.
        /// </summary>
        private System.Windows.Forms.Button procovert;
        private System.Windows.Forms.Button verup;
        private System.Windows.Forms.Label projectVersionLb;
        private System.Windows.Forms.Label firmwareVersionLb;
        private System.Windows.Forms.Label projectVersion;
        private System.Windows.Forms.Label firmwareVersion;
        /// <summary>
        /// msg1 lines are for firmware older than the project; msg2 lines are for firmware newer
        /// than the project.
        /// </summary>
        private System.Windows.Forms.Label msg1Line1;
        private System.Windows.Forms.Label msg1Line2;
        private System.Windows.Forms.Label msg2Line1;
        private System.Windows.Forms.Label msg2Line2;
        private System.Windows.Forms.Label msg2Line3;
    }
}
