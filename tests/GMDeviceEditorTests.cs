using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMDeviceEditorTests
    {
        private class Page : IEditorPage, IEditorPageAppearance
        {
            public Page(string identifier, string name = "", Control control = null)
            {
                PageIdentifier = identifier;
                PageName = name;
                Control = control ?? new UserControl();
            }

            public string PageName { get; }

            public Icon Icon => null;

            public Control Control { get; }

            public string PageIdentifier { get; }
        }

        /// <summary>
        /// Single() fails unless exactly one IAppearancePageFactory2 type is registered, which is
        /// part of what the test checks.
        /// </summary>
        private static IAppearancePageFactory2 Factory()
        {
            Guid guid = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IAppearancePageFactory2).FullName, null).Single();
            return ComponentManager.Singleton.CreateInstance<IAppearancePageFactory2>(guid);
        }

        /// <summary>The first connector of a new device, as the device editor hands it to the appearance factories.</summary>
        private static IConnector AddDevice(IProject project, Guid parent, IDeviceIdentification identification)
        {
            // AddNewDevice must succeed; the first connector of the new device is what the
            // factories receive.
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, parent, identification, "Device", out Guid device));
            return ((IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, device).Object).Connectors.First();
        }

        private static bool Shows(IAppearancePageFactory2 factory, IConnector connector, Page page)
        {
            IMetaObject device = connector.GetDeviceObject().MetaObject;
            // For every page asked about here, the factory must answer 200; the decision arrives
            // in the out parameter.
            Assert.Equal(200, factory.ShowEditor(device.ProjectHandle, device.ObjectGuid, connector, page, out bool show));
            return show;
        }

        [Fact]
        public void HostFindsTheFactoryThatHidesTheHostPagesOfAGM1CPU()
        {
            using (StartHost())
            {
                IAppearancePageFactory2 factory = Factory();
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                // Both CPUs have the same type and id, and only the version differs.
                IConnector cpu = AddDevice(project, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, "16A9 0007", "1.3.1.0"));
                IConnector oldCpu = AddDevice(project, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, "16A9 0007", "1.3.0.0"));

                Assert.False(Shows(factory, cpu, new Page("PLCShellPage")));
                Assert.False(Shows(factory, cpu, new Page("ParameterEditor")));
                Assert.True(Shows(factory, oldCpu, new Page("ParameterEditor")));
                // A page the factory does not handle stays visible.
                Assert.True(Shows(factory, cpu, new Page("SM_Basic")));
            }
        }

        [Fact]
        public void SlotUnitOfTheDictionaryLosesItsParameterEditor()
        {
            using (StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IConnector cpu = AddDevice(project, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, "16A9 0007", "1.3.1.0"));
                // The unit is added under the CPU, so its connector belongs to a child device.
                IConnector unit = AddDevice(project, cpu.GetDeviceObject().MetaObject.ObjectGuid, new HostModuleIdentification(GMProgrammerDefine.UNITDEVICETYPE, GMProgrammerDefine.AGM1AD8ID, "1.0.0.0", "Analog_8IN"));

                Assert.False(Shows(Factory(), unit, new Page("ParameterEditor")));
                Assert.True(Shows(Factory(), unit, new Page("LoggerPage")));
            }
        }

        [Fact]
        public void CommunicationPageOfTheCPUGetsTheScanNetworkButtonInPlaceOfRefresh()
        {
            using (StartHost())
            using (var form = new Form())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IConnector cpu = AddDevice(project, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, "16A9 0002", "1.3.1.0"));
                var control = new UserControl();
                // The link label sits at index 0, followed by five plain labels, matching the
                // layout the factory works on.
                control.Controls.Add(new LinkLabel { Name = "_lbLearnMore" });
                for (int i = 1; i < 6; i++)
                {
                    control.Controls.Add(new Label());
                }
                var toolStrip = new ToolStrip { Name = "_toolStrip" };
                toolStrip.Items.Add(new ToolStripButton("Refresh"));
                control.Controls.Add(toolStrip);
                form.Controls.Add(control);
                // The form must be shown, because Control.Visible reads false whenever a parent is
                // hidden; otherwise the Visible assertion below would pass for any factory.
                form.Show();

                Assert.True(Shows(Factory(), cpu, new Page("CommunicationPage", "Communication", control)));

                Assert.False(control.Controls[0].Visible);
                // Refresh is replaced, not joined: the strip must hold exactly one item.
                Assert.Equal("btnScanNetwork", toolStrip.Items.Cast<ToolStripItem>().Single().Name);
                Assert.Equal(Resources.ToolStripBtnScanNetwork, toolStrip.Items[0].Text);
            }
        }

        [Fact]
        public void SortPagesPutsTheKnownPagesInTheirPlacesAndFailsOnTooFewPages()
        {
            // SortPages needs no host, so the factory is created directly.
            IAppearancePageFactory2 factory = new Lorvolin.GMProgrammer.GMDeviceEditor.AppearancePageFactory();
            Func<string[], List<IEditorPage>> pages = names => names.Select(n => (IEditorPage)new Page(n, n)).ToList();

            // For example, [title, A, B, commissioning, homing] must come back as [A, title,
            // commissioning, homing, B].
            Assert.Equal(200, factory.SortPages(1, Guid.Empty, pages(new[] { Resources.TTIM_TITLE_PAGE_NAME, "A", "B", Resources.CommissioningPageName, Resources.HomingEditorPageName }), out List<IEditorPage> axis));
            Assert.Equal(new[] { "A", Resources.TTIM_TITLE_PAGE_NAME, Resources.CommissioningPageName, Resources.HomingEditorPageName, "B" }, axis.Select(p => p.PageName));

            // For example, [A, LAN port, B, initial config] must come back as [initial config, LAN
            // port, A, B].
            Assert.Equal(200, factory.SortPages(1, Guid.Empty, pages(new[] { "A", Resources.LANPortPageName, "B", Resources.InitialConfigPage_Title }), out List<IEditorPage> cpu));
            Assert.Equal(new[] { Resources.InitialConfigPage_Title, Resources.LANPortPageName, "A", "B" }, cpu.Select(p => p.PageName));

            // A list with a single known page must make SortPages return -1.
            Assert.Equal(-1, factory.SortPages(1, Guid.Empty, pages(new[] { Resources.CommissioningPageName }), out List<IEditorPage> _));
        }

        [Fact]
        public void FileNewSetsTheDriverMappingDefaultsOfTheNewProjectsDevice()
        {
            using (GMMainForm frame = StartHost())
            {
                // A device added through the API keeps PlcAlwaysMapping off; only a project
                // created with File New gets the mapping defaults.
                var opened = (IDriverInfo12)((IDeviceObject2)MainWindowTests.AddDevice(SystemInstances.Engine.Projects.CreateProject("Opened.project", true), 4102, "16A9 0007")).DriverInfo;

                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "New", "16A9 0007");

                IMetaObject device = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.Device);
                var created = (IDriverInfo12)((IDeviceObject2)device.Object).DriverInfo;
                Assert.False(opened.PlcAlwaysMapping);
                Assert.True(created.PlcAlwaysMapping);
                Assert.Equal(AlwaysMappingMode.AlwaysInBusCycle, created.PlcAlwaysMappingMode);
            }
        }

        private static GMMainForm StartHost() => MainWindowTests.StartHost();
    }
}
