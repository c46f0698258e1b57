// Stand-in for the host IDE platform: lists the missing licences; the user ignores them or exits.
using System.Collections.Generic;
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Licensing
{
    public class MissingLicenseDialog : Form
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

        public MissingLicenseDialog()
        {
            Text = "Missing licenses";
            Width = 480;
            Height = 300;
            StartPosition = FormStartPosition.CenterScreen;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var exit = new Button { Text = "Exit" };
            exit.Click += (s, e) => { Result = MissingLicenseDialogResult.Exit; Close(); };
            var ignore = new Button { Text = "Ignore" };
            ignore.Click += (s, e) => { Result = MissingLicenseDialogResult.Ignore; Close(); };
            buttons.Controls.Add(exit);
            buttons.Controls.Add(ignore);
            Controls.Add(list);
            Controls.Add(buttons);
        }

        public MissingLicenseDialogResult Result { get; private set; }

        public MissingLicenseDialogUsage Usage { get; private set; }

        public void Initialize(List<RequiredLicenseInfo> missingLicenses, MissingLicenseDialogUsage usage)
        {
            Usage = usage;
            list.Items.Clear();
            foreach (RequiredLicenseInfo info in missingLicenses)
            {
                list.Items.Add(info.ToString());
            }
        }
    }
}
