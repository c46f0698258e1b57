namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    partial class CAMGraphWindow
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CAMGraphWindow));
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.xJerkLabel = new System.Windows.Forms.Label();
            this.pJerkLabel = new System.Windows.Forms.Label();
            this._lJerkInfinite = new System.Windows.Forms.Label();
            this._pbJerk = new System.Windows.Forms.PictureBox();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.xPositionLabel = new System.Windows.Forms.Label();
            this._pbPosition = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.xVelocityLabel = new System.Windows.Forms.Label();
            this._lVelocityInfinite = new System.Windows.Forms.Label();
            this._pbVelocity = new System.Windows.Forms.PictureBox();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.xAccelerationLabel = new System.Windows.Forms.Label();
            this._lAccelerationInfinite = new System.Windows.Forms.Label();
            this._pbAcceleration = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.settingbtn = new System.Windows.Forms.Button();
            this._table = new _3S.ElreVia.Controls.Controls.TreeTableView();
            this.Insertdownbtn = new System.Windows.Forms.Button();
            this.Insertupbtn = new System.Windows.Forms.Button();
            this.Deletebtn = new System.Windows.Forms.Button();
            this.graphSettingBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fittingSizeCkb = new System.Windows.Forms.CheckBox();
            this.guiderbutton = new System.Windows.Forms.Button();
            this.descriptionTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbJerk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbVelocity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbAcceleration)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer4
            // 
            resources.ApplyResources(this.splitContainer4, "splitContainer4");
            this.splitContainer4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            resources.ApplyResources(this.splitContainer4.Panel1, "splitContainer4.Panel1");
            this.splitContainer4.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer4.Panel1.Controls.Add(this.xJerkLabel);
            this.splitContainer4.Panel1.Controls.Add(this.pJerkLabel);
            this.splitContainer4.Panel1.Controls.Add(this._lJerkInfinite);
            this.splitContainer4.Panel1.Controls.Add(this._pbJerk);
            this.descriptionTooltip.SetToolTip(this.splitContainer4.Panel1, resources.GetString("splitContainer4.Panel1.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer4.Panel1, resources.GetString("splitContainer4.Panel1.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer4.Panel1, resources.GetString("splitContainer4.Panel1.ToolTip2"));
            // 
            // splitContainer4.Panel2
            // 
            resources.ApplyResources(this.splitContainer4.Panel2, "splitContainer4.Panel2");
            this.splitContainer4.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.descriptionTooltip.SetToolTip(this.splitContainer4.Panel2, resources.GetString("splitContainer4.Panel2.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer4.Panel2, resources.GetString("splitContainer4.Panel2.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer4.Panel2, resources.GetString("splitContainer4.Panel2.ToolTip2"));
            this.splitContainer4.TabStop = false;
            this.toolTip2.SetToolTip(this.splitContainer4, resources.GetString("splitContainer4.ToolTip"));
            this.descriptionTooltip.SetToolTip(this.splitContainer4, resources.GetString("splitContainer4.ToolTip1"));
            this.toolTip1.SetToolTip(this.splitContainer4, resources.GetString("splitContainer4.ToolTip2"));
            this.splitContainer4.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SplitContainer4_MouseDoubleClick);
            // 
            // xJerkLabel
            // 
            resources.ApplyResources(this.xJerkLabel, "xJerkLabel");
            this.xJerkLabel.Name = "xJerkLabel";
            this.descriptionTooltip.SetToolTip(this.xJerkLabel, resources.GetString("xJerkLabel.ToolTip"));
            this.toolTip2.SetToolTip(this.xJerkLabel, resources.GetString("xJerkLabel.ToolTip1"));
            this.toolTip1.SetToolTip(this.xJerkLabel, resources.GetString("xJerkLabel.ToolTip2"));
            // 
            // pJerkLabel
            // 
            resources.ApplyResources(this.pJerkLabel, "pJerkLabel");
            this.pJerkLabel.Name = "pJerkLabel";
            this.descriptionTooltip.SetToolTip(this.pJerkLabel, resources.GetString("pJerkLabel.ToolTip"));
            this.toolTip2.SetToolTip(this.pJerkLabel, resources.GetString("pJerkLabel.ToolTip1"));
            this.toolTip1.SetToolTip(this.pJerkLabel, resources.GetString("pJerkLabel.ToolTip2"));
            // 
            // _lJerkInfinite
            // 
            resources.ApplyResources(this._lJerkInfinite, "_lJerkInfinite");
            this._lJerkInfinite.BackColor = System.Drawing.SystemColors.Control;
            this._lJerkInfinite.ForeColor = System.Drawing.Color.Red;
            this._lJerkInfinite.Name = "_lJerkInfinite";
            this.descriptionTooltip.SetToolTip(this._lJerkInfinite, resources.GetString("_lJerkInfinite.ToolTip"));
            this.toolTip2.SetToolTip(this._lJerkInfinite, resources.GetString("_lJerkInfinite.ToolTip1"));
            this.toolTip1.SetToolTip(this._lJerkInfinite, resources.GetString("_lJerkInfinite.ToolTip2"));
            // 
            // _pbJerk
            // 
            resources.ApplyResources(this._pbJerk, "_pbJerk");
            this._pbJerk.BackColor = System.Drawing.SystemColors.Control;
            this._pbJerk.Name = "_pbJerk";
            this._pbJerk.TabStop = false;
            this.descriptionTooltip.SetToolTip(this._pbJerk, resources.GetString("_pbJerk.ToolTip"));
            this.toolTip2.SetToolTip(this._pbJerk, resources.GetString("_pbJerk.ToolTip1"));
            this.toolTip1.SetToolTip(this._pbJerk, resources.GetString("_pbJerk.ToolTip2"));
            this._pbJerk.Paint += new System.Windows.Forms.PaintEventHandler(this.Jerk_Paint);
            // 
            // splitContainer5
            // 
            resources.ApplyResources(this.splitContainer5, "splitContainer5");
            this.splitContainer5.Name = "splitContainer5";
            // 
            // splitContainer5.Panel1
            // 
            resources.ApplyResources(this.splitContainer5.Panel1, "splitContainer5.Panel1");
            this.splitContainer5.Panel1.Controls.Add(this.panel1);
            this.descriptionTooltip.SetToolTip(this.splitContainer5.Panel1, resources.GetString("splitContainer5.Panel1.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer5.Panel1, resources.GetString("splitContainer5.Panel1.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer5.Panel1, resources.GetString("splitContainer5.Panel1.ToolTip2"));
            // 
            // splitContainer5.Panel2
            // 
            resources.ApplyResources(this.splitContainer5.Panel2, "splitContainer5.Panel2");
            this.splitContainer5.Panel2.Controls.Add(this.panel4);
            this.descriptionTooltip.SetToolTip(this.splitContainer5.Panel2, resources.GetString("splitContainer5.Panel2.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer5.Panel2, resources.GetString("splitContainer5.Panel2.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer5.Panel2, resources.GetString("splitContainer5.Panel2.ToolTip2"));
            this.toolTip2.SetToolTip(this.splitContainer5, resources.GetString("splitContainer5.ToolTip"));
            this.descriptionTooltip.SetToolTip(this.splitContainer5, resources.GetString("splitContainer5.ToolTip1"));
            this.toolTip1.SetToolTip(this.splitContainer5, resources.GetString("splitContainer5.ToolTip2"));
            this.splitContainer5.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitContainer5_SplitterMoved);
            this.splitContainer5.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SplitContainer5_MouseDoubleClick);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Name = "panel1";
            this.toolTip1.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            this.descriptionTooltip.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip1"));
            this.toolTip2.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip2"));
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.xPositionLabel);
            this.splitContainer1.Panel1.Controls.Add(this._pbPosition);
            this.descriptionTooltip.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip2"));
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.descriptionTooltip.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip2"));
            this.splitContainer1.TabStop = false;
            this.toolTip2.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
            this.descriptionTooltip.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip1"));
            this.toolTip1.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip2"));
            this.splitContainer1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SplitContainer1_MouseDoubleClick);
            // 
            // xPositionLabel
            // 
            resources.ApplyResources(this.xPositionLabel, "xPositionLabel");
            this.xPositionLabel.Name = "xPositionLabel";
            this.descriptionTooltip.SetToolTip(this.xPositionLabel, resources.GetString("xPositionLabel.ToolTip"));
            this.toolTip2.SetToolTip(this.xPositionLabel, resources.GetString("xPositionLabel.ToolTip1"));
            this.toolTip1.SetToolTip(this.xPositionLabel, resources.GetString("xPositionLabel.ToolTip2"));
            // 
            // _pbPosition
            // 
            resources.ApplyResources(this._pbPosition, "_pbPosition");
            this._pbPosition.BackColor = System.Drawing.SystemColors.Control;
            this._pbPosition.Name = "_pbPosition";
            this._pbPosition.TabStop = false;
            this.descriptionTooltip.SetToolTip(this._pbPosition, resources.GetString("_pbPosition.ToolTip"));
            this.toolTip2.SetToolTip(this._pbPosition, resources.GetString("_pbPosition.ToolTip1"));
            this.toolTip1.SetToolTip(this._pbPosition, resources.GetString("_pbPosition.ToolTip2"));
            this._pbPosition.Paint += new System.Windows.Forms.PaintEventHandler(this.Position_Paint);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel1.Controls.Add(this.xVelocityLabel);
            this.splitContainer2.Panel1.Controls.Add(this._lVelocityInfinite);
            this.splitContainer2.Panel1.Controls.Add(this._pbVelocity);
            this.descriptionTooltip.SetToolTip(this.splitContainer2.Panel1, resources.GetString("splitContainer2.Panel1.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer2.Panel1, resources.GetString("splitContainer2.Panel1.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer2.Panel1, resources.GetString("splitContainer2.Panel1.ToolTip2"));
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.descriptionTooltip.SetToolTip(this.splitContainer2.Panel2, resources.GetString("splitContainer2.Panel2.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer2.Panel2, resources.GetString("splitContainer2.Panel2.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer2.Panel2, resources.GetString("splitContainer2.Panel2.ToolTip2"));
            this.splitContainer2.TabStop = false;
            this.toolTip2.SetToolTip(this.splitContainer2, resources.GetString("splitContainer2.ToolTip"));
            this.descriptionTooltip.SetToolTip(this.splitContainer2, resources.GetString("splitContainer2.ToolTip1"));
            this.toolTip1.SetToolTip(this.splitContainer2, resources.GetString("splitContainer2.ToolTip2"));
            this.splitContainer2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SplitContainer2_MouseDoubleClick);
            // 
            // xVelocityLabel
            // 
            resources.ApplyResources(this.xVelocityLabel, "xVelocityLabel");
            this.xVelocityLabel.Name = "xVelocityLabel";
            this.descriptionTooltip.SetToolTip(this.xVelocityLabel, resources.GetString("xVelocityLabel.ToolTip"));
            this.toolTip2.SetToolTip(this.xVelocityLabel, resources.GetString("xVelocityLabel.ToolTip1"));
            this.toolTip1.SetToolTip(this.xVelocityLabel, resources.GetString("xVelocityLabel.ToolTip2"));
            // 
            // _lVelocityInfinite
            // 
            resources.ApplyResources(this._lVelocityInfinite, "_lVelocityInfinite");
            this._lVelocityInfinite.BackColor = System.Drawing.SystemColors.Control;
            this._lVelocityInfinite.ForeColor = System.Drawing.Color.Red;
            this._lVelocityInfinite.Name = "_lVelocityInfinite";
            this.descriptionTooltip.SetToolTip(this._lVelocityInfinite, resources.GetString("_lVelocityInfinite.ToolTip"));
            this.toolTip2.SetToolTip(this._lVelocityInfinite, resources.GetString("_lVelocityInfinite.ToolTip1"));
            this.toolTip1.SetToolTip(this._lVelocityInfinite, resources.GetString("_lVelocityInfinite.ToolTip2"));
            // 
            // _pbVelocity
            // 
            resources.ApplyResources(this._pbVelocity, "_pbVelocity");
            this._pbVelocity.BackColor = System.Drawing.SystemColors.Control;
            this._pbVelocity.Name = "_pbVelocity";
            this._pbVelocity.TabStop = false;
            this.descriptionTooltip.SetToolTip(this._pbVelocity, resources.GetString("_pbVelocity.ToolTip"));
            this.toolTip2.SetToolTip(this._pbVelocity, resources.GetString("_pbVelocity.ToolTip1"));
            this.toolTip1.SetToolTip(this._pbVelocity, resources.GetString("_pbVelocity.ToolTip2"));
            this._pbVelocity.Paint += new System.Windows.Forms.PaintEventHandler(this.Velocity_Paint);
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            resources.ApplyResources(this.splitContainer3.Panel1, "splitContainer3.Panel1");
            this.splitContainer3.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer3.Panel1.Controls.Add(this.xAccelerationLabel);
            this.splitContainer3.Panel1.Controls.Add(this._lAccelerationInfinite);
            this.splitContainer3.Panel1.Controls.Add(this._pbAcceleration);
            this.descriptionTooltip.SetToolTip(this.splitContainer3.Panel1, resources.GetString("splitContainer3.Panel1.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer3.Panel1, resources.GetString("splitContainer3.Panel1.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer3.Panel1, resources.GetString("splitContainer3.Panel1.ToolTip2"));
            // 
            // splitContainer3.Panel2
            // 
            resources.ApplyResources(this.splitContainer3.Panel2, "splitContainer3.Panel2");
            this.splitContainer3.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            this.descriptionTooltip.SetToolTip(this.splitContainer3.Panel2, resources.GetString("splitContainer3.Panel2.ToolTip"));
            this.toolTip1.SetToolTip(this.splitContainer3.Panel2, resources.GetString("splitContainer3.Panel2.ToolTip1"));
            this.toolTip2.SetToolTip(this.splitContainer3.Panel2, resources.GetString("splitContainer3.Panel2.ToolTip2"));
            this.splitContainer3.TabStop = false;
            this.toolTip2.SetToolTip(this.splitContainer3, resources.GetString("splitContainer3.ToolTip"));
            this.descriptionTooltip.SetToolTip(this.splitContainer3, resources.GetString("splitContainer3.ToolTip1"));
            this.toolTip1.SetToolTip(this.splitContainer3, resources.GetString("splitContainer3.ToolTip2"));
            this.splitContainer3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SplitContainer3_MouseDoubleClick);
            // 
            // xAccelerationLabel
            // 
            resources.ApplyResources(this.xAccelerationLabel, "xAccelerationLabel");
            this.xAccelerationLabel.Name = "xAccelerationLabel";
            this.descriptionTooltip.SetToolTip(this.xAccelerationLabel, resources.GetString("xAccelerationLabel.ToolTip"));
            this.toolTip2.SetToolTip(this.xAccelerationLabel, resources.GetString("xAccelerationLabel.ToolTip1"));
            this.toolTip1.SetToolTip(this.xAccelerationLabel, resources.GetString("xAccelerationLabel.ToolTip2"));
            // 
            // _lAccelerationInfinite
            // 
            resources.ApplyResources(this._lAccelerationInfinite, "_lAccelerationInfinite");
            this._lAccelerationInfinite.BackColor = System.Drawing.SystemColors.Control;
            this._lAccelerationInfinite.ForeColor = System.Drawing.Color.Red;
            this._lAccelerationInfinite.Name = "_lAccelerationInfinite";
            this.descriptionTooltip.SetToolTip(this._lAccelerationInfinite, resources.GetString("_lAccelerationInfinite.ToolTip"));
            this.toolTip2.SetToolTip(this._lAccelerationInfinite, resources.GetString("_lAccelerationInfinite.ToolTip1"));
            this.toolTip1.SetToolTip(this._lAccelerationInfinite, resources.GetString("_lAccelerationInfinite.ToolTip2"));
            // 
            // _pbAcceleration
            // 
            resources.ApplyResources(this._pbAcceleration, "_pbAcceleration");
            this._pbAcceleration.BackColor = System.Drawing.SystemColors.Control;
            this._pbAcceleration.Name = "_pbAcceleration";
            this._pbAcceleration.TabStop = false;
            this.descriptionTooltip.SetToolTip(this._pbAcceleration, resources.GetString("_pbAcceleration.ToolTip"));
            this.toolTip2.SetToolTip(this._pbAcceleration, resources.GetString("_pbAcceleration.ToolTip1"));
            this.toolTip1.SetToolTip(this._pbAcceleration, resources.GetString("_pbAcceleration.ToolTip2"));
            this._pbAcceleration.Paint += new System.Windows.Forms.PaintEventHandler(this.Acceleration_Paint);
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.settingbtn);
            this.panel4.Controls.Add(this._table);
            this.panel4.Controls.Add(this.Insertdownbtn);
            this.panel4.Controls.Add(this.Insertupbtn);
            this.panel4.Controls.Add(this.Deletebtn);
            this.panel4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel4.Name = "panel4";
            this.toolTip1.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            this.descriptionTooltip.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip1"));
            this.toolTip2.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip2"));
            // 
            // settingbtn
            // 
            resources.ApplyResources(this.settingbtn, "settingbtn");
            this.settingbtn.FlatAppearance.BorderSize = 0;
            this.settingbtn.Image = global::Lorvolin.GMProgrammer.GMCAMEditor.Properties.Resources.設定;
            this.settingbtn.Name = "settingbtn";
            this.descriptionTooltip.SetToolTip(this.settingbtn, resources.GetString("settingbtn.ToolTip"));
            this.toolTip2.SetToolTip(this.settingbtn, resources.GetString("settingbtn.ToolTip1"));
            this.toolTip1.SetToolTip(this.settingbtn, resources.GetString("settingbtn.ToolTip2"));
            this.settingbtn.UseVisualStyleBackColor = true;
            this.settingbtn.Click += new System.EventHandler(this.SettingBtn_Click);
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.AllowColumnReorder = false;
            this._table.AutoRestoreSelection = false;
            this._table.BackColor = System.Drawing.SystemColors.Window;
            this._table.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._table.DoNotShrinkColumnsAutomatically = false;
            this._table.ForceFocusOnClick = false;
            this._table.GridLines = true;
            this._table.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._table.HideSelection = false;
            this._table.ImmediateEdit = false;
            this._table.Indent = 20;
            this._table.KeepColumnWidthsAdjusted = false;
            this._table.Model = null;
            this._table.MultiSelect = false;
            this._table.Name = "_table";
            this._table.NoSearchStrings = false;
            this._table.OnlyWhenFocused = false;
            this._table.OpenEditOnDblClk = true;
            this._table.ReadOnly = false;
            this._table.Scrollable = true;
            this._table.ShowLines = true;
            this._table.ShowPlusMinus = false;
            this._table.ShowRootLines = false;
            this._table.SmallImageList = null;
            this._table.ToggleOnDblClk = false;
            this.descriptionTooltip.SetToolTip(this._table, resources.GetString("_table.ToolTip"));
            this.toolTip1.SetToolTip(this._table, resources.GetString("_table.ToolTip1"));
            this.toolTip2.SetToolTip(this._table, resources.GetString("_table.ToolTip2"));
            // 
            // Insertdownbtn
            // 
            resources.ApplyResources(this.Insertdownbtn, "Insertdownbtn");
            this.Insertdownbtn.FlatAppearance.BorderSize = 0;
            this.Insertdownbtn.Image = global::Lorvolin.GMProgrammer.GMCAMEditor.Properties.Resources.InsertDown;
            this.Insertdownbtn.Name = "Insertdownbtn";
            this.descriptionTooltip.SetToolTip(this.Insertdownbtn, resources.GetString("Insertdownbtn.ToolTip"));
            this.toolTip2.SetToolTip(this.Insertdownbtn, resources.GetString("Insertdownbtn.ToolTip1"));
            this.toolTip1.SetToolTip(this.Insertdownbtn, resources.GetString("Insertdownbtn.ToolTip2"));
            this.Insertdownbtn.UseVisualStyleBackColor = true;
            this.Insertdownbtn.Click += new System.EventHandler(this.Insertdownbtn_Click);
            // 
            // Insertupbtn
            // 
            resources.ApplyResources(this.Insertupbtn, "Insertupbtn");
            this.Insertupbtn.BackColor = System.Drawing.SystemColors.Control;
            this.Insertupbtn.FlatAppearance.BorderSize = 0;
            this.Insertupbtn.Image = global::Lorvolin.GMProgrammer.GMCAMEditor.Properties.Resources.InsertUp;
            this.Insertupbtn.Name = "Insertupbtn";
            this.descriptionTooltip.SetToolTip(this.Insertupbtn, resources.GetString("Insertupbtn.ToolTip"));
            this.toolTip2.SetToolTip(this.Insertupbtn, resources.GetString("Insertupbtn.ToolTip1"));
            this.toolTip1.SetToolTip(this.Insertupbtn, resources.GetString("Insertupbtn.ToolTip2"));
            this.Insertupbtn.UseVisualStyleBackColor = false;
            this.Insertupbtn.Click += new System.EventHandler(this.Insertupbtn_Click);
            // 
            // Deletebtn
            // 
            resources.ApplyResources(this.Deletebtn, "Deletebtn");
            this.Deletebtn.FlatAppearance.BorderSize = 0;
            this.Deletebtn.Name = "Deletebtn";
            this.descriptionTooltip.SetToolTip(this.Deletebtn, resources.GetString("Deletebtn.ToolTip"));
            this.toolTip2.SetToolTip(this.Deletebtn, resources.GetString("Deletebtn.ToolTip1"));
            this.toolTip1.SetToolTip(this.Deletebtn, resources.GetString("Deletebtn.ToolTip2"));
            this.Deletebtn.UseVisualStyleBackColor = true;
            this.Deletebtn.Click += new System.EventHandler(this.Deletebtn_Click);
            // 
            // graphSettingBtn
            // 
            resources.ApplyResources(this.graphSettingBtn, "graphSettingBtn");
            this.graphSettingBtn.Name = "graphSettingBtn";
            this.descriptionTooltip.SetToolTip(this.graphSettingBtn, resources.GetString("graphSettingBtn.ToolTip"));
            this.toolTip2.SetToolTip(this.graphSettingBtn, resources.GetString("graphSettingBtn.ToolTip1"));
            this.toolTip1.SetToolTip(this.graphSettingBtn, resources.GetString("graphSettingBtn.ToolTip2"));
            this.graphSettingBtn.UseVisualStyleBackColor = true;
            this.graphSettingBtn.Click += new System.EventHandler(this.GraphSetting_Click);
            // 
            // fittingSizeCkb
            // 
            resources.ApplyResources(this.fittingSizeCkb, "fittingSizeCkb");
            this.fittingSizeCkb.Name = "fittingSizeCkb";
            this.descriptionTooltip.SetToolTip(this.fittingSizeCkb, resources.GetString("fittingSizeCkb.ToolTip"));
            this.toolTip2.SetToolTip(this.fittingSizeCkb, resources.GetString("fittingSizeCkb.ToolTip1"));
            this.toolTip1.SetToolTip(this.fittingSizeCkb, resources.GetString("fittingSizeCkb.ToolTip2"));
            this.fittingSizeCkb.UseVisualStyleBackColor = true;
            this.fittingSizeCkb.Click += new System.EventHandler(this.FittingSizeCkb_Click);
            // 
            // guiderbutton
            // 
            resources.ApplyResources(this.guiderbutton, "guiderbutton");
            this.guiderbutton.BackColor = System.Drawing.SystemColors.Control;
            this.guiderbutton.FlatAppearance.BorderSize = 0;
            this.guiderbutton.Name = "guiderbutton";
            this.descriptionTooltip.SetToolTip(this.guiderbutton, resources.GetString("guiderbutton.ToolTip"));
            this.toolTip2.SetToolTip(this.guiderbutton, resources.GetString("guiderbutton.ToolTip1"));
            this.toolTip1.SetToolTip(this.guiderbutton, resources.GetString("guiderbutton.ToolTip2"));
            this.guiderbutton.UseVisualStyleBackColor = false;
            this.guiderbutton.Click += new System.EventHandler(this.Guider_Click);
            // 
            // CAMGraphWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.guiderbutton);
            this.Controls.Add(this.fittingSizeCkb);
            this.Controls.Add(this.graphSettingBtn);
            this.Controls.Add(this.splitContainer5);
            this.Name = "CAMGraphWindow";
            this.toolTip2.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip1"));
            this.descriptionTooltip.SetToolTip(this, resources.GetString("$this.ToolTip2"));
            this.SizeChanged += new System.EventHandler(this.CAMGraphWindow_SizeChanged);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbJerk)).EndInit();
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
            this.splitContainer5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbPosition)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbVelocity)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbAcceleration)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
