using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Common ground of the scaling groups of a drive page: the connector they read and write, and
    /// their labelled text boxes, one per row.
    /// </summary>
    internal class ScalingSettingsBase : UserControl
    {
        protected Func<bool, IConnector> m_getConnector;
        protected bool m_bUpdatingData;
        protected int m_nTop;
        private readonly System.Collections.Generic.List<Tuple<TextBox, uint>> m_rows = new System.Collections.Generic.List<Tuple<TextBox, uint>>();

        public void Initialize(Func<bool, IConnector> getConnector)
        {
            m_getConnector = getConnector;
        }

        /// <summary>
        /// A labelled text box below the others for a host parameter; a change the user makes runs
        /// onChanged (none: read only).
        /// </summary>
        protected TextBox AddRow(string stName, string stLabel, uint parameterId, Action onChanged)
        {
            int nRow = m_rows.Count;
            var label = new Label { Text = stLabel, Location = new Point(3, m_nTop + 6 + 26 * nRow), AutoSize = true };
            var textBox = new TextBox { Name = stName, Location = new Point(180, m_nTop + 3 + 26 * nRow), Width = 120, ReadOnly = onChanged == null };
            textBox.TextChanged += (s, e) => { if (!m_bUpdatingData) onChanged?.Invoke(); };
            Controls.Add(label);
            Controls.Add(textBox);
            m_rows.Add(Tuple.Create(textBox, parameterId));
            Height = m_nTop + 6 + 26 * m_rows.Count;
            return textBox;
        }

        public bool RequiredParametersPresent()
        {
            IConnector con = m_getConnector?.Invoke(false);
            return con != null && m_rows.TrueForAll(row => con.HostParameterSet.Contains(row.Item2));
        }

        public void ReadParams()
        {
            IConnector con = m_getConnector?.Invoke(false);
            if (con == null)
                return;
            m_bUpdatingData = true;
            m_rows.ForEach(row => row.Item1.Text = Read(con, row.Item2));
            m_bUpdatingData = false;
        }

        protected void WriteRows(IConnector con)
        {
            m_rows.ForEach(row => Write(con, row.Item2, row.Item1.Text.Trim()));
        }

        protected static string Read(IConnector con, uint parameterId)
        {
            return con.HostParameterSet.GetParameter(parameterId)?.Value ?? "";
        }

        protected static void Write(IConnector con, uint parameterId, string stValue)
        {
            IParameter param = con.HostParameterSet.GetParameter(parameterId);
            if (param != null && param.Value != stValue)
                param.Value = stValue;
        }

        /// <summary>
        /// A whole number greater than zero, else the error is shown at the text box.
        /// </summary>
        protected static bool CheckPositive(ErrorProvider ep, TextBox tb, out long value)
        {
            bool bValid = long.TryParse(tb.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value > 0;
            ep.SetError(tb, bValid ? "" : Strings.Err_PositiveIntegerRequired);
            return bValid;
        }

        /// <summary>
        /// Stores the scaling and the ratio of technical units to increments that follows from it,
        /// for the position period of the drive.
        /// </summary>
        protected static void WriteRatio(IConnector con, long lIncs, long lMotorTurns1, long lMotorTurns2, long lGear1, long lGear2, long lUnits)
        {
            bool bInvert = ParamAccessor.ToBool(Read(con, DeviceParameter.INVERTDIRECTION));
            double.TryParse(Read(con, DeviceParameter.POSITIONPERIOD), NumberStyles.Float, CultureInfo.InvariantCulture, out double dPeriod);
            bool bModulo = ParamAccessor.ToBool(Read(con, DeviceParameter.MODULODONEBYDRIVE));
            DeviceParameter.CreateRatioTechUnitsDrive(lIncs, lMotorTurns1, lMotorTurns2, lGear1, lGear2, lUnits, bInvert, dPeriod, bModulo, out long lNum, out long lDenom);
            Write(con, DeviceParameter.RATIOTECHUNITSNUM, lNum.ToString(CultureInfo.InvariantCulture));
            Write(con, DeviceParameter.RATIOTECHUNITSDENOM, lDenom.ToString(CultureInfo.InvariantCulture));
        }
    }
}
