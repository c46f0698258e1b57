using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;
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
                var settings = ComponentManager.Singleton.CreateInstances<IFeatureSettingProvider>().ToDictionary(s => s.Id);

                Assert.False(settings["enable-repository-dialog"].DefaultValue);
                Assert.True(settings["hide-system-libraries"].DefaultValue);
                foreach (IFeatureSettingProvider setting in new[] { settings["enable-repository-dialog"], settings["hide-system-libraries"] })
                {
                    Assert.IsType<FeatureGroupProvider>(ComponentManager.Singleton.CreateInstance(setting.GroupProvider));
                    Assert.False(string.IsNullOrEmpty(setting.Name));
                    Assert.False(string.IsNullOrEmpty(setting.Description));
                    Assert.Equal(FeatureSettingAccess.System, setting.Access);
                    Assert.True(setting.HookGet(setting.HookBeforeSet(true)));
                    Assert.False(setting.HookGet(setting.HookBeforeSet(false)));
                }
            }
        }
    }
}
