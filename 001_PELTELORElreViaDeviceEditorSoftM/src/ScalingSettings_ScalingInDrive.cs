using System.Windows.Forms;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Shown when the drive does the scaling itself: the ratio of technical units to increments
    /// the drive reported, read only.
    /// </summary>
    internal class ScalingSettings_ScalingInDrive : ScalingSettingsBase
    {
        public ScalingSettings_ScalingInDrive()
        {
            Controls.Add(new Label { Text = Strings.Scaling_SetInDrive, AutoSize = true, Location = new System.Drawing.Point(3, 3) });
            m_nTop = 24;
            AddRow("tbRatioNum", Strings.Scaling_RatioNumerator, DeviceParameter.RATIOTECHUNITSNUM, null);
            AddRow("tbRatioDenom", Strings.Scaling_RatioDenominator, DeviceParameter.RATIOTECHUNITSDENOM, null);
        }
    }
}
