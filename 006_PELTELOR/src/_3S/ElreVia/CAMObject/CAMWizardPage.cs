#region Using Directives
using System.Windows.Forms;
using System.ComponentModel;

using _3S.ElreVia.SoftMotion;
using _3S.ElreVia.Core.Objects;

#endregion

namespace _3S.ElreVia.CAMObject
{
  /// <summary>
  /// Wizard page shown when a cam object is created; it holds only the name entry box.
  /// </summary>
  public class CAMWizardPage : UserControl
  {
    private Label label1;
    private TextBox _tbName;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    
    public CAMWizardPage()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary>
    /// Exposed so the host can work on the name text box directly rather than on the whole page.
    /// </summary>
    public Control NameControl { get { return _tbName; } }
    /// <summary>
    /// Read at call time, so it returns whatever is typed, including an empty string.
    /// </summary>
    internal string CAMName { get { return _tbName.Text; } }
    

    #region Disposing
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Designer components are released only on an explicit dispose.
      if ( disposing )
        if( components != null )
          components.Dispose();
      
      base.Dispose( disposing );
    }
    #endregion

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CAMWizardPage));
            this.label1 = new System.Windows.Forms.Label();
            this._tbName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _tbName
            // 
            resources.ApplyResources(this._tbName, "_tbName");
            this._tbName.Name = "_tbName";
            // 
            // CAMWizardPage
            // 
            this.Controls.Add(this._tbName);
            this.Controls.Add(this.label1);
            this.Name = "CamWizardPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion

  }
}
