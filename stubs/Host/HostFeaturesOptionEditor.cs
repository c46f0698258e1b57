// Stand-in for the host IDE platform: the Features page of Tools > Options: a switch for each registered feature setting, under the name of its group; a switch shows the value its provider gives for the stored one (or its default) and stores what the provider makes of a changed one, then tells the provider.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{5B0C8E47-1D2A-4F6B-9C3E-7A1F2D8B4E60}")]
    public class HostFeaturesOptionEditor : IOptionEditor
    {
        private const string FEATURESKEY = "Features";

        public OptionRoot OptionRoot => OptionRoot.User;

        public string Name => "Features";

        public string Description => "Switches features on and off.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        /// <summary>The stored value of a feature setting, as its provider gives it.</summary>
        public static bool GetValue(IFeatureSettingProvider provider)
        {
            IOptionKey key = SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(FEATURESKEY);
            return provider.HookGet(key.HasValue(provider.Id, typeof(bool)) ? (bool)key[provider.Id] : provider.DefaultValue);
        }

        public Control CreateControl()
        {
            var page = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            foreach (var group in ComponentManager.Singleton.CreateInstances<IFeatureSettingProvider>().GroupBy(p => p.GroupProvider))
            {
                string stGroup = (ComponentManager.Singleton.TryCreateInstance<IFeatureGroupProvider>(group.Key))?.Name ?? group.Key.ToString();
                page.Controls.Add(new Label { Text = stGroup, AutoSize = true, Font = new Font(page.Font, FontStyle.Bold) });
                foreach (IFeatureSettingProvider provider in group)
                {
                    page.Controls.Add(new CheckBox { Text = provider.Name, Checked = GetValue(provider), Tag = provider, AutoSize = true });
                }
            }
            return page;
        }

        public bool Save(Control control, ref string stMessage, ref Control failedControl)
        {
            IOptionKey key = SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(FEATURESKEY);
            foreach (CheckBox box in control.Controls.OfType<CheckBox>())
            {
                var provider = (IFeatureSettingProvider)box.Tag;
                if (box.Checked != GetValue(provider))
                {
                    bool bValue = provider.HookBeforeSet(box.Checked);
                    key[provider.Id] = bValue;
                    provider.HookAfterSet(bValue);
                }
            }
            return true;
        }
    }
}
