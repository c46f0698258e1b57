using System.Windows.Forms;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Scaling of a linear motor: increments per technical units; it stores the resulting ratio of
    /// technical units to increments.
    /// </summary>
    internal class ScalingSettings_Linear : ScalingSettingsBase
    {
        private readonly TextBox tbInc;
        private readonly TextBox tbUnits;
        private readonly ErrorProvider epInc = new ErrorProvider();
        private readonly ErrorProvider epUnits = new ErrorProvider();

        public ScalingSettings_Linear()
        {
            tbInc = AddRow("tbInc", Strings.Scaling_Increments, DeviceParameter.SCALINGINCS, WriteParams);
            tbUnits = AddRow("tbUnits", Strings.Scaling_ToUnits, DeviceParameter.SCALINGUNITS, WriteParams);
        }

        private void WriteParams()
        {
            // The non-short-circuit & checks both boxes, so both error providers are updated even
            // when the first value is invalid.
            bool bValid = CheckPositive(epInc, tbInc, out long lIncs) & CheckPositive(epUnits, tbUnits, out long lUnits);
            // Nothing is written unless both values are positive and a connector is obtained. A
            // missing connector delegate counts as no connector.
            IConnector con = bValid ? m_getConnector?.Invoke(true) : null;
            if (con == null)
                return;
            WriteRows(con);
            WriteRatio(con, lIncs, 1, 1, 1, 1, lUnits);
        }
    }
}
