/*
 * Designer-built user control with one label and one name text box, and only the box is exposed
 * through NameControl. InitializeComponent, called from the constructor, creates both controls and
 * applies their text and layout from resources.
 */
using System.Windows.Forms;

namespace _3S.ElreVia.AxisGroupObject
{
	public class AxisGroupWizardPage : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox m_tbName;
		private System.Windows.Forms.Label m_lbName;

		public AxisGroupWizardPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Exposes the name text box without making the private field public.
		/// </summary>
		public Control NameControl
		{
			get { return m_tbName; }
		}
		

		protected override void Dispose( bool disposing )
		{
			// components is only non-null when the designer added components that need disposing.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Layout is suspended while the resources are applied and is performed once at the end.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisGroupWizardPage));
			this.m_tbName = new System.Windows.Forms.TextBox();
			this.m_lbName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_tbName
			// 
			resources.ApplyResources(this.m_tbName, "m_tbName");
			this.m_tbName.Name = "m_tbName";
			// 
			// m_lbName
			// 
			resources.ApplyResources(this.m_lbName, "m_lbName");
			this.m_lbName.Name = "m_lbName";
			// 
			// AxisGroupWizardPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_tbName);
			this.Controls.Add(this.m_lbName);
			resources.ApplyResources(this, "$this");
			this.Name = "AxisGroupWizardPage";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
