/*
 * Edits an area observation: an observed expression, a lower and an upper bound each with an
 * operator chosen from a combo box, and a hysteresis expression. User edits go out through the
 * change handlers to the alarm group listener, tagged with the observation type set on the view.
 * The controller pushes values back in through the methods named after the same events. Those
 * methods raise _bFromController around each write, so the change events they cause are not echoed
 * back to the listener. The text box handlers exist only after
 * InitializeIntellisenseNumericObservation has run, and a custom layout engine sizes the boxes
 * from the view width.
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
	internal sealed class AreaDetailView : UserControl
	{
		/// <summary>
		/// Receives every user edit; the handlers call it directly, so it has to be assigned before
		/// any field can change.
		/// </summary>
		private IAlarmGroupObjectEditorViewListener _alarmGroupObjectEditorViewListener;
		/// <summary>
		/// True while the controller writes into the controls, so the handlers skip notifying the
		/// listener; each writer sets it inside try and clears it in finally, so an exception
		/// cannot leave events muted.
		/// </summary>
		private bool _bFromController;
		/// <summary>
		/// Sent with every notification so one listener can tell which observation an edit belongs
		/// to; the view does not read it for anything else.
		/// </summary>
		private ObservationType _observationType;

		private ToolTip _toolTip;

		private SingleLineIECTextEditorControl _tbExpression;
		private Label _lbExpression;
		private Label _lbHysteresis;
		private ComboBox _cmbOperatorLowerBound;
		private SingleLineIECTextEditorControl _tbUpperBound;
		private Label _lbArea;
		private SingleLineIECTextEditorControl _tbLowerBound;
		/// <summary>
		/// Shows the observed expression as read-only text; the layout engine places it between the
		/// two operator combo boxes.
		/// </summary>
		private TextBox _tbExpressionReadonly;
		private ComboBox _cmbOperatorUpperBound;
		private SingleLineIECTextEditorControl _tbHysteresis;
		private System.ComponentModel.IContainer components;




		public AreaDetailView()
		{
			InitializeComponent();
		}


		internal ObservationType ObservationType { set{ _observationType = value; } }




		/// <summary>
		/// Exposes the inner editors so other code can reach them; the operator combo boxes are
		/// exposed only as Control.
		/// </summary>
		internal SingleLineIECTextEditorControl TextBoxExpression { get { return _tbExpression; } }
		internal SingleLineIECTextEditorControl TextBoxLowerBoundExpression { get { return _tbLowerBound; } }
		internal Control ComboBoxLowerBoundOperator { get { return _cmbOperatorLowerBound; } }
		internal SingleLineIECTextEditorControl TextBoxUpperBoundExpression { get { return _tbUpperBound; } }
		internal Control ComboBoxUpperBoundOperator { get { return _cmbOperatorUpperBound; } }
		internal SingleLineIECTextEditorControl TextBoxHysteresis { get { return _tbHysteresis; } }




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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreaDetailView));
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this._tbExpression = new _3S.ElreVia.AlarmConfigurationEditors.Common.SingleLineIECTextEditorControl();
			this._lbExpression = new System.Windows.Forms.Label();
			this._lbHysteresis = new System.Windows.Forms.Label();
			this._cmbOperatorLowerBound = new System.Windows.Forms.ComboBox();
			this._tbUpperBound = new _3S.ElreVia.AlarmConfigurationEditors.Common.SingleLineIECTextEditorControl();
			this._lbArea = new System.Windows.Forms.Label();
			this._tbLowerBound = new _3S.ElreVia.AlarmConfigurationEditors.Common.SingleLineIECTextEditorControl();
			this._tbExpressionReadonly = new System.Windows.Forms.TextBox();
			this._cmbOperatorUpperBound = new System.Windows.Forms.ComboBox();
			this._tbHysteresis = new _3S.ElreVia.AlarmConfigurationEditors.Common.SingleLineIECTextEditorControl();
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
			// _lbHysteresis
			// 
			resources.ApplyResources(this._lbHysteresis, "_lbHysteresis");
			this._lbHysteresis.Name = "_lbHysteresis";
			// 
			// _cmbOperatorLowerBound
			// 
			this._cmbOperatorLowerBound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbOperatorLowerBound.FormattingEnabled = true;
			resources.ApplyResources(this._cmbOperatorLowerBound, "_cmbOperatorLowerBound");
			this._cmbOperatorLowerBound.Name = "_cmbOperatorLowerBound";
			this._cmbOperatorLowerBound.SelectedIndexChanged += new System.EventHandler(this._cmbOperatorLowerBound_SelectedIndexChanged);
			// 
			// _tbUpperBound
			// 
			resources.ApplyResources(this._tbUpperBound, "_tbUpperBound");
			this._tbUpperBound.Name = "_tbUpperBound";
			// 
			// _lbArea
			// 
			resources.ApplyResources(this._lbArea, "_lbArea");
			this._lbArea.Name = "_lbArea";
			// 
			// _tbLowerBound
			// 
			resources.ApplyResources(this._tbLowerBound, "_tbLowerBound");
			this._tbLowerBound.Name = "_tbLowerBound";
			// 
			// _tbExpressionReadonly
			// 
			resources.ApplyResources(this._tbExpressionReadonly, "_tbExpressionReadonly");
			this._tbExpressionReadonly.Name = "_tbExpressionReadonly";
			this._tbExpressionReadonly.ReadOnly = true;
			// 
			// _cmbOperatorUpperBound
			// 
			this._cmbOperatorUpperBound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbOperatorUpperBound.FormattingEnabled = true;
			resources.ApplyResources(this._cmbOperatorUpperBound, "_cmbOperatorUpperBound");
			this._cmbOperatorUpperBound.Name = "_cmbOperatorUpperBound";
			this._cmbOperatorUpperBound.SelectedIndexChanged += new System.EventHandler(this._cmbOperatorUpperBound_SelectedIndexChanged);
			// 
			// _tbHysteresis
			// 
			resources.ApplyResources(this._tbHysteresis, "_tbHysteresis");
			this._tbHysteresis.Name = "_tbHysteresis";
			// 
			// AreaDetailView
			// 
			this.Controls.Add(this._tbHysteresis);
			this.Controls.Add(this._cmbOperatorUpperBound);
			this.Controls.Add(this._tbExpressionReadonly);
			this.Controls.Add(this._tbLowerBound);
			this.Controls.Add(this._lbArea);
			this.Controls.Add(this._tbUpperBound);
			this.Controls.Add(this._cmbOperatorLowerBound);
			this.Controls.Add(this._lbHysteresis);
			this.Controls.Add(this._lbExpression);
			this.Controls.Add(this._tbExpression);
			resources.ApplyResources(this, "$this");
			this.Name = "AreaDetailView";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion




		#region Basic observation view

		/// <summary>
		/// Attached by InitializeIntellisenseNumericObservation, not by InitializeComponent, so it
		/// fires only after that call.
		/// </summary>
		private void _tbExpression_TextChanged(object sender, EventArgs e)
		{
			if ( !_bFromController )
			{
				_alarmGroupObjectEditorViewListener.ObservedExpressionChanged( _observationType, _tbExpression.Text );
			}
		}

		/// <summary>
		/// Wired in InitializeComponent, so it can fire as soon as the view exists; the cast relies
		/// on FillComboBox adding only OperatorAdapter items.
		/// </summary>
		private void _cmbOperatorLowerBound_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_bFromController)
			{
				OperatorAdapter newOperator = (OperatorAdapter)_cmbOperatorLowerBound.SelectedItem;
				_alarmGroupObjectEditorViewListener.LowerBoundOperatorChanged( _observationType, newOperator );
			}
		}

		private void _tbLowerBound_TextChanged(object sender, EventArgs e)
		{
			if (!_bFromController)
			{
				_alarmGroupObjectEditorViewListener.LowerBoundExpressionChanged( _observationType, _tbLowerBound.Text );
			}
		}

		private void _cmbOperatorUpperBound_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_bFromController)
			{
				OperatorAdapter newOperator = (OperatorAdapter)_cmbOperatorUpperBound.SelectedItem;
				_alarmGroupObjectEditorViewListener.UpperBoundOperatorChanged( _observationType, newOperator );
			}
		}

		private void _tbUpperBound_TextChanged(object sender, EventArgs e)
		{
			if (!_bFromController)
			{
				_alarmGroupObjectEditorViewListener.UpperBoundExpressionChanged( _observationType, _tbUpperBound.Text );
			}
		}

		private void _tbHysteresis_TextChanged(object sender, EventArgs e)
		{
			if (!_bFromController)
			{
				_alarmGroupObjectEditorViewListener.HysteresisExpressionChanged(_observationType, _tbHysteresis.Text);
			}
		}



		/// <summary>
		/// Must run after construction: it prepares all four expression editors with the same
		/// project and input assistant context, then attaches their text change handlers.
		/// </summary>
		internal void InitializeIntellisenseNumericObservation(
			int iProjectHandle,
			Guid applObjectGuid, 
			IInputAssistantCategory[] inputAssistantCategories,
			IInputAssistantCategory[] intellisenseCategories, 
			IAlarmObjectEditorModelListener alarmObjectEditorModelListener  )
		{
			_tbExpression.InitializeIntellisense(iProjectHandle, applObjectGuid, inputAssistantCategories, intellisenseCategories, alarmObjectEditorModelListener);
			_tbLowerBound.InitializeIntellisense(iProjectHandle, applObjectGuid, inputAssistantCategories, intellisenseCategories, alarmObjectEditorModelListener);
			_tbUpperBound.InitializeIntellisense(iProjectHandle, applObjectGuid, inputAssistantCategories, intellisenseCategories, alarmObjectEditorModelListener);
			_tbHysteresis.InitializeIntellisense(iProjectHandle, applObjectGuid, inputAssistantCategories, intellisenseCategories, alarmObjectEditorModelListener);

			// init event handlers
			this._tbExpression.AttachEventHandler(this._tbExpression_TextChanged);
			this._tbLowerBound.AttachEventHandler(this._tbLowerBound_TextChanged);
			this._tbUpperBound.AttachEventHandler(this._tbUpperBound_TextChanged);
			this._tbHysteresis.AttachEventHandler(this._tbHysteresis_TextChanged);
		}




		/// <summary>
		/// Clearing and refilling a combo box can change its selection and raise
		/// SelectedIndexChanged, which the flag keeps from reaching the listener; afterwards
		/// nothing is selected until one of the operator change methods picks an item.
		/// </summary>
		internal void SetSupportedOperators(IAreaObservation areaObservation, OperatorAdapter[] lowerBoundsOperators, OperatorAdapter[] upperBoundsOperators)
		{
			_bFromController = true;
			try
			{
				FillComboBox( _cmbOperatorLowerBound, lowerBoundsOperators );
				FillComboBox( _cmbOperatorUpperBound, upperBoundsOperators );
			}
			finally
			{
				_bFromController = false;
			}
		}

		/// <summary>
		/// Writes the same text into the editable box and its read-only mirror, keeping the two
		/// identical.
		/// </summary>
		internal void ObservedExpressionChanged(string stExpression)
		{
			_bFromController = true;
			try
			{
				_tbExpression.Text = stExpression;
				_tbExpressionReadonly.Text = stExpression;
			}
			finally
			{
				_bFromController = false;
			}
		}

		/// <summary>
		/// The item is looked up among the entries loaded by SetSupportedOperators, so those lists
		/// have to be filled first.
		/// </summary>
		internal void LowerBoundOperatorChanged(ObservationType observationType, OperatorAdapter operatorAdapter )
		{
			_bFromController = true;
			try
			{
				_cmbOperatorLowerBound.SelectedItem = operatorAdapter;
			}
			finally
			{
				_bFromController = false;
			}
		}

		internal void LowerBoundExpressionChanged(ObservationType observationType, string stExpression)
		{
			_bFromController = true;
			try
			{
				_tbLowerBound.Text = stExpression;
			}
			finally
			{
				_bFromController = false;
			}
		}

		internal void UpperBoundOperatorChanged(ObservationType observationType, OperatorAdapter operatorAdapter)
		{
			_bFromController = true;
			try
			{
				_cmbOperatorUpperBound.SelectedItem = operatorAdapter;
			}
			finally
			{
				_bFromController = false;
			}
		}

		internal void UpperBoundExpressionChanged(ObservationType observationType, string stExpression)
		{
			_bFromController = true;
			try
			{
				_tbUpperBound.Text = stExpression;
			}
			finally
			{
				_bFromController = false;
			}
		}

		internal void HysteresisExpressionChanged(string stExpression)
		{
			_bFromController = true;
			try
			{
				_tbHysteresis.Text = stExpression;
			}
			finally
			{
				_bFromController = false;
			}
		}


		/// <summary>
		/// Null leaves the box empty; items are added in array order, which is the order shown in
		/// the drop-down.
		/// </summary>
		private void FillComboBox( ComboBox comboBox, OperatorAdapter[] operators )
		{
			comboBox.Items.Clear();
			if (operators != null)
			{
				for( int i = 0; i < operators.Length; ++i )
				{
					comboBox.Items.Add( operators[i] );
				}
			}
		}
		#endregion



		#region Layout

		private ExpressionNumericObservationControlLayoutEngine _layoutEngine;
		/// <summary>
		/// Created on first request and kept for the life of the view; WinForms asks this property
		/// for the engine on layout passes.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get
			{
				if (_layoutEngine == null)
				{
					_layoutEngine = new ExpressionNumericObservationControlLayoutEngine();
				}
				return _layoutEngine;
			}
		}



		/// <summary>
		/// Sets only horizontal positions, widths and text box heights; vertical positions stay as
		/// the designer resources set them.
		/// </summary>
		private class ExpressionNumericObservationControlLayoutEngine : LayoutEngine
		{
			public override bool Layout( object container, LayoutEventArgs layoutEventArgs)
			{
				AreaDetailView view = (AreaDetailView)container;

				/* Fix widths:
				 * - 95: width of left most label 
				 * - 60: the two combo boxes
				 *  - 5: "right margin". We left an unused space on the right of the area control.
				 * 4*15   : 4 blanks, each of 15 pixels size.
				 * available width := width of control container - "sum of above filler widths"
				 */
				int iFourAreas =DetailViewLayoutCommon.GetAvailableWidth( view.Width ) - 2*DetailViewLayoutCommon.ComboboxWidth - 4*DetailViewLayoutCommon.FillerWidth - 58;
				// The subtracted 58 is given back as 29 to each of the two outer boxes, so five
				// boxes, two combos and four fillers fill the available width up to the remainder
				// of the division by 3. At scale 1 and view width 638: available 538, iFourAreas
				// 538-120-60-58 = 300, iArea 100. At scale 1, widths below 338 make iFourAreas
				// negative, and no minimum is applied.
				int iArea = iFourAreas / 3;

				int iX = DetailViewLayoutCommon.LabelWidth;

				// At scale 1 and width 638 this is 129: lower bound box at X 95, lower combo at
				// 239, read-only expression at 314 width 100, upper combo at 429, upper bound box
				// at 504 ending at 633, leaving the 5 pixel right margin.
				int iLeftBigArea = iArea + 23 + 6;
				Rectangle rect;

				// Expression, lower bound and hysteresis share the same X and width, so they line
				// up in one column.
				rect = view._tbExpression.Bounds;
				rect.Width = iLeftBigArea;
				rect.X = iX;
				rect.Height = DetailViewLayoutCommon.TextboxHeight;
				view._tbExpression.SetBounds( rect );

				rect = view._tbLowerBound.Bounds;
				rect.Width = iLeftBigArea;
				rect.X = iX;
				rect.Height = DetailViewLayoutCommon.TextboxHeight;
				view._tbLowerBound.SetBounds( rect );

				rect = view._tbHysteresis.Bounds;
				rect.Width = iLeftBigArea;
				rect.X = iX;
				rect.Height = DetailViewLayoutCommon.TextboxHeight;
				view._tbHysteresis.SetBounds( rect );


				// Each step moves past the previous control's width plus one filler.
				iX += iLeftBigArea + DetailViewLayoutCommon.FillerWidth;

				rect = view._cmbOperatorLowerBound.Bounds;
				rect.Width = DetailViewLayoutCommon.ComboboxWidth;
				rect.X = iX;
				// Combo box heights are left as the designer set them.
				view._cmbOperatorLowerBound.Bounds = rect;

				iX += DetailViewLayoutCommon.ComboboxWidth + DetailViewLayoutCommon.FillerWidth;

				rect = view._tbExpressionReadonly.Bounds;
				rect.Width = iArea;
				rect.X = iX;
				rect.Height = DetailViewLayoutCommon.TextboxHeight;
				view._tbExpressionReadonly.Bounds = rect;

				iX += iArea + DetailViewLayoutCommon.FillerWidth;

				rect = view._cmbOperatorUpperBound.Bounds;
				rect.Width = DetailViewLayoutCommon.ComboboxWidth;
				rect.X = iX;
				view._cmbOperatorUpperBound.Bounds = rect;

				iX += DetailViewLayoutCommon.ComboboxWidth + DetailViewLayoutCommon.FillerWidth;

				rect = view._tbUpperBound.Bounds;
				rect.Width = iLeftBigArea;
				rect.X = iX;
				rect.Height = DetailViewLayoutCommon.TextboxHeight;
				view._tbUpperBound.SetBounds( rect );

				// Labels end 3 scaled pixels before the text column at LabelWidth, keeping a gap
				// between label text and boxes.
				int iLabelWidth = DetailViewLayoutCommon.LabelWidth - DetailViewLayoutCommon.ScaleHorizontally(3);

				rect = view._lbExpression.Bounds;
				rect.Width = iLabelWidth;
				view._lbExpression.Bounds = rect;

				rect = view._lbArea.Bounds;
				rect.Width = iLabelWidth;
				view._lbArea.Bounds = rect;

				rect = view._lbHysteresis.Bounds;
				rect.Width = iLabelWidth;
				view._lbHysteresis.Bounds = rect;


				// False tells WinForms that the parent needs no further layout after this pass.
				return false;
			}


		}
		#endregion




	}
}
