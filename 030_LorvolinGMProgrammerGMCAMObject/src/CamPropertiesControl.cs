/*
 * A WinForms panel that shows and edits the properties of a CAM object: the periodic flag, four
 * continuity requirements, the compile format and a point count. Reload copies values from the
 * editor's read object into the controls while a reload flag is set. Every control change runs
 * SettingsChanged. It enables Apply and rejects the polynomial format when a segment type doesn't
 * fit it. On the first change outside a reload it takes the modifiable object and keeps a clone of
 * it. Save then writes the controls into that object and restores the clone's CAM data when the
 * input fails or the user cancels.
 */
#region Using directives
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using _3S.ElreVia;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Commands;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
#endregion

namespace Lorvolin.GMProgrammer.GMCAMObject {
    /// <summary>
    /// The editor passed to Initialize backs every IEditor member and Reload, so Initialize must
    /// run before any of them.
    /// </summary>
    public class CAMPropertiesControl : UserControl, IPropertiesEditorView, IPropertiesEditorView2, IEditor {
        #region Constructors
        /// <summary>
        /// The combo box is filled after InitializeComponent because the box doesn't exist before
        /// it runs.
        /// </summary>
        public CAMPropertiesControl() {
            this.InitializeComponent();
            cbPoints.Items.AddRange(CommonData.CamPropertyPoints);
        }
        #endregion

        #region Member variables
        IEditor editor;
        bool _bDuringReload;
        /// <summary>
        /// The modifiable object, taken on the first user change and set back to null by each
        /// Reload; Save does nothing while it is null.
        /// </summary>
        ICAMObject3 _coToModify;
        /// <summary>
        /// A clone of that object, made at the same moment; Save copies its CAM data back on
        /// failure or cancel.
        /// </summary>
        ICAMObject3 _coCopy;

        int historyPoint;

        Button _btOK;
        Button _btApply;
        #endregion

        #region IEditor Members
        public int ProjectHandle {
            get { return editor.ProjectHandle; }
        }

        public Guid ObjectGuid {
            get { return editor.ObjectGuid; }
        }
        #endregion

        #region IPropertiesEditorView Members
        public Control Control {
            get { return this; }
        }

        /// <summary>
        /// Overload used with the dialog's buttons; edits enable Apply and Reload disables it.
        /// </summary>
        public void Initialize(IEditor editor, Button btOk, Button btApply) {
            if (editor == null)
                throw new ArgumentNullException("editor");

            this.editor = editor;
            _btApply = btApply;
            _btOK = btOk;
        }
        /// <summary>
        /// Without buttons, _btApply stays null. SettingsChanged then returns at once, so no
        /// modifiable object is taken and Save never writes, and the KeyPress handler blocks every
        /// key in the points box.
        /// </summary>
        public void Initialize(IEditor editor) {
            if (editor == null)
                throw new ArgumentNullException("editor");

            this.editor = editor;
        }

        public IMetaObject GetObjectToRead() {
            return editor.GetObjectToRead();
        }

        public void Reload() {
            try {
                // Assigning the controls below raises their change events; the flag stops
                // SettingsChanged from taking a modifiable object for these programmatic changes.
                _bDuringReload = true;

                IMetaObject mo = GetObjectToRead();
                System.Diagnostics.Debug.Assert(mo != null);

                IConverterToIEC converter = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);

                // read										
                ICAMObject co = (ICAMObject)mo.Object;
                cbPeriodic.Checked = co.Periodic;

                // continuity
                cbContPosition.Checked = co.GetContinuityRequirement(0);
                cbContVelocity.Checked = co.GetContinuityRequirement(1);
                cbContAcceleration.Checked = co.GetContinuityRequirement(2);
                cbContJerk.Checked = co.GetContinuityRequirement(3);

                // compile format
                ICAMObject3 co3 = mo.Object as ICAMObject3;
                // An object without the ICAMObject3 properties leaves the compile format and
                // points controls showing their earlier values.
                if (co3 == null) return;

                rbPolynomial.Checked = co3.Properties.CompileType == CAMCompileType.Polynomial3;
                rbOneDim.Checked = co3.Properties.CompileType == CAMCompileType.OneDim;
                rbTwoDim.Checked = co3.Properties.CompileType == CAMCompileType.TwoDim;

                // FindString gives -1 when no item starts with the stored count, which leaves the
                // box with no selection.
                cbPoints.SelectedIndex = cbPoints.FindString(co3.Properties.Points.ToString());
                historyPoint = co3.Properties.Points;
            }
            finally {
                // This runs even after the early return above, so the pending copy is always
                // dropped and Apply is disabled; the loaded format is the one a rejected choice
                // falls back to.
                _bDuringReload = false;
                _coToModify = null;
                _coCopy = null;

                if (_btApply != null)
                    _btApply.Enabled = false;
                buttonIndex = rbPolynomial.Checked ? 0 : rbOneDim.Checked ? 1 : 2;
            }
        }

        public void SetObject(Int32 nProjectHandle, Guid objectGuid) {
        }

        /// <summary>
        /// Writes the control values into the object taken by SettingsChanged; with no such object,
        /// nothing is written.
        /// </summary>
        public void Save(bool bCommit) {

            // Only one leading zero is stripped: "08" becomes "8", "007" becomes "07", and a lone
            // "0" stays.
            if (cbPoints.Text.Length >= 2 && cbPoints.Text.Substring(0, 1) == "0")
            {
                cbPoints.Text = cbPoints.Text.Substring(1, cbPoints.Text.Length - 1);
            }
            if (_coToModify == null)
                return;

            // bFalse is true when the update failed, that is, when the points text didn't parse.
            bool bFalse = !UpdateFromControl(_coToModify);
            _coToModify.CheckPeriod();

            // ask user for deletion
            if (_coToModify.CheckDimension())
                if (DisplayMessage.Question(Lorvolin.GMProgrammer.GMCAMObject.Properties.Resources.ObjectsMustBeDeleted, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    bFalse = true;

            // bFalse is also set when CheckDimension reports that objects must be deleted and the
            // user cancels. Only in these two cases are the edits rolled back.
            if (bFalse == false)
                return;

            // Restores the CAM data content saved in the clone at the first change.
            _coToModify.SetCAMDataContent(_coCopy.GetCAMDataContent());
        }

        /// <summary>
        /// Fetches the modifiable object from the editor and, for an IGMCAMObject, calls
        /// UpdateSegmentForSpline before returning it; a null object is passed through.
        /// </summary>
        public IMetaObject GetObjectToModify() {
            IMetaObject mo = editor.GetObjectToModify();
            IGMCAMObject cao = mo?.Object as IGMCAMObject;
            if (cao != null) {
                cao.UpdateSegmentForSpline(type: true, needtoupdate: false);
            }
            return mo;
        }

        /// <summary>
        /// Handler for every checkbox and radio button change and for the points text.
        /// </summary>
        void SettingsChanged(object sender, EventArgs e) {
            bool flag = false;
            if (_btApply == null)
                return;
            if (!_btApply.Enabled)
                _btApply.Enabled = true;
            // Same leading-zero trimming as Save; setting Text raises TextChanged, which re-enters
            // this handler with the trimmed text.
            if (cbPoints.Text.Length >= 2 && cbPoints.Text.Substring(0, 1) == "0")
            {
                cbPoints.Text = cbPoints.Text.Substring(1, cbPoints.Text.Length - 1);
            }
            ICAMObject coMetaObject1 = this.GetObjectToRead().Object as ICAMObject;
            if (rbPolynomial.Checked)
            {
                for (int index = 0; index < coMetaObject1.NumberOfSegments; ++index)
                {
                    ICAMSegment campSegment = coMetaObject1.GetSegment(index);
                    // Polynomial is allowed only if each segment's type contains "Line", "Spline
                    // 4-3-4", "Poly3" or "Poly5"; the first segment matching none of them stops
                    // the loop.
                    if (!campSegment.SegmentType.Contains("Line") &
                    !campSegment.SegmentType.Contains("Spline 4-3-4") &
                    !campSegment.SegmentType.Contains("Poly3") &
                    !campSegment.SegmentType.Contains("Poly5"))
                    {
                        flag = true;
                        Engine.MessageService.Error(Lorvolin.GMProgrammer.GMCAMObject.Properties.Resources.CamObject_GroupFormErr);
                        // The radio buttons revert to the last accepted format in buttonIndex.
                        // Index 0 is the rejected polynomial format itself, so that case falls
                        // back to two-dim. Setting Checked raises CheckedChanged and re-enters
                        // this handler.
                        if (buttonIndex == 2)
                            rbTwoDim.Checked = true;
                        else if (buttonIndex == 1)
                            rbOneDim.Checked = true;
                        else if (buttonIndex == 0)
                            rbTwoDim.Checked = true;
                        else
                        {
                            rbTwoDim.Checked = true;
                            rbOneDim.Checked = rbPolynomial.Checked = false;
                        }
                        break;
                    }
                }
            }
            // buttonIndex records only accepted formats: 0 polynomial, 1 one-dim, 2 two-dim.
            if (!flag)
            {
                if (rbTwoDim.Checked)
                    buttonIndex = 2;
                if (rbOneDim.Checked)
                    buttonIndex = 1;
                if (rbPolynomial.Checked)
                    buttonIndex = 0;
            }
            // The points box is enabled only for the one-dim and two-dim formats.
            this.cbPoints.Enabled = !rbPolynomial.Checked;
            // A modifiable object and its clone are taken only once per session, at the first
            // change after a Reload.
            if (_bDuringReload || _coToModify != null)
                return;
            IMetaObject objectToModify = this.GetObjectToModify();
            if (objectToModify == null)
                return;
            _coToModify = (ICAMObject3)objectToModify.Object;
            _coCopy = (ICAMObject3)((ICloneable)_coToModify).Clone();
        }

        /// <summary>
        /// Returns false only when the points text fails to parse; by then the other values are
        /// already written.
        /// </summary>
        bool UpdateFromControl(ICAMObject co) {
            bool result = true;
            co.Periodic = cbPeriodic.Checked;
            co.SetContinuityRequirement(0, cbContPosition.Checked);
            co.SetContinuityRequirement(1, cbContVelocity.Checked);
            co.SetContinuityRequirement(2, cbContAcceleration.Checked);
            co.SetContinuityRequirement(3, cbContJerk.Checked);

            ICAMObject3 co3 = co as ICAMObject3;
            if (co3 != null) {
                if (rbPolynomial.Checked)
                    co3.Properties.CompileType = CAMCompileType.Polynomial3;
                else if (rbOneDim.Checked)
                    co3.Properties.CompileType = CAMCompileType.OneDim;
                else if (rbTwoDim.Checked)
                    co3.Properties.CompileType = CAMCompileType.TwoDim;
            }
            else {
                rbTwoDim.Checked = true;
                rbOneDim.Checked = rbPolynomial.Checked = false;
            }

            try {  	// for verify
                 
                // int.Parse throws on empty text or on a value beyond Int32 range, such as
                // "99999999999"; the catch turns any exception into an error message and a false
                // result.
                co3.Properties.Points = int.Parse(cbPoints.Text);

            }
            catch {
                result = false;
                Engine.MessageService.Error(Lorvolin.GMProgrammer.GMCAMObject.Properties.Resources.CamObject_ValueCheckErr);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Commas become dots, so "1,5" is read as 1.5 through the IEC converter; text with neither
        /// '.' nor 'e', such as "12", is parsed as a long and widened to 12.0.
        /// </summary>
        double ConvStringToLreal(string value) {
            // converts a string value to "LREAL" (get points value from combo box(string)) 
            IConverterFromIEC apConv = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            value = value.Replace(',', '.');
            double result;

            // decimal?
            if (value.IndexOf('.') == -1 && value.IndexOf('e') == -1) {
                result = long.Parse(value.ToString());
            }
            else {
                object val;
                TypeClass type;
                apConv.GetReal(value, out val, out type);
                result = (double)val;
            }
            return result;
        }
        #endregion

        #region private member
        /// <summary>
        /// Last accepted compile format, set by Reload and by SettingsChanged; a rejected
        /// polynomial choice reverts to it.
        /// </summary>
        int buttonIndex;
        #endregion

        /// <summary>
        /// Each key is marked handled first, so only digits and backspace (char 8) reach the box;
        /// when an Apply button is present, any key press also enables it.
        /// </summary>
        private void CbPoints_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = true;
            if (_btApply == null)
                return;
            if (!_btApply.Enabled)
                _btApply.Enabled = true;

            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)8)
                e.Handled = false;
        }

        #region Visual Studio generated stuff
        private System.Windows.Forms.Label lElements;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox gbContinuity;
        private System.Windows.Forms.GroupBox gbCompileFormat;
        private System.Windows.Forms.CheckBox cbPeriodic;
        private System.Windows.Forms.CheckBox cbContPosition;
        private System.Windows.Forms.CheckBox cbContVelocity;
        private System.Windows.Forms.CheckBox cbContAcceleration;
        private System.Windows.Forms.CheckBox cbContJerk;
        private System.Windows.Forms.ComboBox cbPoints;
        private System.Windows.Forms.RadioButton rbPolynomial;
        private System.Windows.Forms.RadioButton rbOneDim;
        private System.Windows.Forms.RadioButton rbTwoDim;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer wires each checkbox's and radio button's CheckedChanged and the points
        /// box's TextChanged to SettingsChanged, and the points box's KeyPress to
        /// CbPoints_KeyPress.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CAMPropertiesControl));
            this.lElements = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbPeriodic = new System.Windows.Forms.CheckBox();
            this.gbContinuity = new System.Windows.Forms.GroupBox();
            this.cbContPosition = new System.Windows.Forms.CheckBox();
            this.cbContVelocity = new System.Windows.Forms.CheckBox();
            this.cbContAcceleration = new System.Windows.Forms.CheckBox();
            this.cbContJerk = new System.Windows.Forms.CheckBox();
            this.gbCompileFormat = new System.Windows.Forms.GroupBox();
            this.rbPolynomial = new System.Windows.Forms.RadioButton();
            this.cbPoints = new System.Windows.Forms.ComboBox();
            this.rbTwoDim = new System.Windows.Forms.RadioButton();
            this.rbOneDim = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.gbContinuity.SuspendLayout();
            this.gbCompileFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // lElements
            // 
            resources.ApplyResources(this.lElements, "lElements");
            this.lElements.Name = "lElements";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.cbPeriodic);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbPeriodic
            // 
            resources.ApplyResources(this.cbPeriodic, "cbPeriodic");
            this.cbPeriodic.Name = "cbPeriodic";
            this.cbPeriodic.UseVisualStyleBackColor = true;
            this.cbPeriodic.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // gbContinuity
            // 
            resources.ApplyResources(this.gbContinuity, "gbContinuity");
            this.gbContinuity.Controls.Add(this.cbContPosition);
            this.gbContinuity.Controls.Add(this.cbContVelocity);
            this.gbContinuity.Controls.Add(this.cbContAcceleration);
            this.gbContinuity.Controls.Add(this.cbContJerk);
            this.gbContinuity.Name = "gbContinuity";
            this.gbContinuity.TabStop = false;
            // 
            // cbContPosition
            // 
            resources.ApplyResources(this.cbContPosition, "cbContPosition");
            this.cbContPosition.Name = "cbContPosition";
            this.cbContPosition.UseVisualStyleBackColor = true;
            this.cbContPosition.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // cbContVelocity
            // 
            resources.ApplyResources(this.cbContVelocity, "cbContVelocity");
            this.cbContVelocity.Name = "cbContVelocity";
            this.cbContVelocity.UseVisualStyleBackColor = true;
            this.cbContVelocity.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // cbContAcceleration
            // 
            resources.ApplyResources(this.cbContAcceleration, "cbContAcceleration");
            this.cbContAcceleration.Name = "cbContAcceleration";
            this.cbContAcceleration.UseVisualStyleBackColor = true;
            this.cbContAcceleration.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // cbContJerk
            // 
            resources.ApplyResources(this.cbContJerk, "cbContJerk");
            this.cbContJerk.Name = "cbContJerk";
            this.cbContJerk.UseVisualStyleBackColor = true;
            this.cbContJerk.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // gbCompileFormat
            // 
            resources.ApplyResources(this.gbCompileFormat, "gbCompileFormat");
            this.gbCompileFormat.Controls.Add(this.rbPolynomial);
            this.gbCompileFormat.Controls.Add(this.cbPoints);
            this.gbCompileFormat.Controls.Add(this.rbTwoDim);
            this.gbCompileFormat.Controls.Add(this.rbOneDim);
            this.gbCompileFormat.Controls.Add(this.lElements);
            this.gbCompileFormat.Name = "gbCompileFormat";
            this.gbCompileFormat.TabStop = false;
            // 
            // rbPolynomial
            // 
            resources.ApplyResources(this.rbPolynomial, "rbPolynomial");
            this.rbPolynomial.Name = "rbPolynomial";
            this.rbPolynomial.TabStop = true;
            this.rbPolynomial.UseVisualStyleBackColor = true;
            this.rbPolynomial.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // cbPoints
            // 
            resources.ApplyResources(this.cbPoints, "cbPoints");
            this.cbPoints.FormattingEnabled = true;
            this.cbPoints.Name = "cbPoints";
            this.cbPoints.TextChanged += new System.EventHandler(this.SettingsChanged);
            this.cbPoints.KeyPress += new KeyPressEventHandler(this.CbPoints_KeyPress);
            // 
            // rbTwoDim
            // 
            resources.ApplyResources(this.rbTwoDim, "rbTwoDim");
            this.rbTwoDim.Name = "rbTwoDim";
            this.rbTwoDim.TabStop = true;
            this.rbTwoDim.UseVisualStyleBackColor = true;
            this.rbTwoDim.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // rbOneDim
            // 
            resources.ApplyResources(this.rbOneDim, "rbOneDim");
            this.rbOneDim.Name = "rbOneDim";
            this.rbOneDim.TabStop = true;
            this.rbOneDim.UseVisualStyleBackColor = true;
            this.rbOneDim.CheckedChanged += new System.EventHandler(this.SettingsChanged);
            // 
            // CAMPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbCompileFormat);
            this.Controls.Add(this.gbContinuity);
            this.Name = "CAMPropertiesControl";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbContinuity.ResumeLayout(false);
            this.gbContinuity.PerformLayout();
            this.gbCompileFormat.ResumeLayout(false);
            this.gbCompileFormat.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
