using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public partial class GraphSetting
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphSetting));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.WarningPanal1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.manualmaster = new System.Windows.Forms.RadioButton();
            this.masterAutoSetting = new System.Windows.Forms.RadioButton();
            this.scaleInterval = new System.Windows.Forms.TextBox();
            this.okBtb = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.slavePositonGroup = new System.Windows.Forms.GroupBox();
            this.WarningPanal = new System.Windows.Forms.Panel();
            this.WarningLable = new System.Windows.Forms.Label();
            this.WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.scaleMin = new System.Windows.Forms.Label();
            this.scaleMax = new System.Windows.Forms.Label();
            this.slaveMin = new System.Windows.Forms.TextBox();
            this.manualslave = new System.Windows.Forms.RadioButton();
            this.slaveAutoSetting = new System.Windows.Forms.RadioButton();
            this.slaveMax = new System.Windows.Forms.TextBox();
            this.WarningLable1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.WarningPanal1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.slavePositonGroup.SuspendLayout();
            this.WarningPanal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).BeginInit();
            this.SuspendLayout();
            this.groupBox1.Controls.Add(this.WarningPanal1);
            this.groupBox1.Controls.Add(this.manualmaster);
            this.groupBox1.Controls.Add(this.masterAutoSetting);
            this.groupBox1.Controls.Add(this.scaleInterval);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.WarningPanal1, "WarningPanal1");
            this.WarningPanal1.Controls.Add(this.WarningLable1);
            this.WarningPanal1.Controls.Add(this.label1);
            this.WarningPanal1.Controls.Add(this.pictureBox1);
            this.WarningPanal1.Name = "WarningPanal1";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            resources.ApplyResources(this.manualmaster, "manualmaster");
            this.manualmaster.Name = "manualmaster";
            this.manualmaster.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.masterAutoSetting, "masterAutoSetting");
            this.masterAutoSetting.Checked = true;
            this.masterAutoSetting.Name = "masterAutoSetting";
            this.masterAutoSetting.TabStop = true;
            this.masterAutoSetting.UseVisualStyleBackColor = true;
            this.masterAutoSetting.CheckedChanged += new System.EventHandler(this.MasterAutoSetting_CheckedChanged);
            resources.ApplyResources(this.scaleInterval, "scaleInterval");
            this.scaleInterval.Name = "scaleInterval";
            this.scaleInterval.TabStop = false;
            this.scaleInterval.TextChanged += new System.EventHandler(this.ScaleInterval_TextChanged);
            this.scaleInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScaleInterval_KeyPress);
            resources.ApplyResources(this.okBtb, "okBtb");
            this.okBtb.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtb.Name = "okBtb";
            this.okBtb.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.slavePositonGroup.Controls.Add(this.WarningPanal);
            this.slavePositonGroup.Controls.Add(this.scaleMin);
            this.slavePositonGroup.Controls.Add(this.scaleMax);
            this.slavePositonGroup.Controls.Add(this.slaveMin);
            this.slavePositonGroup.Controls.Add(this.manualslave);
            this.slavePositonGroup.Controls.Add(this.slaveAutoSetting);
            this.slavePositonGroup.Controls.Add(this.slaveMax);
            resources.ApplyResources(this.slavePositonGroup, "slavePositonGroup");
            this.slavePositonGroup.Name = "slavePositonGroup";
            this.slavePositonGroup.TabStop = false;
            resources.ApplyResources(this.WarningPanal, "WarningPanal");
            this.WarningPanal.Controls.Add(this.WarningLable);
            this.WarningPanal.Controls.Add(this.WarningPictureBox);
            this.WarningPanal.Name = "WarningPanal";
            resources.ApplyResources(this.WarningLable, "WarningLable");
            this.WarningLable.Name = "WarningLable";
            resources.ApplyResources(this.WarningPictureBox, "WarningPictureBox");
            this.WarningPictureBox.Name = "WarningPictureBox";
            this.WarningPictureBox.TabStop = false;
            resources.ApplyResources(this.scaleMin, "scaleMin");
            this.scaleMin.Name = "scaleMin";
            resources.ApplyResources(this.scaleMax, "scaleMax");
            this.scaleMax.Name = "scaleMax";
            resources.ApplyResources(this.slaveMin, "slaveMin");
            this.slaveMin.Name = "slaveMin";
            this.slaveMin.TabStop = false;
            this.slaveMin.TextChanged += new System.EventHandler(this.ScaleInterval_TextChanged);
            this.slaveMin.KeyPress += new KeyPressEventHandler(this.SlaveManual_KeyPress);
            resources.ApplyResources(this.manualslave, "manualslave");
            this.manualslave.Name = "manualslave";
            this.manualslave.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.slaveAutoSetting, "slaveAutoSetting");
            this.slaveAutoSetting.Checked = true;
            this.slaveAutoSetting.Name = "slaveAutoSetting";
            this.slaveAutoSetting.TabStop = true;
            this.slaveAutoSetting.UseVisualStyleBackColor = true;
            this.slaveAutoSetting.CheckedChanged += new System.EventHandler(this.MasterAutoSetting_CheckedChanged);
            resources.ApplyResources(this.slaveMax, "slaveMax");
            this.slaveMax.Name = "slaveMax";
            this.slaveMax.TabStop = false;
            this.slaveMax.TextChanged += new System.EventHandler(this.ScaleInterval_TextChanged);
            this.slaveMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SlaveManual_KeyPress);
            resources.ApplyResources(this.WarningLable1, "WarningLable1");
            this.WarningLable1.Name = "WarningLable1";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.slavePositonGroup);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtb);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphSetting";
            this.ShowIcon = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.WarningPanal1.ResumeLayout(false);
            this.WarningPanal1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.slavePositonGroup.ResumeLayout(false);
            this.slavePositonGroup.PerformLayout();
            this.WarningPanal.ResumeLayout(false);
            this.WarningPanal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #region VARIABLE
        private IContainer components = null;
        private GroupBox groupBox1;
        private Button okBtb;
        private Button cancelBtn;
        private GroupBox slavePositonGroup;
        private TextBox slaveMax;
        private RadioButton masterAutoSetting;
        private RadioButton manualmaster;
        private RadioButton manualslave;
        private RadioButton slaveAutoSetting;
        private TextBox scaleInterval;
        private TextBox slaveMin;
        private Label scaleMin;
        private Label scaleMax;
        private Label WarningLable;
        private Panel WarningPanal;
        private PictureBox WarningPictureBox;
        private Panel WarningPanal1;
        private Label label1;
        private PictureBox pictureBox1;
        private Label WarningLable1;
        #endregion
    }
}
