/*
 * Shows and validates graph display settings for a CAM object: the master scale interval
 * (Distance) and the slave axis minimum and maximum, each with an auto or manual radio choice. The
 * constructor fills missing defaults into the CAM object and loads the controls. Every text or
 * radio change reruns CheckValue, which validates all three boxes, shows a warning panel only for
 * a group in manual mode, and enables OK only while no warning is shown. KeyPress handlers filter
 * typed characters, and TryParse converts text through the IEC real converter. The caller reads
 * the results through the public properties after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using _3S.ElreVia.Core.LanguageModel;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public partial class GraphSetting : Form
    {
        private IGMCAMObject gmcamobject = null;
        private string distance;

        public GraphSetting(IGMCAMObject camobject)
        {
            InitializeComponent();

            // The default is written into the caller's object itself, not just into the form.
            if (string.IsNullOrEmpty(camobject.Distance))
            {
                camobject.Distance = "20";
            }

            // If either slave bound is missing, both are rebuilt from the object's positions. The
            // regex turns every character other than a digit or '-' into '.', so "12,5" becomes
            // "12.5", which TryParse accepts.
            if (string.IsNullOrEmpty(camobject.EditorSlaveMaxSetting) || string.IsNullOrEmpty(camobject.EditorSlaveMinSetting))
            {
                camobject.EditorSlaveMaxSetting = Regex.Replace(camobject.MaxPostion.ToString(), "[^0-9-]", ".");
                camobject.EditorSlaveMinSetting = Regex.Replace(camobject.MinPostion.ToString(), "[^0-9-]", ".");
            }

            this.gmcamobject = camobject;

            this.masterAutoSetting.Checked = camobject.IsAutoSet;
            this.manualmaster.Checked = !camobject.IsAutoSet;
            // This copy is returned by Distance and is later replaced by CheckValue only with a
            // valid whole number.
            this.distance = camobject.Distance;

            this.slaveAutoSetting.Checked = camobject.IsSlaveAreaAutoSet;
            this.manualslave.Checked = !camobject.IsSlaveAreaAutoSet;

            // Each Text assignment raises TextChanged and reruns CheckValue. The radio states are
            // set first, so the final validation sees the loaded modes and values together.
            this.scaleInterval.Text = this.distance;
            this.slaveMax.Text = camobject.EditorSlaveMaxSetting;
            this.slaveMin.Text = camobject.EditorSlaveMinSetting;
        }

        public bool IsSlaveAutoset => this.slaveAutoSetting.Checked;

        public string EditorSlaveMaxSetting => this.slaveMax.Text;

        public string EditorSlaveMinSetting => this.slaveMin.Text;

        /// <summary>
        /// Because CheckValue only updates the field for an in-range integer, an invalid entry
        /// leaves Distance at the last valid value.
        /// </summary>
        public string Distance { get => distance; set => distance = value; }
        public bool IsAutoset => masterAutoSetting.Checked;

        private void ScaleInterval_TextChanged(object sender, EventArgs e)
        {
            this.CheckValue(sender as TextBox);
        }

        /// <summary>
        /// The sender is ignored, because all three boxes are re-validated on every call. Both
        /// warnings are cleared first and then rebuilt from scratch, so a fixed error disappears at
        /// once.
        /// </summary>
        private void CheckValue(Object sender)
        {
            int distanceIntVar = 0;
            double master, minSlave, maxSlave;
           
            this.WarningPanal.Visible = false;
            this.WarningPanal1.Visible = false;
            this.okBtb.Enabled = true;

            if (TryParse(this.scaleInterval.Text, out master))
            {
                // The master interval must lie in 0..999999, and it must also pass int.TryParse
                // below. For example, "12.5" parses as a double but is rejected as invalid input.
                if (master > (double)999999 || master < 0)
                {
                    this.WarningPanal1.Visible = !this.masterAutoSetting.Checked;
                    this.WarningLable1.Text = string.Format(Resources.GrapSetting_OutOfRange, "0", "999999");

                }
                else if (!int.TryParse(this.scaleInterval.Text, out distanceIntVar))
                {
                    this.okBtb.Enabled = false;
                    this.WarningPanal1.Visible = !this.masterAutoSetting.Checked;
                    this.WarningLable1.Text = Resources.GrapSetting_ErrInvalidInput;
                }
                else
                {
                    // The value is normalised through int, so "007" is stored as "7".
                    this.distance = distanceIntVar.ToString();
                }
            }
            else
            {
                this.WarningPanal1.Visible = !this.masterAutoSetting.Checked;
                this.WarningLable1.Text = Resources.GrapSetting_ErrInvalidInput;
            }

            // Because of short-circuiting, the minimum is not parsed when the maximum fails.
            // Either failure gives the same invalid-input warning.
            if (TryParse(this.slaveMax.Text, out maxSlave) && TryParse(this.slaveMin.Text, out minSlave)) 
            {
                if (maxSlave > (double)999999 || maxSlave < (double)-999999 || minSlave > (double)999999 || minSlave < (double)-999999)
                {
                    this.WarningPanal.Visible = !this.slaveAutoSetting.Checked;
                    this.WarningLable.Text = string.Format(Resources.GrapSetting_OutOfRange, "-999999", "999999");
                }
                else if (minSlave > maxSlave || minSlave == maxSlave)
                {
                    // Equal bounds are rejected as well as reversed ones; for example, min 5 and
                    // max 5 shows this warning.
                    this.WarningPanal.Visible = !this.slaveAutoSetting.Checked;
                    this.WarningLable.Text = Resources.GrapSetting_ErrMinGTMax;
                }
            }
            else
            {
                this.WarningPanal.Visible = !this.slaveAutoSetting.Checked;
                this.WarningLable.Text = Resources.GrapSetting_ErrInvalidInput;
            }
           
            // Warning panels are only made visible in manual mode, so a group set to auto never
            // blocks OK, even when its text is invalid.
            this.okBtb.Enabled = !this.WarningPanal.Visible && !this.WarningPanal1.Visible;
        }

        /// <summary>
        /// Only digits and backspace (char 8) get through. Every other key, including '.' and '-',
        /// is swallowed, so typing can only produce a non-negative integer.
        /// </summary>
        private void ScaleInterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            int textLength = this.scaleInterval.Text.Length;
                        
            // Skip if the key is a back space
            if (e.KeyChar.CompareTo((char)8) == 0)
            {
            }
            // If the key is not a number.
            else if (e.KeyChar.CompareTo('0') < 0 || e.KeyChar.CompareTo('9') > 0)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only the two auto buttons are wired to this handler. CheckedChanged also fires when a
        /// button is unchecked, so choosing manual reaches here too and enables the matching boxes.
        /// </summary>
        private void MasterAutoSetting_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radiobutton = sender as RadioButton;
            if (radiobutton != null)
            {
                if (radiobutton == this.masterAutoSetting)
                {
                    this.scaleInterval.Enabled = !radiobutton.Checked;
                }

                if (radiobutton == this.slaveAutoSetting)
                {
                    this.slaveMax.Enabled = !radiobutton.Checked;
                    this.slaveMin.Enabled = !radiobutton.Checked;
                    // The slave warning is hidden straight away, but the CheckValue call below
                    // decides its final state.
                    this.WarningPanal.Visible = false;

                }
                
                // Validation reruns so the warnings and the OK button match the new mode.
                this.CheckValue(this.slaveMax);
            }          
        }

        /// <summary>
        /// Backspace and digits always pass. For '.' and '-', the key is tried by inserting it at
        /// the caret and parsing the result; the current selection is ignored for this trial.
        /// </summary>
        private void SlaveManual_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox text = sender as TextBox;

            if (e.KeyChar != (char) 8)
            {
                int textLength = text.Text.Length;

                if (e.KeyChar == '.')
                {
                    double value;
                    bool flag = false;
                    bool flag1 = false;
                    flag1 = this.TryParse(text.Text, out value);
                    flag = this.TryParse(text.Text.Insert(text.SelectionStart, e.KeyChar.ToString()), out value); 

                    // A dot is blocked only when the current text parses and the text with the dot
                    // does not. For example, "1.5" followed by '.' gives "1.5.", which has two
                    // dots, so the key is blocked.
                    if (!flag || text.SelectionStart != textLength)
                    {
                        if (flag1 && !flag)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == '-')
                {
                    double value;
                    bool flag = false;
                    bool flag1 = false;

                    flag1 = this.TryParse(text.Text, out value);
                    flag = this.TryParse(text.Text.Insert(text.SelectionStart, e.KeyChar.ToString()), out value);

                    string textVar = text.Text.ToString();

                    if ((text.SelectionStart + text.SelectionLength) <= textVar.Length)
                    {
                        textVar = textVar.Remove(text.SelectionStart, text.SelectionLength);
                    }

                    // For a minus sign, the same rule applies. For example, "5" with the caret at
                    // the end would become "5-", which long.Parse rejects while "5" parses, so the
                    // key is blocked.
                    if (!flag)
                    {
                        if (flag1)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }                      
                    }
                    else 
                    {
                        if (!textVar.Contains(e.KeyChar.ToString()))
                        {
                            e.Handled = true;

                            if (flag)
                            {
                                e.Handled = false;
                            }
                        }
                    }
                }
                else
                {
                    // Any other character that is not a digit is blocked.
                    if (e.KeyChar.CompareTo('0') < 0 || e.KeyChar.CompareTo('9') > 0)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Text without a dot goes through long.Parse, so a sign is allowed, and empty text,
        /// letters or overflow throw and give false. Text with one dot goes through the IEC
        /// converter. Text with two or more dots returns false. On failure, value stays 0.
        /// </summary>
        private bool TryParse(string s, out double value)
        {
            IConverterFromIEC converterFromIEC = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            value = 0;
            try
            {
                if (s.IndexOf('.') == -1)
                {
                    value = (double)long.Parse(s);
                }
                else
                {
                    object tmpValue;
                    TypeClass tmpErrType;
                    int index = s.IndexOf('.');
                    // A trailing dot gets "0" appended, so a partly typed "3." is checked as "3.0"
                    // and accepted.
                    if (index == s.Length - 1) // It means the '.' is the last charactor
                    {
                        string temp = s + "0";
                        converterFromIEC.GetReal(temp, out tmpValue, out tmpErrType);
                    }
                    else
                    {
                        index = s.IndexOf('.', index + 1);
                        if (index == -1)
                        {
                            converterFromIEC.GetReal(s, out tmpValue, out tmpErrType);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // The unboxing cast needs tmpValue to be a boxed double. Any other type, or
                    // null, throws, and the catch turns that into false.
                    value = (double)tmpValue;
                }
              
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
