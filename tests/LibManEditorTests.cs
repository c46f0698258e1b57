using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Host;
using _3S.ElreVia.LibManEditor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class LibManEditorTests
    {
        [Fact]
        public void FeatureSettingsAreRegisteredInTheirGroupWithNamesAndDefaults()
        {
            using (MainWindowTests.StartHost())
            {
                // ToDictionary throws on a duplicate Id, so this line also requires the Ids to be
                // unique.
                var settings = ComponentManager.Singleton.CreateInstances<IFeatureSettingProvider>().ToDictionary(s => s.Id);

                Assert.False(settings["enable-repository-dialog"].DefaultValue);
                Assert.True(settings["hide-system-libraries"].DefaultValue);
                foreach (IFeatureSettingProvider setting in new[] { settings["enable-repository-dialog"], settings["hide-system-libraries"] })
                {
                    Assert.IsType<FeatureGroupProvider>(ComponentManager.Singleton.CreateInstance(setting.GroupProvider));
                    Assert.False(string.IsNullOrEmpty(setting.Name));
                    Assert.False(string.IsNullOrEmpty(setting.Description));
                    Assert.Equal(FeatureSettingAccess.System, setting.Access);
                    // The value must survive HookBeforeSet followed by HookGet unchanged, for both
                    // true and false.
                    Assert.True(setting.HookGet(setting.HookBeforeSet(true)));
                    Assert.False(setting.HookGet(setting.HookBeforeSet(false)));
                }
            }
        }

        [Fact]
        public void FeaturesPageOfTheOptionsShowsTheSettingsUnderTheirGroupAndStoresAChange()
        {
            using (MainWindowTests.StartHost())
            using (Form dialog = HostOptionsCommand.CreateDialog())
            {
                dialog.Show();
                TabControl pages = dialog.Controls.OfType<TabControl>().Single();
                pages.SelectedTab = pages.TabPages.Cast<TabPage>().Single(p => p.Text == "Features");
                Control page = pages.SelectedTab.Controls[0];
                Assert.Contains(page.Controls.OfType<Label>(), l => l.Text == "Library Manager");
                // Each check box carries its setting provider in Tag; the settings are found by Id
                // rather than by caption.
                CheckBox hide = page.Controls.OfType<CheckBox>().Single(c => ((IFeatureSettingProvider)c.Tag).Id == "hide-system-libraries");
                Assert.True(hide.Checked);

                hide.Checked = false;
                // The change is stored only when OK is clicked, and GetValue reads the stored
                // value.
                dialog.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Assert.False(HostFeaturesOptionEditor.GetValue((IFeatureSettingProvider)hide.Tag));
            }
        }
    }
}
