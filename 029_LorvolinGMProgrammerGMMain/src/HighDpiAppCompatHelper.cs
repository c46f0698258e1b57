using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Lorvolin.GMProgrammer.GM.Main
{
    /// <summary>
    /// Keeps the compatibility layer of the executable in line with the active monitor: a 4K monitor
    /// at a display scale of 100% gets the system-scaled (DPI unaware) layer, any other gets none.
    /// </summary>
    internal static class HighDpiAppCompatHelper
    {
        private const string LayersKey = @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers";
        private const string DpiUnawareLayer = "~ DPIUNAWARE";
        private const int UhdWidth = 3840;

        /// <summary>
        /// Sets or clears the layer. modified tells whether it changed, which takes a restart.
        /// </summary>
        public static void SetupAppCompat(out bool modified)
        {
            modified = false;
            bool needsLayer;
            using (Graphics graphics = Graphics.FromHwnd(System.IntPtr.Zero))
            {
                needsLayer = Screen.PrimaryScreen.Bounds.Width >= UhdWidth && graphics.DpiX <= 96f;
            }
            string executable = Application.ExecutablePath;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(LayersKey))
            {
                bool hasLayer = DpiUnawareLayer.Equals(key.GetValue(executable));
                if (needsLayer == hasLayer)
                {
                    return;
                }
                if (needsLayer)
                {
                    key.SetValue(executable, DpiUnawareLayer);
                }
                else
                {
                    key.DeleteValue(executable, false);
                }
                modified = true;
            }
        }
    }
}
