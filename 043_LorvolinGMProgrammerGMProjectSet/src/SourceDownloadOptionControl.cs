/*
 * Links two radio buttons to the numeric option ProjectOptionsHelper.SourceDownloadTiming2. Value
 * 3 pairs with _implicitlyAtCreatingBootprojectRB and value 4 with _onlyOnDemandRB. OnLoad reads
 * the option into the buttons, and Save writes the checked button back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using Microsoft.Win32;
using Lorvolin.GMProgrammer.GMCommon;


namespace Lorvolin.GMProgrammer.GMProjectSettings
{
	public class SourceDownloadOptionControl : System.Windows.Forms.UserControl
	{
		#region Attribute

			private GroupBox		Timing;
			private RadioButton		_onlyOnDemandRB;
			private RadioButton		_implicitlyAtCreatingBootprojectRB;
			
			private IContainer components = null;
		
		#endregion


		#region Constructor / Destructor

		public SourceDownloadOptionControl()
		{
			InitializeComponent();
		}
		#endregion


		#region Method

		#region Public

		/// <summary>
		/// If neither button is checked, the option keeps its previous value. The method returns
		/// true in every case.
		/// </summary>
		public bool Save()
		{
			if (_implicitlyAtCreatingBootprojectRB.Checked)
			{
				ProjectOptionsHelper.SourceDownloadTiming2 = 3;
			}
			else if (_onlyOnDemandRB.Checked)
			{
				ProjectOptionsHelper.SourceDownloadTiming2 = 4;
			}
			return true;
		}
		#endregion

		#region Protected

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			// Any value other than 3 or 4 leaves both buttons unchecked, and a later Save then
			// leaves that value unchanged.
			switch(ProjectOptionsHelper.SourceDownloadTiming2)
			{
			case 3:
				_implicitlyAtCreatingBootprojectRB.Checked = true;
				break;
			case 4:
				_onlyOnDemandRB.Checked = true;
				break;
			}
		}

		protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				if( components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#endregion
		
		#region Private

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SourceDownloadOptionControl));
			this.Timing = new System.Windows.Forms.GroupBox();
			this._onlyOnDemandRB = new System.Windows.Forms.RadioButton();
			this._implicitlyAtCreatingBootprojectRB = new System.Windows.Forms.RadioButton();
			this.Timing.SuspendLayout();
			this.SuspendLayout();
			// 
			// Timing
			// 
			resources.ApplyResources(this.Timing, "Timing");
			this.Timing.Controls.Add(this._onlyOnDemandRB);
			this.Timing.Controls.Add(this._implicitlyAtCreatingBootprojectRB);
			this.Timing.Name = "Timing";
			this.Timing.TabStop = false;
			// 
			// _onlyOnDemandRB
			// 
			resources.ApplyResources(this._onlyOnDemandRB, "_onlyOnDemandRB");
			this._onlyOnDemandRB.Name = "_onlyOnDemandRB";
			this._onlyOnDemandRB.TabStop = true;
			this._onlyOnDemandRB.UseVisualStyleBackColor = true;
			// 
			// _implicitlyAtCreatingBootprojectRB
			// 
			resources.ApplyResources(this._implicitlyAtCreatingBootprojectRB, "_implicitlyAtCreatingBootprojectRB");
			this._implicitlyAtCreatingBootprojectRB.Name = "_implicitlyAtCreatingBootprojectRB";
			this._implicitlyAtCreatingBootprojectRB.TabStop = true;
			this._implicitlyAtCreatingBootprojectRB.UseVisualStyleBackColor = true;
			// 
			// SourceDownloadOptionControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Timing);
			this.Name = "SourceDownloadOptionControl";
			this.Timing.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion 
		#endregion
	}
}
