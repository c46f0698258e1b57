using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceEditorSoftMotion;
using _3S.ElreVia.DeviceEditorSoftMotion.Metrics;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;

namespace GMProgrammer.Tests
{
    public class DeviceEditorSoftMotionTests
    {
        /// <summary>An EtherCAT drive below the SoftMotion EtherCAT master of a new controller, as Add Device puts it there.</summary>
        private static IDeviceObject Drive()
        {
            SystemInstances.Engine.Frame.Form.Show();
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            IDeviceObject controller = MainWindowTests.AddDevice(project, 4102, "16A9 0002");
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, controller.MetaObject.ObjectGuid, new GMObjectsHelper.DeviceIdentification(SMConstants.SM_DRIVE_ETHERCAT, "16A9 0009", "1.0.0.0"), "Axis", out Guid axis));
            return (IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, axis).Object;
        }

        /// <summary>
        /// The drive's parameters sit on its last connector.
        /// </summary>
        private static IParameter Parameter(IDeviceObject drive, long id) => drive.Connectors.Last().HostParameterSet.GetParameter(id);

        private static Control Find(Control parent, string name) => parent.Controls.Find(name, true).Single();

        [Fact]
        public void ScalingPageStoresTheScalingAndTheRatioOfUnitsToIncrements()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IDeviceObject drive = Drive();
                Control page = MainWindowTests.OpenDevicePage<ScalingMappingPage>(frame, drive);
                Assert.True(Find(page, "m_scalingSettingsFull").Visible);
                Control full = Find(page, "m_scalingSettingsFull");
                Find(full, "tbGearOutput1").Text = "3";
                Find(full, "tbInc").Text = "4096";
                Find(full, "tbUnits").Text = "360";
                // 1 * 3 * 360 / (4096 * 1 * 1) units per increment
                Assert.Equal(new[] { "4096", "3", "360", "135", "512" }, new uint[] { 5000, 5003, 5005, 1052, 1051 }.Select(id => Parameter(drive, id).Value));
                // Zero increments is refused, and the parameter keeps 4096.
                Find(full, "tbInc").Text = "0";
                Assert.Equal("4096", Parameter(drive, 5000).Value);
            }
        }

        [Fact]
        public void MappingTablesShowTheDriveObjectsAndAutomaticMappingEmptiesThem()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IDeviceObject drive = Drive();
                Control page = MainWindowTests.OpenDevicePage<ScalingMappingPage>(frame, drive);
                var inputs = (DataGridView)Find(page, "dgvInputs");
                // A new drive shows these two input objects.
                Assert.Equal(new[] { "16#6064:00", "16#606C:00" }, inputs.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
                inputs.Rows[1].Cells[1].Value = "16#6077:00";
                // Editing a row writes straight into the drive's mapping parameter.
                Assert.Equal("16#6077:00", Parameter(drive, 8502).Value);

                ((Button)Find(page, "btnAutoMapping")).PerformClick();
                // Automatic mapping clears the manual entries, sets 8999 to TRUE and reports three
                // objects in one message.
                Assert.Equal(new[] { "", "", "", "TRUE" }, new uint[] { 8501, 8502, 8001, 8999 }.Select(id => Parameter(drive, id).Value));
                Assert.Equal(string.Format(Strings.Mapping_AutomaticSet_1, 3), SystemInstances.MessageStorage.GetMessages(MessageCatMapping.Inst).Single().Text);
            }
        }

        [Fact]
        public void LightPageWritesTheRampTypeThatTheDriveEditorServiceReads()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                // A CiA402 axis is a drive connector that the controller takes through its generic interface.
                IDeviceObject drive = MainWindowTests.AddDevice(SystemInstances.Engine.Projects.CreateProject("Machine.project", true), 4102, "16A9 0002");
                var input = new XmlDocument();
                input.LoadXml("<Connector connectorId='1000' moduleType='" + SMConstants.SML_DRIVE_CiA402_GENERIC + "' role='child' interface='CiA402' />");
                ((IGenericInterfaceExtensionProvider)drive).CallFunction("AddConnector", input);
                foreach (var (id, value) in new[] { (1060L, "0"), (1061L, "360"), (1062L, "0") })
                {
                    // The page reads these parameters, so they must exist before it opens.
                    drive.Connectors.Last().HostParameterSet.AddParameter(id, "P" + id, AccessRight.ReadWrite, AccessRight.ReadWrite, ChannelType.None, "UDINT").Value = value;
                }
                Control page = MainWindowTests.OpenDevicePage<SoftMotionLightPage>(frame, drive);
                ((RadioButton)Find(page, "rbVelSin2")).Checked = true;
                // Choosing the sin² velocity ramp stores 1 in parameter 1062.
                Assert.Equal("1", Parameter(drive, 1062).Value);
                var editor = (IStaticSoftMotionEditor4)ComponentManager.Singleton.CreateInstance(new Guid("{C3D82A8D-DB08-49bc-8EDB-B2381E391579}"));
                var device = new _3S.ElreVia.Host.HostDeviceObject(new _3S.ElreVia.Host.HostDeviceIdentification(1, "none", "1.0"));
                // A bare host device without these parameters makes GetRampType throw.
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
                // The single axis in the application is counted as one real axis.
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
