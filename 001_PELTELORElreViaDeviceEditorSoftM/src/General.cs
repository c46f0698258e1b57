using System.Globalization;
using System.Windows.Forms;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Input checks of the drive pages.
    /// </summary>
    internal static class General
    {
        /// <summary>
        /// Reads a REAL value (invariant culture) and tells whether it is valid: present when
        /// required, and zero or negative only where allowed. The error provider, if any, shows
        /// why at the control. Returns the value, or 0 when it cannot be read.
        /// </summary>
        public static double CheckREALSetEP(ErrorProvider ep, Control control, string stValue, bool bRequired, bool bAllowZero, bool bAllowNegative, ref bool bValid)
        {
            string stError = null;
            double value = 0;
            if (string.IsNullOrWhiteSpace(stValue))
            {
                if (bRequired)
                    stError = Strings.Err_ValueRequired;
            }
            else if (!double.TryParse(stValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                stError = Strings.Err_NotAREAL;
            else if (value == 0 && !bAllowZero)
                stError = Strings.Err_ZeroNotAllowed;
            else if (value < 0 && !bAllowNegative)
                stError = Strings.Err_NegativeNotAllowed;
            bValid = stError == null;
            if (ep != null && control != null)
                ep.SetError(control, stError ?? "");
            return bValid ? value : 0;
        }
    }
}
