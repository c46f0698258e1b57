namespace Lorvolin.GMProgrammer.GMObjectManagement {
  partial class SecurityScreen {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityScreen));
      this.verticalTabControl = new _3S.ElreVia.Controls.Controls.VerticalTabControl();
      this.verticalTabControl.SuspendLayout();
      this.SuspendLayout();
      // 
      // verticalTabControl1
      // 
      resources.ApplyResources(this.verticalTabControl, "verticalTabControl1");
      this.verticalTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
      this.verticalTabControl.HotTrack = true;
      this.verticalTabControl.MarkerColor = System.Drawing.SystemColors.Highlight;
      this.verticalTabControl.Multiline = true;
      this.verticalTabControl.Name = "verticalTabControl1";
      this.verticalTabControl.SelectedIndex = 0;
      this.verticalTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.verticalTabControl);
      this.Name = "CyberScreen";
      this.verticalTabControl.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private _3S.ElreVia.Controls.Controls.VerticalTabControl verticalTabControl;
  }
}
