namespace Lorvolin.GMProgrammer.GMVersionUp
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Lists the updated units with their versions and the result of each.
    /// </summary>
    public class VersionUpCompleteDialog : Form
    {
        private Label messageLabel;
        private DataGridView resultGridView;
        private DataGridViewTextBoxColumn UnitName;
        private DataGridViewTextBoxColumn Number;
        private DataGridViewTextBoxColumn VersionBefore;
        private DataGridViewTextBoxColumn VersionAfter;
        private DataGridViewTextBoxColumn Result;
        private Button OK_Button;

        public VersionUpCompleteDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Replaces any earlier rows, one row per device in list order.
        /// </summary>
        public void SetStatus(List<DeviceInfo> deviceInfos)
        {
            this.resultGridView.Rows.Clear();
            foreach (DeviceInfo deviceInfo in deviceInfos)
            {
                // Values follow column order: name, product number, version before, version after,
                // result. Reordering the columns means changing this line.
                this.resultGridView.Rows.Add(deviceInfo.UnitName, deviceInfo.ProductNo, deviceInfo.ProductVersion, deviceInfo.UpdateVersion, deviceInfo.Result);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VersionUpCompleteDialog));
            this.messageLabel = new Label();
            this.resultGridView = new DataGridView();
            this.UnitName = new DataGridViewTextBoxColumn();
            this.Number = new DataGridViewTextBoxColumn();
            this.VersionBefore = new DataGridViewTextBoxColumn();
            this.VersionAfter = new DataGridViewTextBoxColumn();
            this.Result = new DataGridViewTextBoxColumn();
            this.OK_Button = new Button();
            ((ISupportInitialize)(this.resultGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // resultGridView
            // 
            resources.ApplyResources(this.resultGridView, "resultGridView");
            this.resultGridView.AllowUserToAddRows = false;
            this.resultGridView.AllowUserToDeleteRows = false;
            this.resultGridView.AllowUserToResizeRows = false;
            this.resultGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.resultGridView.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.resultGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.UnitName,
            this.Number,
            this.VersionBefore,
            this.VersionAfter,
            this.Result});
            this.resultGridView.Name = "resultGridView";
            this.resultGridView.ReadOnly = true;
            this.resultGridView.RowHeadersVisible = false;
            this.resultGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // columns
            // 
            resources.ApplyResources(this.UnitName, "UnitName");
            this.UnitName.Name = "UnitName";
            resources.ApplyResources(this.Number, "Number");
            this.Number.Name = "Number";
            resources.ApplyResources(this.VersionBefore, "VersionBefore");
            this.VersionBefore.Name = "VersionBefore";
            resources.ApplyResources(this.VersionAfter, "VersionAfter");
            this.VersionAfter.Name = "VersionAfter";
            resources.ApplyResources(this.Result, "Result");
            this.Result.Name = "Result";
            // 
            // OK_Button
            // 
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.DialogResult = DialogResult.OK;
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.UseVisualStyleBackColor = true;
            // 
            // VersionUpCompleteDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.OK_Button;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.OK_Button;
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.resultGridView);
            this.Controls.Add(this.messageLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionUpCompleteDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((ISupportInitialize)(this.resultGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
