namespace Lorvolin.GMProgrammer.GMInitialConfiguration
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.DeviceEditor;

    using _3S.ElreVia.DeviceObject;
    using _3S.ElreVia.Core.Commands;

    public partial class InitialConfigPage
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネントデザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialConfigPage));
            this.label1 = new System.Windows.Forms.Label();
            this.cobDecimalPlaces = new System.Windows.Forms.ComboBox();
            this.chkNoHomingRequiredAxis = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cobDecimalPlaces
            // 
            this.cobDecimalPlaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobDecimalPlaces.FormattingEnabled = true;
            resources.ApplyResources(this.cobDecimalPlaces, "cobDecimalPlaces");
            this.cobDecimalPlaces.Name = "cobDecimalPlaces";
            // 
            // chkNoHomingRequiredAxis
            // 
            resources.ApplyResources(this.chkNoHomingRequiredAxis, "chkNoHomingRequiredAxis");
            this.chkNoHomingRequiredAxis.Name = "chkNoHomingRequiredAxis";
            this.chkNoHomingRequiredAxis.UseVisualStyleBackColor = true;
            // 
            // InitialConfigPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkNoHomingRequiredAxis);
            this.Controls.Add(this.cobDecimalPlaces);
            this.Controls.Add(this.label1);
            this.Name = "InitialConfigPage";
            this.Load += new System.EventHandler(this.InitialConfigPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private ComboBox cobDecimalPlaces;
        private CheckBox chkNoHomingRequiredAxis;

    }
}
