using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using _3S.ElreVia.PlcLogicObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMObjectManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GMProgrammer.Tests
{
    /// <summary>
    /// The main window as the start creates it, with the stand-in host and every plug-in of the
    /// test's folder registered.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// The application-data folder of this test process's starts (the host keeps its options there when the
        /// program ends), so that they begin with the defaults and leave the user's own alone.
        /// </summary>
        internal static readonly string AppData = Path.Combine(Path.GetTempPath(), "GMProgrammer.Tests." + Process.GetCurrentProcess().Id);

        internal static GMMainForm StartHost()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
            // A program start begins with the controller model of no project yet.
            GMObjectsHelper.DeviceType = SpecifiedDeviceType.RTEX;
            new ComponentManager5();
            ComponentManager.Singleton.InitializePlugInCache(null, null, out bool _);
            ComponentManager.Singleton.ActiveProfileName = "GM Programmer V2.1.1.0";
            ComponentManager.Singleton.CreateSystemInstances(null);
            ((ISilencableMessageService)SystemInstances.Engine.MessageService).Silent = true;
            var frame = (GMMainForm)ComponentManager.Singleton.CreateInstance<IFrame>(GMProgrammerGuidDefine.GUIDMAINFORM);
            SystemInstances.Engine.Frame = frame;
            return frame;
        }

        /// <summary>
        /// A device where the program puts it: a GM controller is the root "Device", and its
        /// "Plc Logic" gets the project's active application, as the project wizard builds them;
        /// any other device sits under such a controller.
        /// </summary>
        internal static IDeviceObject AddDevice(IProject project, int type, string id, string version = "1.0.0.0")
        {
            bool controller = type == 4102 && new[] { "16A9 0001", "16A9 0002", "16A9 0006", "16A9 0007", "16A9 0008" }.Contains(id, StringComparer.OrdinalIgnoreCase);
            Guid parent = controller ? Guid.Empty : AddDevice(project, 4102, "16A9 0001").MetaObject.ObjectGuid;
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, parent, new GMObjectsHelper.DeviceIdentification(type, id, version), "Device", out Guid device));
            if (controller)
            {
                Guid logic = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, device).SubObjectGuids.Single(g => SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, g).Name == "Plc Logic");
                project.ActiveApplication = SystemInstances.ObjectMgr.AddObject(project.Handle, logic, Guid.NewGuid(), ComponentManager.Singleton.CreateInstance<IObject>(GMProgrammerGuidDefine.GUIDAPPLICATIONOBJECT), "Application", -1);
            }
            return (IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, device).Object;
        }

        /// <summary>Answers the next dialog of type T that shows, as a user would: the answer fills it in and closes it.</summary>
        /// <summary>The device of the project with the given name.</summary>
        internal static IDeviceObject Device(IProject project, string name)
        {
            return (IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, SystemInstances.ObjectMgr.GetAllObjects(project.Handle, name).Single()).Object;
        }

        /// <summary>Opens the device in its editor as a double click in the project tree does.</summary>
        internal static HostDeviceEditor OpenDevice(GMMainForm frame, IDeviceObject device)
        {
            frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(device.MetaObject.ProjectHandle, device.MetaObject.ObjectGuid));
            return Assert.IsType<HostDeviceEditor>(frame.EditorViewInFront);
        }

        /// <summary>Opens the device in its editor and brings the editor's page of the given type to front.</summary>
        internal static T OpenDevicePage<T>(GMMainForm frame, IDeviceObject device)
        {
            return (T)OpenDevicePage(frame, device, p => p is T);
        }

        /// <summary>Opens the device in its editor and brings the editor's page with the given name to front.</summary>
        internal static IEditorPage OpenDevicePage(GMMainForm frame, IDeviceObject device, string pageName)
        {
            return OpenDevicePage(frame, device, p => p.PageName == pageName);
        }

        private static IEditorPage OpenDevicePage(GMMainForm frame, IDeviceObject device, Func<IEditorPage, bool> isPage)
        {
            HostDeviceEditor editor = OpenDevice(frame, device);
            IEditorPage page = editor.Pages.Single(isPage);
            ((TabControl)editor.Controls.Find("_tabControl", true).Single()).SelectedIndex = Array.IndexOf(editor.Pages, page);
            return page;
        }

        /// <summary>The element of the device's host parameters with the given identifier.</summary>
        internal static IDataElement Element(IDeviceObject device, string identifier)
        {
            IEnumerable<IDataElement> Flatten(IEnumerable elements) => elements.Cast<IDataElement>().SelectMany(e => new[] { e }.Concat(Flatten(e.SubElements)));
            return device.Connectors.SelectMany(c => Flatten(c.HostParameterSet)).Single(e => e.Identifier == identifier);
        }

        internal static void WhenShown<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form != null)
                {
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// File > New Project as a user runs it: the GM project wizard with the given name, which
        /// builds the project of the chosen controller (empty ids take the wizard's defaults).
        /// </summary>
        internal static IProject NewProjectFromTheMenu(GMMainForm frame, string name, string controllerId = null)
        {
            AnswerTheNewProjectDialogs(name, controllerId);
            frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "File").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "New Project").PerformClick();
            return SystemInstances.Engine.Projects.PrimaryProject;
        }

        /// <summary>Answers the New Project dialog with the GM project wizard and the name, and the wizard's form with the controller.</summary>
        internal static void AnswerTheNewProjectDialogs(string name, string controllerId = null)
        {
            WhenShown<HostNewProjectDialog>(dialog =>
            {
                var wizards = (ListBox)dialog.Controls.Find("wizards", true).Single();
                wizards.SelectedItem = wizards.Items.Cast<object>().Single(w => w.ToString() == "ProjectWizard");
                dialog.Controls.Find("projectName", true).Single().Text = name;
                ((Button)dialog.Controls.Find("ok", true).Single()).PerformClick();
            });
            WhenShown<WizardForm>(wizard =>
            {
                var devices = (ComboBox)wizard.Controls.Find("deviceComboBox", true).Single();
                if (controllerId != null)
                {
                    devices.SelectedItem = devices.Items.Cast<DeviceDescriptionEntry>().Single(d => d.DeviceDescription.DeviceIdentification.Id == controllerId);
                }
                ((Button)wizard.Controls.Find("okButton", true).Single()).PerformClick();
            });
        }

        [Fact]
        public void MenuHoldsTheRegisteredCategoriesAndRunsTheChosenCommand()
        {
            using (GMMainForm frame = StartHost())
            {
                var menus = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().ToList();
                Assert.Contains(menus, m => m.Text == Resources.GMCategoryText);

                IProject project = NewProjectFromTheMenu(frame, "Machine");

                Assert.Equal("Machine", project.ProjectName);
                Assert.Equal(project.ProjectName, frame.ProjectTree.Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void SecurityStatusFieldIsHiddenByTheGMCustomisation()
        {
            using (GMMainForm frame = StartHost())
            {
                Assert.DoesNotContain(frame.StatusBar.Items.Cast<ToolStripItem>(), i => i.Name == GMProgrammerGuidDefine.GUIDSTATUSFIELD.ToString());
            }
        }

        [Fact]
        public void ProjectObjectsShowInTheTreeAndOpenInTheirEditor()
        {
            using (GMMainForm frame = StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                Guid deviceGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), new TestObject(), "Device", -1);
                SystemInstances.ObjectMgr.AddObject(project.Handle, deviceGuid, Guid.NewGuid(), new TestObject(), "Application", -1);
                // A folder of the POUs navigator, which GM's structure rules allow anywhere.
                var folder = (HostFolderObject)ComponentManager.Singleton.CreateInstance<IObjectFactory>(GMProgrammerGuidDefine.GUIDFOLDEROBJECTFACTORY).Create();
                folder.StructuredViewGuid = GMProgrammerGuidDefine.GUIDPOUSNAVIGATORFACTORY;
                Guid folderGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), folder, "Tasks", -1);
                SystemInstances.ObjectMgr.AddObject(project.Handle, folderGuid, Guid.NewGuid(), new TestObject(), "MotionTask", -1);

                Assert.Equal(new[] { "Device", "Tasks" }, frame.ProjectTree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                TreeNode device = frame.ProjectTree.Nodes[0].Nodes[0];
                Assert.Equal("Application", device.Nodes[0].Text);
                Assert.Equal("MotionTask", frame.ProjectTree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().Single().Text);

                frame.OpenObject((IMetaObjectStub)device.Tag);

                var view = Assert.IsType<TestEditorView>(frame.EditorViewInFront);
                Assert.Equal(deviceGuid, view.ObjectGuid);
                Assert.Single(frame.GetEditorViews(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, deviceGuid)));
            }
        }

        [Fact]
        public void MessageAreaShowsWhatTheMessageServiceReports()
        {
            using (GMMainForm frame = StartHost())
            {
                SystemInstances.MessageService.Error("Download failed");

                ListView messages = frame.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "Messages", "Error", "Download failed" }, messages.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            }
        }
    }

    public class TestObject : IObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;
    }

    [TypeGuid("{5C43B8B2-2B6B-4D0E-9E55-3C2F4A7E1D90}")]
    public class TestEditorViewFactory : IEditorViewFactory
    {
        public string Name => "Test editor";

        public string Description => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes) => objectType == typeof(TestObject);

        public IEditorView Create() => new TestEditorView();
    }

    public class TestEditorView : UserControl, IEditorView
    {
        public Guid ObjectGuid { get; private set; }

        public IEditor Editor => null;

        public Control Control => this;

        public Control[] Panes => new Control[0];

        public string Caption => "Test";

        public string Description => Caption;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Document;

        public DockingPosition PossibleDockingPositions => DockingPosition.Document;

        public bool CanExecuteStandardCommand(Guid commandGuid) => false;

        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ObjectGuid = objectGuid;
        }
    }
}
