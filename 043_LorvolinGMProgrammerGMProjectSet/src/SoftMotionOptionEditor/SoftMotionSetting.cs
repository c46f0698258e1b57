namespace Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor
{
    using System.Windows.Forms;
    using Lorvolin.GMProgrammer.GMCommon.Properties;

    internal class SoftMotionSetting : UserControl
    {
        private readonly Label versionLabel = new Label();
        private readonly ComboBox versionComboBox = new ComboBox();

        public SoftMotionSetting()
        {
            versionLabel.Text = Resources.SoftMotionSettingsName;
            versionLabel.SetBounds(12, 15, 160, 20);
            versionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            versionComboBox.SetBounds(180, 12, 220, 21);
            versionComboBox.Name = "versionComboBox";
            Controls.Add(versionLabel);
            Controls.Add(versionComboBox);

            // No SoftMotion profile is installed with the tool, so a stored version can only be
            // kept as it is (not available) or cleared.
            var vCurrent = SoftMotionVersion.GetVersion();
            versionComboBox.Items.Add(new VersionItem(null, true));
            if (vCurrent != null)
                versionComboBox.Items.Add(new VersionItem(vCurrent, false));
            versionComboBox.SelectedIndex = versionComboBox.Items.Count - 1;
        }

        public bool Validate(ref string stMessage, ref Control failedControl)
        {
            var item = versionComboBox.SelectedItem as VersionItem;
            if (item == null)
            {
                stMessage = Resources.VersionNotSet;
                failedControl = versionComboBox;
                return false;
            }

            if (item.Available)
                SoftMotionVersion.SetVersion(item.Version);
            return true;
        }
    }
}
