using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMRTEX;
using Lorvolin.GMProgrammer.GMRTEX.Commissioning;
using Lorvolin.GMProgrammer.GMRTEX.HomingEditor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMRTEXTests
    {
        /// <summary>An A5N axis under a GM controller; method DOG_1, direction, trigger and time as given.</summary>
        private static IDeviceObject NewAxis(out GMMainForm frame, string id = "16A9 5020", string direction = "1")
        {
            // The host frame must be shown before a device page can be opened, so every axis comes
            // with a visible frame the caller has to dispose.
            frame = MainWindowTests.StartHost();
            frame.Show();
            IDeviceObject axis = MainWindowTests.AddDevice(SystemInstances.Engine.Projects.CreateProject("Machine.project", true), Constants.A5NModuleType, id);
            // Value i goes to parameter id HomingMethod + i: index 0 is the method, 6 the
            // direction and 9 the torque threshold "30.5"; tests read these rows back as grid rows
            // 0 to 9.
            string[] values = { "0", "100", "10", "1000", "1000", "0", direction, "17", "5000", "30.5" };
            // A device without connectors gets no values, because Parameter would throw on Single;
            // this lets NewAxis also build ids that the homing editor refuses.
            for (int i = 0; i < values.Length && axis.Connectors.Any(); i++)
            {
                Parameter(axis, Constants.HomingMethod + i).Value = values[i];
            }
            return axis;
        }

        private static IParameter Parameter(IDeviceObject axis, long id) => axis.Connectors.Single().HostParameterSet.GetParameter(id);

        [Fact]
        public void HomingEditorShowsTheParametersOfTheMethodAndWritesTheEdits()
        {
            IDeviceObject axis = NewAxis(out GMMainForm frame);
            using (frame)
            {
                HomingPage page = MainWindowTests.OpenDevicePage<HomingPage>(frame, axis);
                Assert.Equal(Resources.HomingEditorPageName, page.PageName);
                DataGridView grid = page.Grid;
                Assert.Equal("DOG_1", grid[1, 0].Value);
                Assert.Equal("30.5", grid[1, 9].Value);
                // For the stored method "0", shown as DOG_1, only the last two of the ten rows are
                // hidden.
                Assert.Equal(new[] { 8, 9 }, Enumerable.Range(0, 10).Where(r => !grid.Rows[r].Visible));

                // The edit goes through the item data, which decides validity; the grid cell is
                // set as well so that its change handler updates row visibility.
                Assert.True(page.Parameter.GetItemData(Constants.HomingMethod).SetText("HOME"));
                grid[1, 0].Value = "HOME";
                Assert.Equal(new[] { 1, 4, 8, 9 }, Enumerable.Range(0, 10).Where(r => !grid.Rows[r].Visible));
                Assert.True(page.Parameter.GetItemData(Constants.HomeTargetSpeed).SetText("250"));
                ((HostDeviceEditor)frame.EditorViewInFront).Save(true);
                // Save writes only the edited values: HOME is stored as "5", and the torque
                // threshold set by NewAxis keeps "30.5".
                Assert.Equal("5", Parameter(axis, Constants.HomingMethod).Value);
                Assert.Equal("250", Parameter(axis, Constants.HomeTargetSpeed).Value);
                Assert.Equal("30.5", Parameter(axis, Constants.HomeTorqueThreshold).Value);
            }
        }

        [Fact]
        public void HomingEditorRejectsWrongDevicesValuesAndStoredSettings()
        {
            IDeviceObject other = NewAxis(out GMMainForm frame, "16A9 5022");
            using (frame)
            {
                // An axis with id "16A9 5022" opens with no pages at all.
                Assert.Empty(MainWindowTests.OpenDevice(frame, other).Pages);
            }
            IDeviceObject axis = NewAxis(out frame, direction: "0");
            using (frame)
            {
                HomingPage page = MainWindowTests.OpenDevicePage<HomingPage>(frame, axis);
                // A direction value of "0" leaves the grid disabled.
                Assert.False(page.Grid.Enabled);
                ItemData speed = page.Parameter.GetItemData(Constants.HomeTargetSpeed);
                Assert.True(speed.SetText("7"));
                ((HostDeviceEditor)frame.EditorViewInFront).Save(true);
                // SetText still accepts 7, but with the grid disabled Save keeps the stored speed
                // of 100.
                Assert.Equal("100", Parameter(axis, Constants.HomeTargetSpeed).Value);

                // The speed takes only whole numbers from zero up, and 1000000000000000 is out of
                // its range.
                Assert.False(speed.SetText("-1"));
                Assert.False(speed.SetText("1.5"));
                Assert.False(speed.SetText("1000000000000000"));
                ItemData torque = page.Parameter.GetItemData(Constants.HomeTorqueThreshold);
                Assert.True(torque.SetText("99999999999999.9"));
                Assert.False(torque.SetText("0.25"));
                ItemData time = page.Parameter.GetItemData(Constants.HomeLimitTime);
                // The limit time spans the full UInt32 range: 4294967295 passes and one more
                // fails.
                Assert.True(time.SetText("4294967295"));
                Assert.False(time.SetText("4294967296"));
                Assert.False(page.Parameter.GetItemData(Constants.HomeTrigRef).SetText("Z_PHASE2"));
            }
        }

        [Fact]
        public void CommissioningTabShowsOnlyTheOfflineNoteWhileNoControllerIsLoggedIn()
        {
            IDeviceObject axis = NewAxis(out GMMainForm frame, "16A9 5021");
            using (frame)
            {
                CommissioningPage page = MainWindowTests.OpenDevicePage<CommissioningPage>(frame, axis);

                // The commissioning editor is bound to the primary project's active application.
                Assert.Equal(SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication, page.Editor.GetAppGuid());
                Assert.Equal(Resources.CommissioningPageName, page.PageName);
                // Offline, lblForOffline must be the only visible control; any other control left
                // visible fails this.
                Assert.Equal(new[] { "lblForOffline" }, page.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Name));
            }
        }
    }
}
