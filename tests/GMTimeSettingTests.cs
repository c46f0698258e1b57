using System;
using System.Linq;
using System.Text.RegularExpressions;
using _3S.ElreVia.Core;
using _3S.ElreVia.Host;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMTimeSetting;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMTimeSettingTests
    {
        [Fact]
        public void ClockPageOfAGM1CPUShowsThatNoControllerIsConnected()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IDeviceObject device = MainWindowTests.AddDevice(project, 4102, "16A9 0007");
                frame.Show();

                TimeSettingPage page = MainWindowTests.OpenDevicePage<TimeSettingPage>(frame, device);

                // When no controller is connected, the page is still visible and only the "not
                // connected" panel is shown.
                Assert.False(page.IsHidden);
                Assert.Equal("CustomizedTimeSettingPage", page.PageIdentifier);
                Assert.True(page.Controls.Find("PanelNoConnected", true).Single().Visible);
                Assert.False(page.Controls.Find("PanelConnected", true).Single().Visible);
                // This page has no printout.
                Assert.Null(page.CreatePrintPainter(0, 0));
            }
        }

        [Theory]
        [InlineData(4102, "16A9 0001", "Device", true)]
        [InlineData(4102, "16a9 0002", "Device", true)]
        [InlineData(4102, "16A9 0006", "Device", true)]
        [InlineData(4102, "16A9 0008", "Device", true)]
        [InlineData(4102, "16A9 0008", "LANPort1", false)]
        [InlineData(4102, "16A9 0001", "CPU_IO", false)]
        public void OnlyTheCPUConnectorOfAGM1CPUGetsTheClockPage(int type, string id, string deviceName, bool shown)
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                MainWindowTests.AddDevice(project, type, id);

                HostDeviceEditor editor = MainWindowTests.OpenDevice(frame, MainWindowTests.Device(project, deviceName));

                Assert.Equal(shown, editor.Pages.OfType<TimeSettingPage>().Any());
            }
        }

        [Fact]
        public void EveryTimeZoneOfTheListCanBeWrittenWithItsOwnOffset()
        {
            var zones = TimeZones.GetTimeZoneList();

            for (int i = 0; i < zones.Count; i++)
            {
                // Each zone's index must equal its position in the list.
                Assert.Equal(i, zones[i].TimeZoneIndex);
                Match offset = Regex.Match(zones[i].EnTimeZoneName, @"^\(UTC(?:([+-])(\d\d):(\d\d))?\)");
                // The value is a sign digit ("1" for minus, "0" for plus) followed by hhmm. For
                // example, "(UTC-05:00)" gives "10500", "(UTC+09:00)" gives "00900", and plain
                // "(UTC)" gives "00000".
                string expected = offset.Groups[1].Success ? (offset.Groups[1].Value == "-" ? "1" : "0") + offset.Groups[2].Value + offset.Groups[3].Value : "00000";
                Assert.Equal(expected, zones[i].TimeZoneValue);
                Assert.StartsWith(offset.Value, zones[i].JaTimeZoneName);
                Assert.StartsWith(offset.Value, zones[i].ZhTimeZoneName);
            }
            // These positions are fixed and tests depend on them.
            Assert.Equal("UTC", zones[45].TimeZoneId);
            Assert.Equal("Tokyo Standard Time", zones[111].TimeZoneId);
        }
    }
}
