using System;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceEditorSoftMotion;
using _3S.ElreVia.DeviceEditorSoftMotion.Metrics;
using _3S.ElreVia.DeviceObject;
using Xunit;

namespace GMProgrammer.Tests
{
    public class DeviceEditorSoftMotionTests
    {
        private static TestConnector Drive(int moduleType, params (uint id, string value)[] parameters)
        {
            var drive = new TestConnector { ModuleType = moduleType };
            drive.Parameters.AddRange(parameters.Select(p => new TestElement("P" + p.id, p.value) { Id = p.id }));
            return drive;
        }

        /// <summary>The device editor's way: the SoftMotion drive editor for the connector, its page loaded.</summary>
        private static Control OpenPage(TestConnector drive)
        {
            var factory = ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(TypeGuidAttribute.FromType(typeof(SoftMotionDriveEditorFactory)).Guid);
            Assert.True(factory.GetMatch(drive.Device, drive) > 0);
            IConnectorEditor editor = factory.Create(drive.Device, drive, null);
            editor.ConnectorEditorFrame = drive;
            editor.Reload();
            return editor.Pages.Single().Control;
        }

        private static Control Find(Control parent, string name) => parent.Controls.Find(name, true).Single();

        [Fact]
        public void ScalingPageStoresTheScalingAndTheRatioOfUnitsToIncrements()
        {
            using (MainWindowTests.StartHost())
            {
                TestConnector drive = Drive(SMConstants.SM_DRIVE_CAN, (5000, "1"), (5001, "1"), (5002, "1"), (5003, "1"), (5004, "1"), (5005, "1"), (5006, "FALSE"), (1061, "360"), (1051, "1"), (1052, "1"));
                Control page = OpenPage(drive);
                Assert.True(Find(page, "m_scalingSettingsFull").Visible);
                Control full = Find(page, "m_scalingSettingsFull");
                Find(full, "tbGearOutput1").Text = "3";
                Find(full, "tbInc").Text = "4096";
                Find(full, "tbUnits").Text = "360";
                // 1 * 3 * 360 / (4096 * 1 * 1) units per increment
                Assert.Equal(new[] { "4096", "3", "360", "135", "512" }, new uint[] { 5000, 5003, 5005, 1052, 1051 }.Select(id => drive.GetParameter(id).Value));
                Find(full, "tbInc").Text = "0";
                Assert.Equal("4096", drive.GetParameter(5000).Value);
            }
        }

        [Fact]
        public void MappingTablesShowTheDriveObjectsAndAutomaticMappingEmptiesThem()
        {
            using (MainWindowTests.StartHost())
            {
                TestConnector drive = Drive(SMConstants.SM_DRIVE_ETHERCAT, (8500, "2"), (8501, "16#6064:00"), (8502, "16#606C:00"), (8000, "1"), (8001, "16#607A:00"));
                Control page = OpenPage(drive);
                var inputs = (DataGridView)Find(page, "dgvInputs");
                Assert.Equal(new[] { "16#6064:00", "16#606C:00" }, inputs.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
                inputs.Rows[1].Cells[1].Value = "16#6077:00";
                Assert.Equal("16#6077:00", drive.GetParameter(8502).Value);

                ((Button)Find(page, "btnAutoMapping")).PerformClick();
                Assert.Equal(new[] { "", "", "", "TRUE" }, new uint[] { 8501, 8502, 8001, 8999 }.Select(id => drive.GetParameter(id).Value));
                Assert.Equal(string.Format(Strings.Mapping_AutomaticSet_1, 3), SystemInstances.MessageStorage.GetMessages(MessageCatMapping.Inst).Single().Text);
            }
        }

        [Fact]
        public void LightPageWritesTheRampTypeThatTheDriveEditorServiceReads()
        {
            using (MainWindowTests.StartHost())
            {
                TestConnector drive = Drive(SMConstants.SML_DRIVE_CiA402_GENERIC, (1060, "0"), (1061, "360"), (1062, "0"));
                Control page = OpenPage(drive);
                ((RadioButton)Find(page, "rbVelSin2")).Checked = true;
                Assert.Equal("1", drive.GetParameter(1062).Value);
                var editor = (IStaticSoftMotionEditor4)ComponentManager.Singleton.CreateInstance(new Guid("{C3D82A8D-DB08-49bc-8EDB-B2381E391579}"));
                var device = new _3S.ElreVia.Host.HostDeviceObject(new _3S.ElreVia.Host.HostDeviceIdentification(1, "none", "1.0"));
                Assert.Throws<InvalidOperationException>(() => editor.GetRampType(device));
            }
        }

        [Fact]
        public void MetricsCountTheAxesOfAnApplicationAndTheDownloadCheckReportsThem()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IDeviceObject axis = MainWindowTests.AddDevice(project, 1027, "16A9 0009");
                var metrics = new SoftMotionMetricsProvider().GetMetricsForApplication(project.ActiveApplication);
                Assert.Equal(new[] { "Device" }, metrics.RealAxes);
                var provider = new AxesMetricProvider();
                provider.Initialize(project.Handle, axis.MetaObject.ParentObjectGuid);
                provider.CodeChanged(project.ActiveApplication, false);
                Assert.Equal(1UL, provider.Size);
                var check = new AxesMetricCheckableDuringDownloadProvider().GetMetricForApplication(project.Handle, project.ActiveApplication);
                Assert.Equal((12295, 1L), (check.ProductCode, check.Value));
            }
        }
    }
}
