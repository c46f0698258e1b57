/*
 * Shows a fixed-size confirmation dialog whose one checkbox edits the shared GMCommon option
 * CheckForAllUpdatesOnLoad. The option is read into the box when the dialog is built, and both OK
 * and Cancel write it back.
 */
using System;
using System.Windows.Forms;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ProjectFileConversion
{
    public partial class GMProjectConvertConfirmForm : Form
    {
        public GMProjectConvertConfirmForm(string projectVersion = "")
        {
            InitializeComponent();
            // The checkbox holds the inverse of the option: a true option starts the box
            // unchecked. Both click handlers negate it again, so closing without touching the box
            // leaves the option unchanged.
            this.cbCheckForUpdatesOnLoad.Checked = !GMOptionsHelper.CheckForAllUpdatesOnLoad;
        }

        // [OK]ボタンクリック時
        private void OKbuttonClick(object sender, EventArgs e)
        {
            // チェックボックスの状態をGMCommon(共通DLL)のオプションに保存する。
            GMOptionsHelper.CheckForAllUpdatesOnLoad = !this.cbCheckForUpdatesOnLoad.Checked;
        }

        // [Cancel]ボタンクリック時
        private void CancelbuttonClick(object sender, EventArgs e)
        {
            // チェックボックスの状態をGMCommon(共通DLL)のオプションに保存する。
            GMOptionsHelper.CheckForAllUpdatesOnLoad = !this.cbCheckForUpdatesOnLoad.Checked;
        }
    }
}
