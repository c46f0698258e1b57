/*
 * A modal dialog with one number field, OK and Cancel; callers set Min, Max and Value, show it,
 * then read Value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
	/// <summary>
	/// Dialog for entering a number of points.
	/// </summary>
	public class NumberPointsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.NumericUpDown nudValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public NumberPointsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public int Min
		{
			set
			{
				// Maximum is raised first so it is never below the new Minimum; for example
				// Maximum 100 and Min=150 leave range 150..150.
				nudValue.Maximum = Math.Max(nudValue.Maximum, value);
				nudValue.Minimum = value;
			}
		}

		public int Max
		{
			set
			{
				// Lowers Minimum first so it never exceeds the new Maximum.
				nudValue.Minimum = Math.Min(nudValue.Minimum, value);
				nudValue.Maximum = value;
			}
		}

		public int Value
		{
			// The decimal is cast to int, dropping any fraction.
			get {return (int)nudValue.Value;}
			// NumericUpDown rejects a value outside Minimum..Maximum, so set the range before the
			// value.
			set { nudValue.Value = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberPointsDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.bOK = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.nudValue = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// bOK
			// 
			resources.ApplyResources(this.bOK, "bOK");
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Name = "bOK";
			this.bOK.UseVisualStyleBackColor = true;
			// 
			// bCancel
			// 
			resources.ApplyResources(this.bCancel, "bCancel");
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Name = "bCancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// nudValue
			// 
			resources.ApplyResources(this.nudValue, "nudValue");
			this.nudValue.Name = "nudValue";
			// 
			// NumberPointsDialog
			// 
			this.AcceptButton = this.bOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.Controls.Add(this.nudValue);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NumberPointsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
