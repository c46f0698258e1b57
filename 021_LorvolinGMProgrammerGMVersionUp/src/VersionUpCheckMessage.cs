namespace Lorvolin.GMProgrammer.GMVersionUp
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Asks the user to confirm the version up. The message tells whether the main unit is among
    /// the units to update.
    /// </summary>
    public class VersionUpCheckMessage : Form
    {
        private Label messageLabel;
        private Button OK_Button;
        private Button Cancel_Button;

        public VersionUpCheckMessage(bool isUpdate)
        {
            this.InitializeComponent();
            // Replaces the label text set in InitializeComponent, so it must run after it;
            // isUpdate picks "MainUnitMessage" over "UnitMessage".
            this.messageLabel.Text = new ComponentResourceManager(typeof(VersionUpCheckMessage)).GetString(isUpdate ? "MainUnitMessage" : "UnitMessage");
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VersionUpCheckMessage));
            this.messageLabel = new Label();
            this.OK_Button = new Button();
            this.Cancel_Button = new Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // OK_Button
            // 
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.DialogResult = DialogResult.OK;
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.UseVisualStyleBackColor = true;
            // 
            // Cancel_Button
            // 
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.DialogResult = DialogResult.Cancel;
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // VersionUpCheckMessage
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.OK_Button;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionUpCheckMessage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
