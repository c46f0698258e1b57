using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMTimeSetting;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMTimeSettingTests
    {
        private static IConnectorEditorFactory Factory()
        {
            Guid guid = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IConnectorEditorFactory).FullName, null)
                .Single(g => g == new Guid("{0DEF3235-9976-4474-A337-CB9CB54EEB83}"));
            return ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(guid);
        }

        [Fact]
        public void ClockPageOfAGM1CPUShowsThatNoControllerIsConnected()
        {
            using (MainWindowTests.StartHost())
            using (var form = new Form())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IDeviceObject device = MainWindowTests.AddDevice(project, 4102, "16A9 0007");
                var connector = new TestConnector { ModuleType = 256 };
                IConnectorEditorFactory factory = Factory();

                Assert.Equal(200, factory.GetMatch(device, connector));
                using (IConnectorEditor editor = factory.Create(device, connector, null))
                {
                    editor.Reload();
                    var page = Assert.IsType<TimeSettingPage>(editor.Pages.Single());
                    form.Controls.Add(page.Control);
                    form.Show();
                    page.IsHidden = false;

                    Assert.Equal("CustomizedTimeSettingPage", page.PageIdentifier);
                    Assert.True(page.Controls.Find("PanelNoConnected", true).Single().Visible);
                    Assert.False(page.Controls.Find("PanelConnected", true).Single().Visible);
                    Assert.Null(page.CreatePrintPainter(0, 0));
                }
            }
        }

        [Theory]
        [InlineData(4102, "16A9 0001", 256, true)]
        [InlineData(4102, "16a9 0002", 256, true)]
        [InlineData(4102, "16A9 0006", 256, true)]
        [InlineData(4102, "16A9 0008", 256, true)]
        [InlineData(4102, "16A9 0007", 257, false)]
        [InlineData(4102, "16A9 0003", 256, false)]
        [InlineData(4097, "16A9 0007", 256, false)]
        public void OnlyTheCPUConnectorOfAGM1CPUGetsTheClockEditor(int type, string id, int moduleType, bool matched)
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IDeviceObject device = MainWindowTests.AddDevice(project, type, id);
                var connector = new TestConnector { ModuleType = moduleType };

                Assert.Equal(matched ? 200 : -1, Factory().GetMatch(device, connector));
                Assert.Equal(matched, Factory().Create(device, connector, null) != null);
            }
        }

        [Fact]
        public void EveryTimeZoneOfTheListCanBeWrittenWithItsOwnOffset()
        {
            var zones = TimeZones.GetTimeZoneList();

            for (int i = 0; i < zones.Count; i++)
            {
                Assert.Equal(i, zones[i].TimeZoneIndex);
                Match offset = Regex.Match(zones[i].EnTimeZoneName, @"^\(UTC(?:([+-])(\d\d):(\d\d))?\)");
                string expected = offset.Groups[1].Success ? (offset.Groups[1].Value == "-" ? "1" : "0") + offset.Groups[2].Value + offset.Groups[3].Value : "00000";
                Assert.Equal(expected, zones[i].TimeZoneValue);
                Assert.StartsWith(offset.Value, zones[i].JaTimeZoneName);
                Assert.StartsWith(offset.Value, zones[i].ZhTimeZoneName);
            }
            Assert.Equal("UTC", zones[45].TimeZoneId);
            Assert.Equal("Tokyo Standard Time", zones[111].TimeZoneId);
        }
    }
}
