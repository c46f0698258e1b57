using System;
using System.Globalization;
using System.Windows.Forms;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Scaling of a rotary drive: increments per motor turns, motor turns per gear output turns,
    /// and technical units per gear output turns; it stores the resulting ratio of technical units
    /// to increments.
    /// </summary>
    internal class ScalingSettings_Full : ScalingSettingsBase
    {
        private readonly TextBox tbInc;
        private readonly TextBox tbMotorTurns1;
        private readonly TextBox tbMotorTurns2;
        private readonly TextBox tbGearOutput1;
        private readonly TextBox tbGearOutput2;
        private readonly TextBox tbUnits;
        private readonly ErrorProvider epInc = new ErrorProvider();
        private readonly ErrorProvider epMotorTurns1 = new ErrorProvider();
        private readonly ErrorProvider epMotorTurns2 = new ErrorProvider();
        private readonly ErrorProvider epGearOutput1 = new ErrorProvider();
        private readonly ErrorProvider epGearOutput2 = new ErrorProvider();
        private readonly ErrorProvider epUnits = new ErrorProvider();

        public ScalingSettings_Full()
        {
            tbInc = AddRow("tbInc", Strings.Scaling_Increments, DeviceParameter.SCALINGINCS, WriteParams);
            tbMotorTurns1 = AddRow("tbMotorTurns1", Strings.Scaling_ToMotorTurns, DeviceParameter.SCALINGMOTORTURNS1, WriteParams);
            tbMotorTurns2 = AddRow("tbMotorTurns2", Strings.Scaling_MotorTurns, DeviceParameter.SCALINGMOTORTURNS2, WriteParams);
            tbGearOutput1 = AddRow("tbGearOutput1", Strings.Scaling_ToGearOutputTurns, DeviceParameter.SCALINGGEAROUTPUT1, WriteParams);
            tbGearOutput2 = AddRow("tbGearOutput2", Strings.Scaling_GearOutputTurns, DeviceParameter.SCALINGGEAROUTPUT2, WriteParams);
            tbUnits = AddRow("tbUnits", Strings.Scaling_ToUnits, DeviceParameter.SCALINGUNITS, WriteParams);
        }

        /// <summary>
        /// Writes only when every value is a whole number above zero.
        /// </summary>
        private void WriteParams()
        {
            bool bValid = CheckPositive(epInc, tbInc, out long lIncs)
                & CheckPositive(epMotorTurns1, tbMotorTurns1, out long lTurns1)
                & CheckPositive(epMotorTurns2, tbMotorTurns2, out long lTurns2)
                & CheckPositive(epGearOutput1, tbGearOutput1, out long lGear1)
                & CheckPositive(epGearOutput2, tbGearOutput2, out long lGear2)
                & CheckPositive(epUnits, tbUnits, out long lUnits);
            IConnector con = bValid ? m_getConnector?.Invoke(true) : null;
            if (con == null)
                return;
            WriteRows(con);
            WriteRatio(con, lIncs, lTurns1, lTurns2, lGear1, lGear2, lUnits);
        }

        /// <summary>
        /// The position period of a rotary axis has to be a whole number of increments under the
        /// drive's scaling, else the error is shown at the period's text box. A period that cannot
        /// be read, or a drive without scaling, leaves the error as it is.
        /// </summary>
        public static void CheckPositionPeriod(IConnector con, ErrorProvider ep, TextBox tb)
        {
            if (con == null || !double.TryParse(tb.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double dPeriod))
                return;
            long[] scaling = new long[6];
            uint[] ids = { DeviceParameter.SCALINGINCS, DeviceParameter.SCALINGMOTORTURNS1, DeviceParameter.SCALINGMOTORTURNS2,
                DeviceParameter.SCALINGGEAROUTPUT1, DeviceParameter.SCALINGGEAROUTPUT2, DeviceParameter.SCALINGUNITS };
            for (int i = 0; i < ids.Length; i++)
            {
                if (!long.TryParse(Read(con, ids[i]), out scaling[i]) || scaling[i] <= 0)
                    return;
            }
            // increments per technical unit = incs * turns2 * gear2 / (turns1 * gear1 * units)
            double dIncrements = dPeriod * scaling[0] * scaling[2] * scaling[4] / (scaling[1] * scaling[3] * (double)scaling[5]);
            if (Math.Abs(dIncrements - Math.Round(dIncrements)) > 1e-6 * Math.Max(1.0, Math.Abs(dIncrements)))
                ep.SetError(tb, string.Format(Strings.Err_PeriodNotWholeIncrements_1, dIncrements));
        }
    }
}
