using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Controls.Controls;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Sets the trapezoid data of the floating-trapezoid segment of a table row: 5 or 7 whole
    /// percentages of the segment, each from 1 to 100 less their number, adding up to 100. OK
    /// writes them to the segment with an undo step; the caller reverts everything else.
    /// </summary>
    public class TrapezoidDialog : Form
    {
        private readonly ICAMObject _co;
        private readonly GMCAMEditor _editor;
        private readonly IGMCAMSegmentFT _segment;
        private readonly ComboBox _cbCount = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 60 };
        private readonly NumericUpDown[] _values = new NumericUpDown[7];
        private readonly Label _lSum = new Label { AutoSize = true };
        private readonly Button _bOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button _bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public TrapezoidDialog(ITreeTableNode node, ICAMObject co, GMCAMEditor editor)
        {
            _co = co;
            _editor = editor;
            _segment = (node as CAMTableEntryNode)?.ItemData as IGMCAMSegmentFT;
            Text = Resources.TrapezoidSetting;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(90 + 7 * 62, 110);
            AcceptButton = _bOK;
            CancelButton = _bCancel;

            _cbCount.Items.AddRange(new object[] { 5, 7 });
            Controls.Add(_cbCount);
            for (int i = 0; i < _values.Length; i++)
            {
                // Maximum 95 is the limit for five pieces (100 − 5); the tighter limit of 93 for
                // seven pieces is checked in UpdateSum instead.
                _values[i] = new NumericUpDown { Location = new Point(84 + i * 62, 12), Width = 56, Minimum = 1, Maximum = 95, Value = 1 };
                _values[i].ValueChanged += (s, e) => UpdateSum();
                Controls.Add(_values[i]);
            }
            _lSum.Location = new Point(84, 46);
            _bOK.Location = new Point(ClientSize.Width - 170, 75);
            _bCancel.Location = new Point(ClientSize.Width - 88, 75);
            Controls.AddRange(new Control[] { _lSum, _bOK, _bCancel });

            List<double> data = _segment?.TrapezoidData;
            // Stored data with any count other than 7, or none at all, opens as five pieces.
            int nCount = data != null && data.Count == 7 ? 7 : 5;
            for (int i = 0; data != null && i < data.Count && i < _values.Length; i++)
                _values[i].Value = Math.Max(1, Math.Min(95, (decimal)data[i]));
            // Subscribed before the count is selected, so selecting it already shows or hides the
            // pieces.
            _cbCount.SelectedIndexChanged += (s, e) => UpdateSum();
            _cbCount.SelectedItem = nCount;
            UpdateSum();
        }

        private int Count => (int)_cbCount.SelectedItem;

        /// <summary>
        /// Shows the pieces in use and their sum; OK is offered only for a sum of 100 with every
        /// piece in its range.
        /// </summary>
        private void UpdateSum()
        {
            // Value changes during construction arrive before a count is selected, and Count would
            // fail on a null item.
            if (_cbCount.SelectedItem == null)
                return;
            int nSum = 0;
            bool bInRange = true;
            for (int i = 0; i < _values.Length; i++)
            {
                _values[i].Visible = i < Count;
                if (i < Count)
                {
                    // Hidden pieces keep their values but do not count towards the sum.
                    nSum += (int)_values[i].Value;
                    // Each piece may be at most 100 minus the count, e.g. 93 of seven pieces,
                    // which leaves at least 1 for each of the other six.
                    bInRange &= _values[i].Value <= 100 - Count;
                }
            }
            _lSum.Text = nSum + " %";
            _bOK.Enabled = _segment != null && nSum == 100 && bInRange;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Cancel, or a row without a floating-trapezoid segment, changes nothing.
            if (DialogResult != DialogResult.OK || _segment == null)
                return;
            // The index is read first because the segment object is replaced and has to be found
            // again by index.
            int nIndex = _co.GetIndexOfSegment(_segment);
            // The new data goes into a copy, which replaces the segment at its index.
            var segment = (IGMCAMSegmentFT)_segment.Clone();
            segment.TrapezoidData = _values.Take(Count).Select(v => (double)v.Value).ToList();
            // The undo copy is saved before the change and the revert copy after it, so only undo
            // brings back the old data.
            _editor.SaveCAMForUndo(_co);
            ((IGMCAMObject)_co).ModifySegmentFT(nIndex, segment);
            _editor.SaveCAMDataDataForRevert(_co);
            _editor.Selection = _co.GetSegment(nIndex);
            _editor.UpdateTabWindows();
        }
    }
}
