namespace _3S.ElreVia.AxisGroupEditor
{
    partial class AxisGroupEditor
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisGroupEditor));
            this.m_egbAxisMapping = new _3S.ElreVia.Controls.Controls.ExpandableGroupBox();
            this.m_mappingLayout = new System.Windows.Forms.TableLayoutPanel();
            this.m_gpToolMapping = new System.Windows.Forms.GroupBox();
            this.m_mappingTool = new Mapping();
            this.m_gpMainMapping = new System.Windows.Forms.GroupBox();
            this.m_mappingMain = new Mapping();
            this.m_egbMainKinematics = new _3S.ElreVia.Controls.Controls.ExpandableGroupBox();
            this.m_btChangeMainKinematics = new System.Windows.Forms.Button();
            this.m_btSelectMainKinematics = new System.Windows.Forms.Button();
            this.m_layout = new System.Windows.Forms.TableLayoutPanel();
            this.m_egbOnline = new _3S.ElreVia.Controls.Controls.ExpandableGroupBox();
            this.m_online = new OnlineControl();
            this.m_egbToolKinematics = new _3S.ElreVia.Controls.Controls.ExpandableGroupBox();
            this.m_btChangeToolKinematics = new System.Windows.Forms.Button();
            this.m_btSelectToolKinematics = new System.Windows.Forms.Button();
            this.m_egbTasks = new _3S.ElreVia.Controls.Controls.ExpandableGroupBox();
            this.m_taskConfig = new TaskConfig();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_egbAxisMapping.SuspendLayout();
            this.m_mappingLayout.SuspendLayout();
            this.m_gpToolMapping.SuspendLayout();
            this.m_gpMainMapping.SuspendLayout();
            this.m_egbMainKinematics.SuspendLayout();
            this.m_layout.SuspendLayout();
            this.m_egbOnline.SuspendLayout();
            this.m_egbToolKinematics.SuspendLayout();
            this.m_egbTasks.SuspendLayout();
            this.m_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_egbAxisMapping
            // 
            this.m_egbAxisMapping.BackColor = System.Drawing.Color.Transparent;
            this.m_egbAxisMapping.Collapsible = true;
            this.m_egbAxisMapping.Controls.Add(this.m_mappingLayout);
            resources.ApplyResources(this.m_egbAxisMapping, "m_egbAxisMapping");
            this.m_egbAxisMapping.ExpandedHeight = 65;
            this.m_egbAxisMapping.HeaderTooltip = null;
            this.m_egbAxisMapping.Name = "m_egbAxisMapping";
            this.m_egbAxisMapping.AfterExpand += new System.EventHandler(this.m_egb_UpdateHeight);
            this.m_egbAxisMapping.AfterCollapse += new System.EventHandler(this.m_egb_UpdateHeight);
            // 
            // m_mappingLayout
            // 
            resources.ApplyResources(this.m_mappingLayout, "m_mappingLayout");
            this.m_mappingLayout.Controls.Add(this.m_gpToolMapping, 1, 0);
            this.m_mappingLayout.Controls.Add(this.m_gpMainMapping, 0, 0);
            this.m_mappingLayout.Name = "m_mappingLayout";
            // 
            // m_gpToolMapping
            // 
            resources.ApplyResources(this.m_gpToolMapping, "m_gpToolMapping");
            this.m_gpToolMapping.Controls.Add(this.m_mappingTool);
            this.m_gpToolMapping.Name = "m_gpToolMapping";
            this.m_gpToolMapping.TabStop = false;
            // 
            // m_mappingTool
            // 
            resources.ApplyResources(this.m_mappingTool, "m_mappingTool");
            this.m_mappingTool.BackColor = System.Drawing.SystemColors.Window;
            this.m_mappingTool.Name = "m_mappingTool";
            this.m_mappingTool.ConfigChanged += new System.EventHandler(this.OnConfigChanged);
            // 
            // m_gpMainMapping
            // 
            resources.ApplyResources(this.m_gpMainMapping, "m_gpMainMapping");
            this.m_gpMainMapping.Controls.Add(this.m_mappingMain);
            this.m_gpMainMapping.Name = "m_gpMainMapping";
            this.m_gpMainMapping.TabStop = false;
            // 
            // m_mappingMain
            // 
            resources.ApplyResources(this.m_mappingMain, "m_mappingMain");
            this.m_mappingMain.BackColor = System.Drawing.SystemColors.Window;
            this.m_mappingMain.Name = "m_mappingMain";
            this.m_mappingMain.ConfigChanged += new System.EventHandler(this.OnConfigChanged);
            // 
            // m_egbMainKinematics
            // 
            resources.ApplyResources(this.m_egbMainKinematics, "m_egbMainKinematics");
            this.m_egbMainKinematics.BackColor = System.Drawing.Color.Transparent;
            this.m_egbMainKinematics.Collapsible = true;
            this.m_egbMainKinematics.Controls.Add(this.m_btChangeMainKinematics);
            this.m_egbMainKinematics.Controls.Add(this.m_btSelectMainKinematics);
            this.m_egbMainKinematics.ExpandedHeight = 48;
            this.m_egbMainKinematics.HeaderTooltip = null;
            this.m_egbMainKinematics.Name = "m_egbMainKinematics";
            this.m_egbMainKinematics.AfterExpand += new System.EventHandler(this.m_egbMainKinematics_AfterExpand);
            this.m_egbMainKinematics.AfterCollapse += new System.EventHandler(this.m_egb_UpdateHeight);
            // 
            // m_btChangeMainKinematics
            // 
            resources.ApplyResources(this.m_btChangeMainKinematics, "m_btChangeMainKinematics");
            this.m_btChangeMainKinematics.BackColor = System.Drawing.SystemColors.Control;
            this.m_btChangeMainKinematics.Name = "m_btChangeMainKinematics";
            this.m_btChangeMainKinematics.UseVisualStyleBackColor = false;
            this.m_btChangeMainKinematics.Click += new System.EventHandler(this.m_btSelectMainKinematics_Click);
            // 
            // m_btSelectMainKinematics
            // 
            this.m_btSelectMainKinematics.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_btSelectMainKinematics, "m_btSelectMainKinematics");
            this.m_btSelectMainKinematics.Name = "m_btSelectMainKinematics";
            this.m_btSelectMainKinematics.UseVisualStyleBackColor = false;
            this.m_btSelectMainKinematics.Click += new System.EventHandler(this.m_btSelectMainKinematics_Click);
            // 
            // m_layout
            // 
            resources.ApplyResources(this.m_layout, "m_layout");
            this.m_layout.BackColor = System.Drawing.SystemColors.Window;
            this.m_layout.Controls.Add(this.m_egbOnline, 0, 0);
            this.m_layout.Controls.Add(this.m_egbMainKinematics, 0, 1);
            this.m_layout.Controls.Add(this.m_egbToolKinematics, 0, 2);
            this.m_layout.Controls.Add(this.m_egbAxisMapping, 0, 3);
            this.m_layout.Controls.Add(this.m_egbTasks, 0, 4);
            this.m_layout.Name = "m_layout";
            // 
            // m_egbOnline
            // 
            resources.ApplyResources(this.m_egbOnline, "m_egbOnline");
            this.m_egbOnline.BackColor = System.Drawing.Color.Transparent;
            this.m_egbOnline.CausesValidation = false;
            this.m_egbOnline.Collapsible = true;
            this.m_egbOnline.Controls.Add(this.m_online);
            this.m_egbOnline.ExpandedHeight = 162;
            this.m_egbOnline.HeaderTooltip = null;
            this.m_egbOnline.Name = "m_egbOnline";
            this.m_egbOnline.AfterExpand += new System.EventHandler(this.m_egb_UpdateHeight);
            this.m_egbOnline.AfterCollapse += new System.EventHandler(this.m_egb_UpdateHeight);
            // 
            // m_online
            // 
            resources.ApplyResources(this.m_online, "m_online");
            this.m_online.BackColor = System.Drawing.SystemColors.Window;
            this.m_online.Name = "m_online";
            // 
            // m_egbToolKinematics
            // 
            resources.ApplyResources(this.m_egbToolKinematics, "m_egbToolKinematics");
            this.m_egbToolKinematics.BackColor = System.Drawing.Color.Transparent;
            this.m_egbToolKinematics.Collapsible = true;
            this.m_egbToolKinematics.Controls.Add(this.m_btChangeToolKinematics);
            this.m_egbToolKinematics.Controls.Add(this.m_btSelectToolKinematics);
            this.m_egbToolKinematics.ExpandedHeight = 48;
            this.m_egbToolKinematics.HeaderTooltip = null;
            this.m_egbToolKinematics.Name = "m_egbToolKinematics";
            this.m_egbToolKinematics.AfterExpand += new System.EventHandler(this.m_egbToolKinematics_AfterExpand);
            this.m_egbToolKinematics.AfterCollapse += new System.EventHandler(this.m_egb_UpdateHeight);
            // 
            // m_btChangeToolKinematics
            // 
            resources.ApplyResources(this.m_btChangeToolKinematics, "m_btChangeToolKinematics");
            this.m_btChangeToolKinematics.BackColor = System.Drawing.SystemColors.Control;
            this.m_btChangeToolKinematics.Name = "m_btChangeToolKinematics";
            this.m_btChangeToolKinematics.UseVisualStyleBackColor = false;
            this.m_btChangeToolKinematics.Click += new System.EventHandler(this.m_btSelectToolKinematics_Click);
            // 
            // m_btSelectToolKinematics
            // 
            this.m_btSelectToolKinematics.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_btSelectToolKinematics, "m_btSelectToolKinematics");
            this.m_btSelectToolKinematics.Name = "m_btSelectToolKinematics";
            this.m_btSelectToolKinematics.UseVisualStyleBackColor = false;
            this.m_btSelectToolKinematics.Click += new System.EventHandler(this.m_btSelectToolKinematics_Click);
            // 
            // m_egbTasks
            // 
            this.m_egbTasks.BackColor = System.Drawing.Color.Transparent;
            this.m_egbTasks.Collapsible = true;
            this.m_egbTasks.Controls.Add(this.m_taskConfig);
            resources.ApplyResources(this.m_egbTasks, "m_egbTasks");
            this.m_egbTasks.ExpandedHeight = 75;
            this.m_egbTasks.HeaderTooltip = null;
            this.m_egbTasks.Name = "m_egbTasks";
            this.m_egbTasks.AfterExpand += new System.EventHandler(this.m_egb_UpdateHeight);
            this.m_egbTasks.AfterCollapse += new System.EventHandler(this.m_egb_UpdateHeight);
            // 
            // m_taskConfig
            // 
            this.m_taskConfig.AllowDrop = true;
            this.m_taskConfig.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.m_taskConfig, "m_taskConfig");
            this.m_taskConfig.Name = "m_taskConfig";
            this.m_taskConfig.ConfigChanged += new System.EventHandler(this.m_taskConfig_PlanningTaskChanged);
            // 
            // m_panel
            // 
            resources.ApplyResources(this.m_panel, "m_panel");
            this.m_panel.BackColor = System.Drawing.SystemColors.Window;
            this.m_panel.Controls.Add(this.m_layout);
            this.m_panel.Name = "m_panel";
            // 
            // AxisGroupEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_panel);
            resources.ApplyResources(this, "$this");
            this.MinimumSize = new System.Drawing.Size(320, 200);
            this.Name = "AxisGroupEditor";
            this.EnabledChanged += new System.EventHandler(this.AxisGroupEditor_EnabledChanged);
            this.m_egbAxisMapping.ResumeLayout(false);
            this.m_egbAxisMapping.PerformLayout();
            this.m_mappingLayout.ResumeLayout(false);
            this.m_mappingLayout.PerformLayout();
            this.m_gpToolMapping.ResumeLayout(false);
            this.m_gpToolMapping.PerformLayout();
            this.m_gpMainMapping.ResumeLayout(false);
            this.m_gpMainMapping.PerformLayout();
            this.m_egbMainKinematics.ResumeLayout(false);
            this.m_layout.ResumeLayout(false);
            this.m_egbOnline.ResumeLayout(false);
            this.m_egbOnline.PerformLayout();
            this.m_egbToolKinematics.ResumeLayout(false);
            this.m_egbTasks.ResumeLayout(false);
            this.m_panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private _3S.ElreVia.Controls.Controls.ExpandableGroupBox m_egbAxisMapping;
        private _3S.ElreVia.Controls.Controls.ExpandableGroupBox m_egbMainKinematics;
        private System.Windows.Forms.Button m_btSelectMainKinematics;
        private System.Windows.Forms.TableLayoutPanel m_layout;
        private Mapping m_mappingMain;
        private System.Windows.Forms.GroupBox m_gpMainMapping;
        private _3S.ElreVia.Controls.Controls.ExpandableGroupBox m_egbToolKinematics;
        private System.Windows.Forms.Button m_btSelectToolKinematics;
        private System.Windows.Forms.TableLayoutPanel m_mappingLayout;
        private System.Windows.Forms.GroupBox m_gpToolMapping;
        private Mapping m_mappingTool;
        private System.Windows.Forms.Panel m_panel;
        private _3S.ElreVia.Controls.Controls.ExpandableGroupBox m_egbOnline;
        private OnlineControl m_online;
        private System.Windows.Forms.Button m_btChangeMainKinematics;
        private System.Windows.Forms.Button m_btChangeToolKinematics;
        private _3S.ElreVia.Controls.Controls.ExpandableGroupBox m_egbTasks;
        private TaskConfig m_taskConfig;
    }
}
