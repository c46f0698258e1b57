namespace Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using _3S.ElreVia.Core.Components;
    using Lorvolin.GMProgrammer.GMCommon;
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

            // The versions offered are those of the installed SoftMotion profiles, which the
            // profile manager (registered under the option editor's Guid) knows; a stored version
            // that none has is kept as it is (not available) or cleared.
            var vCurrent = SoftMotionVersion.GetVersion();
            // Read through reflection: a missing manager or property gives an empty list, leaving
            // only the empty entry and any stored version.
            object profileManager = ComponentManager.Singleton.TryCreateInstance<object>(GMProgrammerGuidDefine.GUIDSOFTMOTIONOPTIONEDITOR);
            var versions = (profileManager?.GetType().GetProperty("AvailableVersions")?.GetValue(profileManager) as IEnumerable<Version> ?? new Version[0]).ToList();
            // The entry without a version comes first; it is selected when no version is stored.
            versionComboBox.Items.Add(new VersionItem(null, true));
            versions.ForEach(v => versionComboBox.Items.Add(new VersionItem(v, true)));
            if (vCurrent != null && !versions.Contains(vCurrent))
                versionComboBox.Items.Add(new VersionItem(vCurrent, false));
            // An uninstalled stored version was added above, so FindIndex always finds the current
            // version.
            versionComboBox.SelectedIndex = vCurrent == null ? 0 : versionComboBox.Items.Cast<VersionItem>().ToList().FindIndex(i => vCurrent.Equals(i.Version));
        }

        public bool Validate(ref string stMessage, ref Control failedControl)
        {
            // Validation fails only when nothing is selected; an unavailable entry still passes.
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
