using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMVersionHelp.AP
{
    internal class VersionInfoDialog : Form
    {
        internal const string LicenseResourceName = "Lorvolin.GMProgrammer.GMVersionHelp.AP.License.txt";

        internal readonly Label productLabel;
        internal readonly Label versionLabel;
        internal readonly ListBox licenseList = new ListBox();
        internal readonly TextBox licenseText = new TextBox();

        public VersionInfoDialog()
        {
            Text = Resources.VersionInfo_CMD;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 430);

            productLabel = AddLabel(GetProductName(), 12, new Font(Font.FontFamily, 12f, FontStyle.Bold));
            // GetEntryAssembly is null when the process was not started from a managed executable;
            // the version of this assembly is shown then.
            versionLabel = AddLabel("Version " + (Assembly.GetEntryAssembly() ?? typeof(VersionInfoDialog).Assembly).GetName().Version, 44, Font);
            AddLabel(GMVHEnvironment.ProfileName, 66, Font);
            AddLabel(Resources.COMMON_COPYRIGHT, 88, Font);
            AddLabel(Resources.LICENSE_INFOMATION, 120, Font);

            licenseList.SetBounds(12, 142, 160, 236);
            licenseList.Items.AddRange(CreateLicenseEntries().ToArray());
            // Also runs when the first entry is selected below, so its text is shown on open.
            licenseList.SelectedIndexChanged += (s, e) => licenseText.Text = ((AboutLicenseEntry)licenseList.SelectedItem).Contents;
            licenseText.SetBounds(180, 142, 328, 236);
            licenseText.Multiline = true;
            licenseText.ReadOnly = true;
            licenseText.ScrollBars = ScrollBars.Vertical;
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            okButton.SetBounds(433, 392, 75, 26);
            Controls.AddRange(new Control[] { licenseList, licenseText, okButton });
            AcceptButton = okButton;
            // Both Enter and Esc close the dialog with OK.
            CancelButton = okButton;
            // Selecting index 0 in an empty list would throw, so it is skipped when there are no
            // entries.
            if (licenseList.Items.Count > 0)
            {
                licenseList.SelectedIndex = 0;
            }
        }

        internal static string GetProductName()
        {
            string profileName = GMVHEnvironment.ProfileName;
            // A null profile gives the default name; Contains is case-sensitive.
            return profileName != null && profileName.Contains(Resources.COMMON_PRODUCT_NAME_WELVAREX) ? Resources.COMMON_PRODUCT_NAME_WELVAREX : Resources.COMMON_PRODUCT_NAME;
        }

        internal static List<AboutLicenseEntry> CreateLicenseEntries()
        {
            // The built-in entry is always first, then each supplier's entries in order.
            var entries = new List<AboutLicenseEntry>
            {
                new AssemblyResourceLicenseEntry("System.Resources.Extensions", typeof(VersionInfoDialog).Assembly, LicenseResourceName)
            };
            foreach (var supplier in GMVHEnvironment.AdditionalLicenseAgreementSuppliers)
            {
                foreach (var information in supplier.AdditionalLicenseAgreements)
                {
                    entries.Add(new AdditionalLicenseEntry(information));
                }
            }
            return entries;
        }

        private Label AddLabel(string text, int top, Font font)
        {
            var label = new Label { Text = text, Font = font, AutoSize = true, Location = new Point(12, top) };
            Controls.Add(label);
            return label;
        }
    }
}
