/*
 * Wraps a raw window handle as an IWin32Window so WinForms dialogs can take it as their owner
 * window.
 */
using System;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon.Control
{
    /// <summary>
    /// OpenFileDialog等の親ウィンドウに指定するためのIWin32Windowインターフェースの実装クラス。
    /// WPFウィンドウのプロパティの親ウィンドウを使うコードで、Win32Windowを要求されたときに呼び出す。
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// Set only in the constructor and returned unchanged, with no check for a zero handle.
        /// </summary>
        private IntPtr handle;

        public WindowWrapper(IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle { get { return handle; } }
    }
}
