/*
 * Shows the parameters of one named CAM profile in an editable grid and writes accepted edits back
 * into the CAM object. The constructor builds the rows once from the stored profile data through
 * InitData. Typing in the "input" column is then filtered key by key. DataGridView1_CellValidating
 * parses the text and, when the number changed, has CheckValue store it in rotary.Profiledatas and
 * mark bad rows. The resulting CellValueChanged makes SaveData persist the array with an undo
 * snapshot unless a value cell still carries error text, and DataGridView1_CellValidated then
 * rewrites the cell in normalized form.
 */
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    ///サーボ機能から、プロファイル情報を更新する処理
    /// </summary>
    public class CAMProfileWindow : UserControl
    {
        /// <summary>
        /// Editor that supplies the CAM object, takes undo snapshots and refreshes the other tabs
        /// after a save.
        /// </summary>
        private GMCAMEditor _editor;
        /// <summary>
        /// Profile parsed from the CAM object; its ItemName, Profiledatas, ProfileDataTypes and
        /// range arrays are indexed by grid row, so row i describes item i.
        /// </summary>
        private RotaryknifeBase rotary;
        /// <summary>
        /// Profile name given to the constructor; UpdataProfile reloads the profile under this
        /// name.
        /// </summary>
        private string name;
        /// <summary>
        /// Grid whose columns are project, input, unit, SettingValue and content in that order;
        /// only input, at index 1, is editable.
        /// </summary>
        private DataGridView Rotaryknife;
        private PictureBox pictureBox1;
        private GroupBox RotaryknifeName;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn project;
        private DataGridViewTextBoxColumn input;
        private DataGridViewTextBoxColumn unit;
        private DataGridViewTextBoxColumn SettingValue;
        private DataGridViewTextBoxColumn content;
        private IContainer components = null;

        public CAMProfileWindow(GMCAMEditor editor, string name)
        {
            _editor = editor;
            this.InitializeComponent();
            RotaryknifeName.Dock = DockStyle.Fill;
            // The caption is set before InitData because InitData fetches the profile data by
            // RotaryknifeName.Text; InitData uses its parameter rather than this.name, which is
            // assigned only afterwards.
            RotaryknifeName.Text = name;
            this.InitData(name);
            this.name = name;
        }

        /// <summary>
        /// Raised with the error result boxed as the sender (true when some row is invalid) and
        /// null event data; UpdateData and CheckValue invoke it directly, so a handler has to be
        /// attached before they run.
        /// </summary>
        public event EventHandler OnErrorTextShowing;

        /// <summary>
        /// 編集結果を確定保存する処理（このインスタンス内）
        /// </summary>
        public void UpdataProfile()
        {
            // Reloads the grid from the current CAM object; persisting edits happens in SaveData
            // when a cell value changes.
            this.UpdateData(name);
        }

        /// <summary>
        /// 値を更新する
        /// </summary>
        private void UpdateData(string name)
        {
            // Requests the CAM object with false, as InitData does; only SaveData passes true
            // before changing it.
            IGMCAMObject camObj = _editor.GetCAMObject(false) as IGMCAMObject;
            if (camObj == null || camObj.CAMSegmentManager == null)
                return;
            // The profile is rebuilt from the stored data, replacing the previous rotary instance
            // and its values.
            rotary = ProfileSegmentManager.CreaProfileSegment(name, camObj.GetProfilesdata(RotaryknifeName.Text));
            if (rotary == null)
                return;
            // Keeps OnValueChanged from calling SaveData, and so from taking an undo snapshot,
            // while cells are rewritten here.
            isUpdating = true;

            // Expects the grid to still have one row per item as created by InitData.
            for (int i = 0; i < rotary.ItemName.Length; i++)
            {
                Rotaryknife.Rows[i].Cells[1].Value = rotary.Profiledatas[i];
                // Row 0 keeps the raw double and the other rows become strings. A whole number
                // gets ".0" appended, so 5 becomes "5.0". Otherwise every character other than a
                // digit, sign or E/e becomes '.', so a comma decimal separator such as "2,5" turns
                // into "2.5".
                if (i != 0)
                {
                    double baseD = rotary.Profiledatas[i];
                    double numB = baseD % 1;
                    if (numB == 0)
                        Rotaryknife.Rows[i].Cells[1].Value = Rotaryknife.Rows[i].Cells[1].Value?.ToString() + ".0";
                    else
                        Rotaryknife.Rows[i].Cells[1].Value = Regex.Replace(Rotaryknife.Rows[i].Cells[1].Value.ToString(), @"[^0-9-+Ee]", ".");
                }
                // Reruns the check on each reloaded value, which also writes the displayed number
                // back into rotary.Profiledatas[i] and refreshes every row's error text.
                bool error = CheckValue(columnofvalue, i, Rotaryknife.Rows[i].Cells[columnofvalue].Value.ToString());
                OnErrorTextShowing(error, null);
            }
            isUpdating = false;
        }

        /// <summary>
        /// 行を作成する
        /// </summary>
        private void InitData(string name)
        {
            // If the CAM object, its segment manager or the profile is missing, the grid stays
            // empty and no change handler is attached.
            IGMCAMObject camObj = _editor.GetCAMObject(false) as IGMCAMObject;
            if (camObj == null || camObj.CAMSegmentManager == null)
                return;
            rotary = ProfileSegmentManager.CreaProfileSegment(name, camObj.GetProfilesdata(RotaryknifeName.Text));
            if (rotary == null)
                return;

            for (int i = 0; i < rotary.ItemName.Length; i++)
            {
                // The object array follows the column order set in InitializeComponent: name,
                // value, unit, range text, description.
                int index = Rotaryknife.Rows.Add(new object[]
                {
                    rotary.ItemName[i], rotary.Profiledatas[i],
                    rotary.ItemUnit[i], rotary.ItemRangeForShowing[i],
                    rotary.ItemContent[i],
                });
                // Same formatting as in UpdateData: the first row keeps its raw number, and later
                // rows get a text form with a '.' decimal point.
                if (index != 0)
                {
                    double baseD = rotary.Profiledatas[i];
                    double numB = baseD % 1;
                    if (numB == 0)
                        Rotaryknife.Rows[index].Cells[1].Value = Rotaryknife.Rows[index].Cells[1].Value?.ToString() + ".0";
                    else
                        Rotaryknife.Rows[index].Cells[1].Value = Regex.Replace(Rotaryknife.Rows[index].Cells[1].Value.ToString(), @"[^0-9-+Ee]", ".");
                }
            }
            // Subscribed only after all rows exist, so filling the grid does not call SaveData.
            Rotaryknife.CellValueChanged += new DataGridViewCellEventHandler(OnValueChanged);
        }
        
        /// <summary>
        /// Set around programmatic cell writes in UpdateData and DataGridView1_CellValidated so
        /// that OnValueChanged skips saving them.
        /// </summary>
        private bool isUpdating = false;

        /// <summary>
        /// A user edit reaches SaveData, which stores rotary.Profiledatas as CheckValue already
        /// updated it during validation.
        /// </summary>
        private void OnValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!isUpdating)
            {
                SaveData();
            }
        }

        /// <summary>
        /// The editing TextBox can be reused across cells, so both key handlers are removed first
        /// to avoid stacking duplicates. They are then reattached only for the "input" column, and
        /// other columns get no filtering.
        /// </summary>
        private void DataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                DataGridViewTextBoxEditingControl dataGridView = (DataGridViewTextBoxEditingControl)e.Control;
                // First remove the event handler
                dataGridView.KeyPress -= new KeyPressEventHandler(this.DataGridViewTextBox_KeyPress);
                dataGridView.KeyUp -= new KeyEventHandler(this.DataGridViewTextBox_KeyUp);
                // Then add a new event handler:
                if (dgv.CurrentCell.OwningColumn.Name == "input")
                {
                    dataGridView.KeyPress += new KeyPressEventHandler(this.DataGridViewTextBox_KeyPress);
                    dataGridView.KeyUp += new KeyEventHandler(this.DataGridViewTextBox_KeyUp);
                }
            }
        }
        //制限ペースト
        private void DataGridViewTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Clipboard text is accepted only if Convert.ToInt64 can read it. It is then inserted
            // trimmed at the selection and the whole text is cut to its first 10 characters, so
            // "12345678901" ends as "1234567890"; "1.5" throws and sets Handled.
            if (e.KeyData == (Keys.V | Keys.Control))
            {
                if (Clipboard.ContainsText())
                {
                    try
                    {
                        Convert.ToInt64(Clipboard.GetText());
                        ((TextBox)sender).SelectedText = Clipboard.GetText().Trim();
                        if (((TextBox)sender).TextLength > 10)
                        {
                            ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(10);
                        }
                    }
                    catch (Exception)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        //制限入力
        private void DataGridViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects the key by default and re-enables only digits, Backspace (8), '.', Enter
            // (13) and Escape (27), so minus signs and exponent letters cannot be typed; on "int"
            // rows '.' stays rejected.
            e.Handled = true;
            DataGridViewTextBoxEditingControl dataGridView = (DataGridViewTextBoxEditingControl)sender;
            DataGridView dataGridView1 = dataGridView.EditingControlDataGridView;
            DataGridViewCell dataGridViewCell = dataGridView1.CurrentCell;
            if ((!(e.KeyChar < '0' || e.KeyChar > '9')
                || e.KeyChar == 8 || e.KeyChar == '.' || e.KeyChar == 13)
                || e.KeyChar == 27)
            {
                if (rotary.ProfileDataTypes[dataGridViewCell.RowIndex].Equals("int"))
                {
                    if (!(e.KeyChar == '.'))
                        e.Handled = false;
                }
                else
                    e.Handled = false;
            }
        }

        /**
        * @brief 手入力の場合、値が有効な範囲かチェック
        * @param[in] columnIndex カラムのインデックス
        * @param[in] valueindex セルのインデックス
        */
        private bool CheckValue(int columnIndex, int valueindex, string value)
        {
            double newdata = 0;
            bool error = false;
            IConverterFromIEC numeral;
            try
            {
                numeral = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
                // Text without '.' is normally read by double.Parse, while text with '.' goes
                // through the IEC converter's GetReal and is unboxed as a double.
                if (value.ToString().IndexOf('.') == -1)
                {
                    if (value.IndexOf("E+") != -1 && value.IndexOf("E-") != -1
                        && value.IndexOf("e+") != -1 && value.IndexOf("e-") != -1)
                        newdata = (int.Parse(value.ToString()));
                    else
                        newdata = double.Parse(value.ToString());
                }
                else
                {
                    numeral.GetReal(value.ToString(), out object array, out TypeClass typeClass);
                    newdata = (double)array;
                    error = false;
                }
            }
            catch
            {
                // Any parse failure marks an error and leaves newdata at 0.
                error = true;
            }
            // Stored even when parsing failed, in which case the item receives 0.
            rotary.Profiledatas[valueindex] = newdata;
            // Every row is rechecked, and its error text in the column is cleared first so stale
            // messages disappear.
            for (int i = 0; i < Rotaryknife.Rows.Count; i++)
            {
                Rotaryknife.Rows[i].Cells[columnIndex].ErrorText = string.Empty;
                // The edited row is tested on the new text and other rows on their current cell
                // text. A value like "3.0" fails int.TryParse, gets the integer message and skips
                // the range check.
                if (rotary.ProfileDataTypes[i].Equals("int"))
                {
                    if ((valueindex == i && !int.TryParse(value, out int deta))
                        || (valueindex != i && !int.TryParse(Rotaryknife.Rows[i].Cells[columnIndex].Value.ToString(), out int detaindex)))
                    {
                        Rotaryknife.Rows[i].Cells[columnIndex].ErrorText = string.Format(Properties.Resources.RotaryOutOfRangeInt);
                        error = true;
                        OnErrorTextShowing(error, null);
                        continue;
                    }
                }
                // CheckRange works on rotary's stored data, so it already sees the value written
                // at valueindex; the message shows the row's ItemRangeForShowing text.
                if (!(rotary.CheckRange(i)))
                {
                    Rotaryknife.Rows[i].Cells[columnIndex].ErrorText = string.Format(Properties.Resources.RotaryknifeA_R_Error, rotary.ItemRangeForShowing[i]);
                    error = true;
                }
            }
            // True if parsing failed or any row got error text; callers pass it on through
            // OnErrorTextShowing.
            return error;
        }

        /// <summary>
        /// Index of the editable "input" column used by the validation code.
        /// </summary>
        private static int columnofvalue = 1;
        /// <summary>
        /// 値が変更されたとき
        /// </summary>
        private void DataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            double newdata = 0;
            double olddata = 0;
            // An empty value cell cancels validation, which keeps the editor open until something
            // is entered.
            if (e.ColumnIndex == columnofvalue && e.FormattedValue.Equals(string.Empty))
            {
                e.Cancel = true;
                return;
            }
            IConverterFromIEC numeral = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            try
            {
                // Text without '.' must pass double.Parse and, after every non-digit, non-sign,
                // non-E character becomes '.', contain no '.' unless an exponent marker is
                // present. With ',' as group separator, "1,000" parses but becomes "1.000" and is
                // reported as invalid input.
                if (e.FormattedValue.ToString().IndexOf('.') == -1)
                {
                    newdata = double.Parse(e.FormattedValue.ToString());
                    string temp = Regex.Replace(e.FormattedValue.ToString(), @"[^0-9-+Ee]", ".");
                    if (temp.IndexOf('.') != -1)
                    {
                        if (temp.IndexOf("E+") == -1 && temp.IndexOf("E-") == -1
                            && temp.IndexOf("e+") == -1 && temp.IndexOf("e-") == -1)
                        {
                            Rotaryknife.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Format(Properties.Resources.GrapSetting_ErrInvalidInput);
                            OnErrorTextShowing(true, null);
                            // Returning here does not set e.Cancel; the error text is what later
                            // stops SaveData.
                            return;
                        }
                    }
                }
                else
                {
                    numeral.GetReal(e.FormattedValue.ToString(), out object array, out TypeClass typeClass);
                    newdata = (double)array;
                }
            }
            catch
            {
                // Unparseable text discards the edit and skips the range check.
                Rotaryknife.CancelEdit();
                return;
            }
            // isFollow marks an old cell value that would itself fail these checks, so the new
            // value is checked even if the numbers compare equal.
            bool isFollow = false;
            try
            {
                if (Rotaryknife.Rows[e.RowIndex].Cells[1].Value.ToString().IndexOf('.') == -1)
                {
                    olddata = double.Parse(Rotaryknife.Rows[e.RowIndex].Cells[1].Value.ToString());
                    string temps = Regex.Replace(Rotaryknife.Rows[e.RowIndex].Cells[1].Value.ToString(), @"[^0-9-+Ee]", ".");
                    if (temps.IndexOf('.') != -1)
                    {
                        if (temps.IndexOf("E+") == -1 && temps.IndexOf("E-") == -1
                             && temps.IndexOf("e+") == -1 && temps.IndexOf("e-") == -1)
                        {
                            isFollow = true;
                        }
                    }
                }
                else
                {
                    numeral.GetReal(Rotaryknife.Rows[e.RowIndex].Cells[1].Value.ToString(), out object array, out TypeClass typeClass);
                    olddata = (double)array;
                    isFollow = false;
                }
            }
            catch
            {
                isFollow = true;
            }
            // The check runs when the number changed or the old text was flagged; retyping "5.0"
            // over "5.0" skips it and leaves existing error text as it was.
            if ((e.ColumnIndex == columnofvalue && isFollow) || (olddata != newdata))
            {
                bool error = false;
                error = CheckValue(e.ColumnIndex, e.RowIndex, e.FormattedValue.ToString());
                OnErrorTextShowing(error, null);
                // Errors do not set e.Cancel: the value is committed with its error text shown,
                // and SaveData refuses to store while such text remains.
                if (error)
                    return;
            }
        }

        private void SaveData()
        {
            // Any error text in the value column blocks saving the whole profile.
            foreach (DataGridViewRow dgvr in Rotaryknife.Rows)
            {
                if (!string.IsNullOrEmpty(dgvr.Cells[1].ErrorText))
                {
                    return;
                }
            }
            // The object is requested with true, and an undo snapshot is taken before it is
            // changed.
            IGMCAMObject obj = _editor.GetCAMObject(true) as IGMCAMObject;
            _editor?.SaveCAMForUndo(obj);
            if (obj == null || obj.CAMSegmentManager == null)
                return;

            // Writes the whole rotary.Profiledatas array under the profile name shown in the group
            // box, then regenerates the segments and refreshes the editor's other tabs.
            obj.ModifyGMSegmentModelRotaryknife(RotaryknifeName.Text, rotary.Profiledatas);
            obj.UpdateSegments();
            _editor.UpdateTabWindows();
        }

        /// <summary>
        /// Reads the value cell of the validated row whichever column was left, so leaving any cell
        /// renormalizes that row's value.
        /// </summary>
        private void DataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            double newdata = 0;
            IConverterFromIEC numeral = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            try
            {
                string temp = Rotaryknife.Rows[e.RowIndex].Cells[1].Value.ToString();
                if (temp.IndexOf('.') == -1)
                {
                    newdata = double.Parse(temp);
                    string temps = Regex.Replace(temp, @"[^0-9-+Ee]", ".");
                    if (temps.IndexOf('.') != -1)
                    {
                        if (temps.IndexOf("E+") == -1 && temps.IndexOf("E-") == -1
                            && temps.IndexOf("e+") == -1 && temps.IndexOf("e-") == -1)
                        {
                            Rotaryknife.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Format(Properties.Resources.GrapSetting_ErrInvalidInput);
                            OnErrorTextShowing(true, null);
                        }
                        // Text whose separators would turn into '.' is left as typed, with error
                        // text only when it has no exponent marker.
                        return;
                    }
                }
                else
                {
                    numeral.GetReal(temp, out object array, out TypeClass typeClass);
                    newdata = (double)array;
                }
            }
            catch
            {
                Rotaryknife.CancelEdit();
                return;
            }
            // Rewrites the cell under isUpdating so no second save happens: "2.50" becomes 2.5 and
            // shows as "2.5", and a comma decimal separator becomes '.'.
            isUpdating = true;
            Rotaryknife.Rows[e.RowIndex].Cells[1].Value = newdata;
            Rotaryknife.Rows[e.RowIndex].Cells[1].Value = Regex.Replace(Rotaryknife.Rows[e.RowIndex].Cells[1].Value.ToString(), @"[^0-9-+Ee]", ".");
            isUpdating = false;
        }

        /// <summary>
        /// Disposes the designer container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order and the name "input" set here are relied on by InitData's row arrays,
        /// columnofvalue and DataGridView1_EditingControlShowing. The validating, validated and
        /// editing handlers are attached here, while CellValueChanged is attached in InitData.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CAMProfileWindow));
            this.Rotaryknife = new DataGridView();
            this.project = new DataGridViewTextBoxColumn();
            this.input = new DataGridViewTextBoxColumn();
            this.unit = new DataGridViewTextBoxColumn();
            this.SettingValue = new DataGridViewTextBoxColumn();
            this.content = new DataGridViewTextBoxColumn();
            this.pictureBox1 = new PictureBox();
            this.RotaryknifeName = new GroupBox();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.Rotaryknife)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.RotaryknifeName.SuspendLayout();
            this.SuspendLayout();
            // 
            // Rotaryknife
            // 
            this.Rotaryknife.AllowUserToAddRows = false;
            this.Rotaryknife.BackgroundColor = SystemColors.Control;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.Silver;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8.25F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.Rotaryknife.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Rotaryknife.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Rotaryknife.Columns.AddRange(new DataGridViewColumn[] {
                this.project,
                this.input,
                this.unit,
                this.SettingValue,
                this.content});
            this.Rotaryknife.EnableHeadersVisualStyles = false;
            resources.ApplyResources(this.Rotaryknife, "Rotaryknife");
            this.Rotaryknife.Name = "Rotaryknife";
            this.Rotaryknife.RowHeadersVisible = false;
            this.Rotaryknife.RowTemplate.Height = 21;
            this.Rotaryknife.CellValidated += new DataGridViewCellEventHandler(this.DataGridView1_CellValidated);
            this.Rotaryknife.CellValidating += new DataGridViewCellValidatingEventHandler(this.DataGridView1_CellValidating);
            this.Rotaryknife.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.DataGridView1_EditingControlShowing);
            // 
            // project
            // 
            this.project.DataPropertyName = "111";
            this.project.FillWeight = 180F;
            resources.ApplyResources(this.project, "project");
            this.project.Name = "project";
            this.project.ReadOnly = true;
            this.project.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // input
            // 
            this.input.FillWeight = 80F;
            resources.ApplyResources(this.input, "input");
            this.input.Name = "input";
            this.input.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // unit
            // 
            resources.ApplyResources(this.unit, "unit");
            this.unit.Name = "unit";
            this.unit.ReadOnly = true;
            this.unit.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // SettingValue
            // 
            resources.ApplyResources(this.SettingValue, "SettingValue");
            this.SettingValue.Name = "SettingValue";
            this.SettingValue.ReadOnly = true;
            this.SettingValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // content
            // 
            this.content.FillWeight = 250F;
            resources.ApplyResources(this.content, "content");
            this.content.Name = "content";
            this.content.ReadOnly = true;
            this.content.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Cursor = Cursors.Default;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // RotaryknifeName
            // 
            resources.ApplyResources(this.RotaryknifeName, "RotaryknifeName");
            this.RotaryknifeName.Controls.Add(this.Rotaryknife);
            this.RotaryknifeName.Controls.Add(this.pictureBox1);
            this.RotaryknifeName.Name = "RotaryknifeName";
            this.RotaryknifeName.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "111";
            this.dataGridViewTextBoxColumn1.FillWeight = 180F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 80F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 80F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.FillWeight = 250F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // CAMProfileWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.RotaryknifeName);
            this.Name = "CAMProfileWindow";
            ((ISupportInitialize)(this.Rotaryknife)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.RotaryknifeName.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
