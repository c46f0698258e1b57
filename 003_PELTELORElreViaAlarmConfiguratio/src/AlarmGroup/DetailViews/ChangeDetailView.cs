/*
 * Edits a change observation, which has only an observed expression. User edits go to the alarm
 * group listener tagged with ObservationType.Change once InitializeIntellisenseAnyTypeObservation
 * has attached the text handler. ObservedExpressionChanged writes controller values back with
 * _bFromController raised, so they are not echoed. A custom layout engine sets the width of the
 * single text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;

using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.AlarmConfigurationEditors.Languages;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.TextList;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.DetailViews
{
	internal sealed class ChangeDetailView : UserControl
	{
		private IAlarmGroupObjectEditorViewListener _alarmGroupObjectEditorViewListener;
		/// <summary>
		/// Raised only inside ObservedExpressionChanged, within try/finally, to mute the text
		/// handler while the controller writes.
		/// </summary>
		private bool _bFromController;

		private ToolTip _toolTip;

		private SingleLineIECTextEditorControl _tbExpression;
		private Label _lbExpression;
		/// <summary>
		/// The listener has to be assigned before the user edits, since the text handler calls it
		/// directly.
		/// </summary>
		private System.ComponentModel.IContainer components;




		public ChangeDetailView()
		{
			InitializeComponent();
		}




		internal SingleLineIECTextEditorControl TextBoxExpression { get { return _tbExpression; } }




		#region Component Designer generated code
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		internal IAlarmGroupObjectEditorViewListener AlarmGroupObjectEditorViewListener { set {_alarmGroupObjectEditorViewListener = value; } }


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeDetailView));
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this._tbExpression = new _3S.ElreVia.AlarmConfigurationEditors.Common.SingleLineIECTextEditorControl();
			this._lbExpression = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _tbExpression
			// 
			resources.ApplyResources(this._tbExpression, "_tbExpression");
			this._tbExpression.Name = "_tbExpression";
			// 
			// _lbExpression
			// 
			resources.ApplyResources(this._lbExpression, "_lbExpression");
			this._lbExpression.Name = "_lbExpression";
			// 
			// ChangeDetailView
			// 
			this.Controls.Add(this._lbExpression);
			this.Controls.Add(this._tbExpression);
			resources.ApplyResources(this, "$this");
			this.Name = "ChangeDetailView";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion




		#region Basic observation view

		/// <summary>
		/// The observation type is fixed here, unlike the area view, which takes it from a
		/// property.
		/// </summary>
		private void _tbExpression_TextChanged(object sender, EventArgs e)
		{
			if ( !_bFromController )
			{
				_alarmGroupObjectEditorViewListener.ObservedExpressionChanged( ObservationType.Change, _tbExpression.Text );
			}
		}




		/// <summary>
		/// Must be called before user edits can be reported, because the text handler is attached
		/// only here.
		/// </summary>
		public void InitializeIntellisenseAnyTypeObservation(
			int iProjectHandle,
			Guid applObjectGuid, 
			IInputAssistantCategory[] inputAssistantCategories,
			IInputAssistantCategory[] intellisenseCategories, 
			IAlarmObjectEditorModelListener alarmObjectEditorModelListener )
		{
			_tbExpression.InitializeIntellisense(iProjectHandle, applObjectGuid, inputAssistantCategories, intellisenseCategories, alarmObjectEditorModelListener );

			// init event handler
			this._tbExpression.AttachEventHandler(this._tbExpression_TextChanged);
		}


		internal void ObservedExpressionChanged(string stExpression)
		{
			_bFromController = true;
			try
			{
				_tbExpression.Text = stExpression;
			}
			finally
			{
				_bFromController = false;
			}
		}


		#endregion



		#region Layout

		private ChangeDetailViewLayoutEngine _layoutEngine;
		/// <summary>
		/// Created on first request and reused for every layout pass of this view.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get
			{
				if (_layoutEngine == null)
				{
					_layoutEngine = new ChangeDetailViewLayoutEngine();
				}
				return _layoutEngine;
			}
		}



		private class ChangeDetailViewLayoutEngine : LayoutEngine
		{
			public override bool Layout( object container, LayoutEventArgs layoutEventArgs)
			{
				ChangeDetailView view = (ChangeDetailView)container;

				/* Fix widths:
				 * - 95: width of left most label 
				 * - 60: the combo box
				 * - 5: "right margin". We left an unused space on the right of the area control.
				 * available width := width of control container - "sum of above filler widths"
				 */
				int iTextboxWidth = DetailViewLayoutCommon.GetDigitalViewTextBoxWidth( DetailViewLayoutCommon.GetAvailableWidth(view.Width) );

				// The width is the one computed for each of two text boxes around a combo box: at
				// scale 1 and view width 638, available 538 and (538-60-30)/2 = 224, so the box
				// spans X 95 to 319.
				int iX = DetailViewLayoutCommon.LabelWidth;

				System.Drawing.Rectangle rect;

				rect = view._tbExpression.Bounds;
				rect.Width = iTextboxWidth;
				rect.X = iX;
				rect.Height = DetailViewLayoutCommon.TextboxHeight;
				view._tbExpression.SetBounds( rect );

				// False tells WinForms that the parent needs no further layout.
				return false;
			}


		}
		#endregion




	}
}
