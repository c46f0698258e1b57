using System.Drawing;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon.DeviceManagement
{
    /// <summary>
    /// デバイス記述ファイルのインストール中に表示するメッセージフォーム
    /// </summary>
    public class GMInstallingMessageForm : Form
    {
        public GMInstallingMessageForm()
        {
            Label label = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "Installing device descriptions. Please wait...",
            };
            Controls.Add(label);
            Text = Properties.Resources.infomationText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box the user cannot close the form from the title bar, so the caller
            // must close it.
            ControlBox = false;
            ShowInTaskbar = false;
            // Centring on the parent applies when the form is shown with an owner as a dialog.
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 80);
        }
    }
}
