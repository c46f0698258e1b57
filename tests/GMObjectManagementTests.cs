using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Security;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.PlcLogicObject;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.VisualObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMObjectManagement;
using Xunit;
using Res = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 041: the GM project structure guard, the device menu, the security screen and the
    /// navigator rules, with the stand-in host.
    /// </summary>
    public class GMObjectManagementTests
    {
        /// <summary>
        /// Builds a project with one device of type 4102 and the given id. The logic guid is the
        /// parent of the active application.
        /// </summary>
        private static IProject NewProject(string deviceId, out Guid device, out Guid logic, out Guid application)
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            device = MainWindowTests.AddDevice(project, 4102, deviceId).MetaObject.ObjectGuid;
            application = project.ActiveApplication;
            logic = SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, application).ParentObjectGuid;
            return project;
        }

        private static IObject NewDevice(int type, string id) => ComponentManager.Singleton.CreateInstance<IObjectFactory>(new Guid("{84d12aa5-3225-473b-9df6-18af40889bdf}")).Create(type.ToString(), id, "1.0.0.0");

        private static IObject NewApplication() => ComponentManager.Singleton.CreateInstance<IObject>(GMProgrammerGuidDefine.GUIDAPPLICATIONOBJECT);

        [Fact]
        public void NewProjectBuildsTheGMProjectOfTheChosenControllerAndRefusesAnEmptyName()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // An empty name is submitted with the project wizard selected. No project may be
                // created, and the refusal shows up as a host message.
                MainWindowTests.WhenShown<HostNewProjectDialog>(dialog =>
                {
                    dialog.Controls.Find("projectName", true).Single().Text = string.Empty;
                    var wizards = (ListBox)dialog.Controls.Find("wizards", true).Single();
                    wizards.SelectedItem = wizards.Items.Cast<object>().Single(w => w.ToString() == "ProjectWizard");
                    ((Button)dialog.Controls.Find("ok", true).Single()).PerformClick();
                });
                frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "File").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "New Project").PerformClick();
                Assert.Null(SystemInstances.Engine.Projects.PrimaryProject);
                Assert.Contains(SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance), m => m.Text == "Project name can not be empty.");

                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0007");

                IObjectManager objects = SystemInstances.ObjectMgr;
                IMetaObject device = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.Device);
                Assert.Equal("16A9 0007", ((IDeviceObject)device.Object).DeviceIdentification.Id);
                // The order of the device's sub-objects is part of the check.
                Assert.Equal(new[] { "Plc Logic", "LANPort1", "LANPort2", "Unit_Configuration", "EtherCAT_Master" }, device.SubObjectGuids.Select(g => objects.GetMetaObjectStub(project.Handle, g).Name));
                IMetaObjectStub application = objects.GetMetaObjectStub(project.Handle, project.ActiveApplication);
                Assert.Equal(new[] { "GVL", "LibraryManager", "MC_PRG", "Task Configuration", "Trace" }, application.SubObjectGuids.Select(g => objects.GetMetaObjectStub(project.Handle, g).Name));
                // The motion folder is looked up in the device navigator's view. Its single child
                // is the motion task, running cyclically every 1 ms with MC_PRG.
                ISVNode motion = objects.GetStructuredView(project.Handle, GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY).GetNode(GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.MotionFolder).ObjectGuid);
                var task = (ITaskObject)motion.Children.Single().GetObjectToRead().Object;
                Assert.Equal(new object[] { KindOfTask.Cyclic, "t#1ms", "MC_PRG" }, new object[] { task.KindOf, task.Interval, task.POUs.Single().Name });

                // A new project takes the place of the one open.
                MainWindowTests.NewProjectFromTheMenu(frame, "Conveyor");
                // Only the new project is left open.
                Assert.Equal(new[] { "Conveyor" }, SystemInstances.Engine.Projects.Projects.Select(p => p.ProjectName));
                // Conveyor is created without an id, and its motion task comes out as an interrupt
                // task, unlike the cyclic task of the 16A9 0007 project.
                Assert.Equal(KindOfTask.Interrupt, ((ITaskObject)GMObjectsHelper.GetMetaObject(SpecifiedObject.MotionTask).Object).KindOf);
            }
        }

        [Fact]
        public void GMProjectKeepsOnePlcLogicAndOneApplicationThatCannotBeRemoved()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid device, out Guid logic, out Guid application);
                IObjectManager objects = SystemInstances.ObjectMgr;

                // A second Plc Logic under the device is refused with MSG_CAN_NOT_APPEND. A second
                // application is refused under the logic and under the device alike.
                var refused = Assert.Throws<InvalidOperationException>(() => objects.AddObject(project.Handle, device, Guid.NewGuid(), new HostPlcLogicObject(), "Plc Logic 2", -1));
                Assert.Equal(Res.MSG_CAN_NOT_APPEND, refused.Message);
                Assert.Throws<InvalidOperationException>(() => objects.AddObject(project.Handle, logic, Guid.NewGuid(), NewApplication(), "Application2", -1));
                Assert.Throws<InvalidOperationException>(() => objects.AddObject(project.Handle, device, Guid.NewGuid(), NewApplication(), "Application3", -1));
                // Neither the application nor the Plc Logic can be removed.
                Assert.Equal(Res.MSG_CAN_NOT_REMOVE, Assert.Throws<InvalidOperationException>(() => objects.RemoveObject(project.Handle, application)).Message);
                Assert.Throws<InvalidOperationException>(() => objects.RemoveObject(project.Handle, logic));

                // After the refusals the structure is unchanged: one logic under the device and
                // only the application under it.
                Assert.Equal(new[] { logic }, objects.GetMetaObjectStub(project.Handle, device).SubObjectGuids.Where(g => typeof(IPlcLogicObject).IsAssignableFrom(objects.GetMetaObjectStub(project.Handle, g).ObjectType)));
                Assert.Equal(new[] { application }, objects.GetMetaObjectStub(project.Handle, logic).SubObjectGuids);
            }
        }

        [Fact]
        public void AddDeviceShowsForTheGMDevicesOfTheNavigatorAndAddsWhatTheCatalogueAllowsUnderTheSelection()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0007");
                Guid master = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.EcatMaster).ObjectGuid;
                Guid unit = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.UnitConfig).ObjectGuid;
                Assert.IsAssignableFrom<INavigatorControl>(frame.ActiveView);
                TreeView navigator = frame.ActiveView.Control.Controls.OfType<TreeView>().Single();
                var menu = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == Res.GMAppendDeviceCategoryText);
                ToolStripItem addDevice = menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Res.COMMAND_NAME_ADD_DEVICE + "...");
                // Selects the node, then opens and closes the menu so its items' availability is
                // refreshed for that selection.
                bool AvailableOn(Guid selected)
                {
                    navigator.SelectedNode = Find(navigator.Nodes, selected);
                    menu.ShowDropDown();
                    menu.HideDropDown();
                    return addDevice.Available;
                }

                // Add Device is hidden on Unit_Configuration and shown on the EtherCAT master.
                Assert.Equal(new[] { false, true }, new[] { unit, master }.Select(AvailableOn));

                string[] listed = null;
                // The dialog adds the first catalogue entry under the selected master and closes
                // itself.
                MainWindowTests.WhenShown<GMAppendDeviceForm>(dialog =>
                {
                    TreeView devices = dialog.Controls.Find("_devicesView", true).Single().Controls.OfType<TreeView>().Single();
                    listed = devices.Nodes.Cast<TreeNode>().Select(n => (string)((TreeTableViewNode)n.Tag).CellValues[0]).ToArray();
                    devices.SelectedNode = devices.Nodes[0];
                    ((Button)dialog.Controls.Find("addDeviceButton", true).Single()).PerformClick();
                    dialog.Close();
                });
                addDevice.PerformClick();

                Assert.Equal(new[] { "GM_Axis_1", "GM_Axis_2", "GM_Axis_3" }, listed);
                IDeviceObject axis = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, master).SubObjectGuids
                    .Select(g => SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, g).Object).OfType<IDeviceObject>().Single();
                // The added axis carries type 1027, id "16A9 0009" and connector module type 1027.
                Assert.Equal(new object[] { 1027, "16A9 0009", 1027 }, new object[] { axis.DeviceIdentification.Type, axis.DeviceIdentification.Id, axis.Connectors[0].ModuleType });

                // The views are copied first because closing them changes the collection being
                // walked.
                foreach (IView view in frame.GetViews().Where(v => v is INavigatorControl).ToList())
                {
                    frame.CloseView(view);
                }
                // With no navigator open, Add Device must no longer be available.
                menu.ShowDropDown();
                menu.HideDropDown();
                Assert.False(addDevice.Available);
            }
        }

        private static TreeNode Find(TreeNodeCollection nodes, Guid objectGuid)
        {
            // Depth-first search matching the node whose Tag equals the guid. It returns null when
            // no node matches.
            return nodes.Cast<TreeNode>().Select(n => objectGuid.Equals(n.Tag) ? n : Find(n.Nodes, objectGuid)).FirstOrDefault(n => n != null);
        }

        [Fact]
        public void SecurityScreenShowsTheProvidersTabsAndTellsThemOfAProjectSwitch()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // The list is static and shared across tests, so it is emptied before this one.
                TestSecurityTabProvider.Notifications.Clear();
                IView view = frame.OpenView(GMProgrammerGuidDefine.GMFACTORYSECURITYSCREEN, null);

                Assert.IsType<SecurityScreen>(view);
                TabPage page = view.Control.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single();
                Assert.Equal("Test tab", page.Text);

                // Reading Handle forces the screen's window to be created before the projects are
                // switched.
                Assert.NotEqual(IntPtr.Zero, view.Control.Handle);
                // Creating a second project switches away from the first. Contains is used because
                // other notifications are not checked.
                SystemInstances.Engine.Projects.CreateProject("First.project", true);
                SystemInstances.Engine.Projects.CreateProject("Second.project", true);

                Assert.Contains(SecurityScreenNotification.AfterProjectSwitched, TestSecurityTabProvider.Notifications);
            }
        }

        [Fact]
        public void NavigatorHidesVisualizationManagersAndShowsTheTaskFoldersByTheirGMNames()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                IObjectManager objects = SystemInstances.ObjectMgr;
                Guid manager = objects.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), new TestVisualManager(), "Visualization Manager", -1);
                var folder = (HostFolderObject)ComponentManager.Singleton.CreateInstance<IObjectFactory>(GMProgrammerGuidDefine.GUIDFOLDEROBJECTFACTORY).Create();
                // The folder is tagged with the POUs navigator's view guid.
                folder.StructuredViewGuid = GMProgrammerGuidDefine.GUIDPOUSNAVIGATORFACTORY;
                Guid motion = objects.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), folder, "1_Motion", -1);

                INavigatorControlExtension extension = ComponentManager.Singleton.CreateInstances<INavigatorControlExtension>().OfType<NavigatorExtension>().Single();
                NavigatorControlFilterCallback filter = extension.GetAdditionalFilterCallback(null);
                // The filter returns false for the visualization manager, hiding it, and true for
                // the task folder.
                Assert.False(filter(null, objects.GetMetaObjectStub(project.Handle, manager), null));
                Assert.True(filter(null, objects.GetMetaObjectStub(project.Handle, motion), null));

                // Ref arguments must be assigned first. Only the text is checked after the call.
                string text = "1_Motion";
                Color fore = Color.Black, back = Color.White;
                FontStyle style = FontStyle.Regular;
                Icon[] icons = null;
                extension.GetAdditionalRenderingCallback(null)(null, objects.GetMetaObjectStub(project.Handle, motion), null, ref text, ref fore, ref back, ref style, ref icons);
                Assert.Equal(Res.NAVIGATOR_TEXT_FOLDER_MOTION, text);
            }
        }

        [Fact]
        public void AddObjectKeepsTheNavigatorsFilterWithAnEditorActive()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0007");
                // With the MC_PRG editor in front and the application selected, Add Object must
                // still apply the navigator's filter.
                frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, Find(project, "MC_PRG")));
                frame.ProjectTree.SelectedNode = frame.ProjectTree.Nodes.Find(project.ActiveApplication.ToString(), true).Single();

                Assert.NotNull(frame.EditorViewInFront);
                string[] offered = ((IListCommand)SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND)).Subcommands;
                // POU is offered, while Cam and GM Cam are not.
                Assert.Equal(new[] { true, false, false }, new[] { "POU", "Cam", "GM Cam" }.Select(offered.Contains));
            }
        }

        [Fact]
        public void DisabledDeviceTableMatchesDeviceIdsWhateverTheirCase()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid device, out Guid _, out Guid _);
                // The parameters device has a lower-case id and the other an id not in the table.
                Guid parameters = SystemInstances.ObjectMgr.AddObject(project.Handle, device, Guid.NewGuid(), NewDevice(8000, "16a9 5000"), "Parameters", -1);
                Guid other = SystemInstances.ObjectMgr.AddObject(project.Handle, device, Guid.NewGuid(), NewDevice(8000, "16A9 5001"), "Other", -1);

                GMDisableDeviceFactory factory = ComponentManager.Singleton.CreateInstances<IHideDeviceDisableFactory>().OfType<GMDisableDeviceFactory>().Single();
                // The lower-case id still matches (200), while the unlisted id gives -1.
                Assert.Equal(200, factory.GetMatch(SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, parameters)));
                Assert.Equal(-1, factory.GetMatch(SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, other)));

                var keys = new HashSet<DeviceIdAndType> { new DeviceIdAndType("16A9 5000", 8000) };
                // DeviceIdAndType compares ids without regard to case, as the set lookup shows.
                Assert.Contains(new DeviceIdAndType("16a9 5000", 8000), keys);
            }
        }

        /// <summary>
        /// Executes the command by guid with the given arguments instead of through a menu.
        /// </summary>
        private static void Run(Guid commandGuid, params string[] arguments) => ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteCommand(commandGuid, arguments);

        /// <summary>
        /// Single throws unless exactly one object has this name.
        /// </summary>
        private static Guid Find(IProject project, string stName) => SystemInstances.ObjectMgr.GetAllObjects(project.Handle, stName).Single();

        /// <summary>Selects the object in the Devices navigator that 041 opened for the new project, as a click does.</summary>
        private static void Select(GMMainForm frame, Guid objectGuid)
        {
            // OpenView returns the open device navigator, and the selection is set on its tree.
            var tree = (TreeView)((HostNavigatorView)frame.OpenView(GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY, null)).Controls[0];
            IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
            tree.SelectedNode = All(tree.Nodes).Single(n => objectGuid.Equals(n.Tag));
        }

        [Fact]
        public void DeviceManagementAddsADriveBelowTheRtexMasterAndUnitManagementAUnitBelowTheUnitConfiguration()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0001");
                ICommand devices = SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.COMMANDGMDEVICEMANAGEMENT);
                ICommand units = SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.COMMANDGMUNITMANAGEMENT);
                // Selects the node, checks that only the matching management command is visible,
                // and returns the catalogue heading and entries as shown.
                string[] AddFirst(Guid selected, ICommand command)
                {
                    Select(frame, selected);
                    Assert.Equal(new[] { command == devices, command == units }, new[] { devices.IsVisible(false), units.IsVisible(false) });
                    string[] listed = null;
                    // Both handlers are registered before the command runs because each form opens
                    // from inside the previous one.
                    MainWindowTests.WhenShown<Lorvolin.GMProgrammer.GMCommand.GMDeviceManageForm>(manage =>
                    {
                        MainWindowTests.WhenShown<GMAppendDeviceForm>(dialog =>
                        {
                            TreeView catalogue = dialog.Controls.Find("_devicesView", true).Single().Controls.OfType<TreeView>().Single();
                            TreeNode category = catalogue.Nodes.Cast<TreeNode>().Single();
                            listed = new[] { category.Text }.Concat(category.Nodes.Cast<TreeNode>().Select(n => (string)((TreeTableViewNode)n.Tag).CellValues[0])).ToArray();
                            catalogue.SelectedNode = category.Nodes[0];
                            ((Button)dialog.Controls.Find("addDeviceButton", true).Single()).PerformClick();
                            dialog.Close();
                        });
                        // The first button whose DialogResult is None opens the catalogue, unlike
                        // the buttons that close the form.
                        manage.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.None).PerformClick();
                        manage.Close();
                    });
                    Run(command == devices ? GMProgrammerGuidDefine.COMMANDGMDEVICEMANAGEMENT : GMProgrammerGuidDefine.COMMANDGMUNITMANAGEMENT);
                    return listed;
                }

                Guid master = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.RtexMaster).ObjectGuid;
                Assert.Equal(new[] { Res.DEVICE_CATEGORY_RTEXSERIES, "RTEX_A5N", "RTEX_A6N" }, AddFirst(master, devices));
                // The first RTEX entry is added below the master with id "16A9 5020".
                Assert.Equal("16A9 5020", ((IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, Find(project, "RTEX_A5N")).Object).DeviceIdentification.Id);
                // Only the heading and the first entry are checked. The rest of the unit list is
                // left open.
                Assert.Equal(new[] { Res.DEVICE_CATEGORY_IOUNITS, "AGM1X64D2" }, AddFirst(GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.UnitConfig).ObjectGuid, units).Take(2));
                // The added unit's parent is the Unit_Configuration object.
                Assert.Equal(GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.UnitConfig).ObjectGuid, SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, Find(project, "AGM1X64D2")).ParentObjectGuid);
            }
        }

        [Fact]
        public void EditCommandsOfTheDevicesNavigatorRunThroughGMsRules()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine");
                // A new project has exactly one device navigator open.
                Assert.Single(frame.GetViews(GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY));
                ICommand delete = SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDEDITDELETECOMMAND);

                // Copying MC_PRG and pasting onto the application gives the copy the name
                // MC_PRG_1.
                Select(frame, Find(project, "MC_PRG"));
                Assert.True(delete.IsVisible(false));
                Run(GMProgrammerGuidDefine.GUIDEDITCOPYCOMMAND);
                Select(frame, project.ActiveApplication);
                Run(GMProgrammerGuidDefine.GUIDEDITPASTECOMMAND);
                Assert.Equal(project.ActiveApplication, SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, Find(project, "MC_PRG_1")).ParentObjectGuid);

                // GM hides Delete on its task folders, and refuses to remove the motion task.
                Select(frame, Find(project, "3_System"));
                // Delete is hidden on the 3_System folder.
                Assert.False(delete.IsVisible(false));
                Select(frame, Find(project, "MotionTask"));
                // Deleting the motion task is refused with MSG_CAN_NOT_REMOVE.
                Assert.Equal(Res.MSG_CAN_NOT_REMOVE, Assert.Throws<InvalidOperationException>(() => Run(GMProgrammerGuidDefine.GUIDEDITDELETECOMMAND)).Message);
                Select(frame, Find(project, "MC_PRG_1"));
                // The pasted copy has no such rule and is deleted.
                Run(GMProgrammerGuidDefine.GUIDEDITDELETECOMMAND);
                Assert.Empty(SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "MC_PRG_1"));
            }
        }

        [Fact]
        public void StructureRulesRefuseAForbiddenFolderAndRenameAndPutANewTaskInTheSystemFolder()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine");
                Guid configuration = Find(project, "Task Configuration");

                // Folders are refused under Task Configuration but allowed under the application.
                Assert.Equal(Res.MSG_CAN_NOT_APPEND, Assert.Throws<InvalidOperationException>(() => Run(GMProgrammerGuidDefine.GUIDADDFOLDERCOMMAND, configuration.ToString(), "Extra")).Message);
                Run(GMProgrammerGuidDefine.GUIDADDFOLDERCOMMAND, project.ActiveApplication.ToString(), "Extra");
                Assert.Single(SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "Extra"));
                // Renaming the application is refused with MSG_CAN_NOT_RENAME.
                Assert.Equal(Res.MSG_CAN_NOT_RENAME, Assert.Throws<InvalidOperationException>(() => Run(GMProgrammerGuidDefine.GUIDREFACTORRENAMECOMMAND, project.ActiveApplication.ToString(), "Main")).Message);

                // A task added directly under Task Configuration is placed in the 3_System folder
                // of the project view.
                Guid task = SystemInstances.ObjectMgr.AddObject(project.Handle, configuration, Guid.NewGuid(), new HostTaskObject(), "Task2", -1);
                Assert.Equal("3_System", SystemInstances.ObjectMgr.GetStructuredView(project.Handle, Guid.Empty).GetNode(task).Parent.Name);
            }
        }

        [Fact]
        public void SimulationTogglesTheActiveApplicationsDeviceThroughGMsCommand()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine");
                // The simulation command is GM's toggle. It starts unchecked.
                var simulation = Assert.IsType<HostCustomizedToggleCommand>(SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDSWITCHSIMULATIONMODEACTIVEAPPLICATION));
                Assert.False(simulation.Checked);

                ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteStandardCommand(GMProgrammerGuidDefine.GUIDSWITCHSIMULATIONMODEACTIVEAPPLICATION, false);
                // One run checks the toggle and puts the active application's device into
                // simulation mode.
                Assert.True(simulation.Checked);
                Assert.True(((IDeviceObject4)GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.Device).Object).SimulationMode);
            }
        }

        [Fact]
        public void PropertiesOfTheApplicationOpenGMsDialogWithAutomaticRenameRefactoringOffWhileItIsShown()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // The Properties command acts on the selected nodes, so the application is
                // selected first.
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine");
                ((HostProject)project).SelectedSVNodes = new[] { SystemInstances.ObjectMgr.GetStructuredView(project.Handle, Guid.Empty).GetNode(project.ActiveApplication) };
                IRefactoringConfiguration configuration = ComponentManager.Singleton.CreateInstance<IRefactoringService>(GMProgrammerGuidDefine.GUIDREFACTORINGSERVICE).Configuration;
                IAutomaticRefactoringOperationContext context = configuration.ContextByGuid(GMProgrammerGuidDefine.GUIDNAVIGATOR);
                IAutomaticRefactoringOperationInfo operation = configuration.OperationByGuid(GMProgrammerGuidDefine.GUIDONRENAMINGOBJECTS);
                Guid shown = Guid.Empty;
                // It starts at true so a false result can only come from the read done while the
                // dialog was shown.
                bool bEnabledWhileShown = true;
                MainWindowTests.WhenShown<PropertiesDialog>(dialog =>
                {
                    shown = dialog.ObjectGuid;
                    bEnabledWhileShown = configuration.IsEnabled(context, operation);
                    ((Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();
                });

                ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteStandardCommand(GMProgrammerGuidDefine.GUIDPROPERTIESCOMMAND, false);

                Assert.Equal(project.ActiveApplication, shown);
                // Automatic rename refactoring is off while the dialog is shown and on again after
                // it closes.
                Assert.False(bEnabledWhileShown);
                Assert.True(configuration.IsEnabled(context, operation));
            }
        }

        [Fact]
        public void SaveAsWritesTheProjectAndOpenProjectBringsItBackWithItsRules()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0007");
                // A fresh name in the temp folder keeps runs from colliding.
                string stPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".project");
                Run(GMProgrammerGuidDefine.GUIDFILESAVEASCOMMAND, stPath, ComponentManager.Singleton.ActiveProfileName);
                Assert.Equal(stPath, project.Path);
                // The saved project is closed and another is opened, so the reopen has to replace
                // it.
                Run(TypeGuidAttribute.FromType(typeof(HostFileCloseCommand)).Guid);
                MainWindowTests.NewProjectFromTheMenu(frame, "Machine2");

                // Only the opened project is left, with its active application; nothing of the closed ones.
                Run(GMProgrammerGuidDefine.GUIDFILEOPENCOMMAND, stPath, Guid.Empty.ToString(), "False");
                IProject opened = SystemInstances.Engine.Projects.PrimaryProject;
                // Only the opened project is left, and the tree shows a single Device node.
                Assert.Equal(new[] { opened }, SystemInstances.Engine.Projects.Projects);
                Assert.Equal(new[] { "Device" }, frame.ProjectTree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Single(SystemInstances.ObjectMgr.GetAllObjects(opened.Handle, "Device"));
                // The active application, the device id and the motion task all come back from the
                // file.
                Assert.Equal(project.ActiveApplication, opened.ActiveApplication);
                Assert.Equal("16A9 0007", ((IDeviceObject)GMObjectsHelper.GetMetaObject(opened.Handle, SpecifiedObject.Device).Object).DeviceIdentification.Id);
                var task = (ITaskObject)GMObjectsHelper.GetMetaObject(SpecifiedObject.MotionTask).Object;
                Assert.Equal(new object[] { "t#1ms", "MC_PRG" }, new object[] { task.Interval, task.POUs.Single().Name });
                // The structure rules still hold for the reopened project.
                Assert.Throws<InvalidOperationException>(() => Run(GMProgrammerGuidDefine.GUIDADDFOLDERCOMMAND, Find(opened, "Task Configuration").ToString(), "Extra"));
                System.IO.File.Delete(stPath);
            }
        }
    }

    /// <summary>
    /// Exists only so the navigator filter sees an IVisualManagerObject.
    /// </summary>
    public class TestVisualManager : TestObject, IVisualManagerObject
    {
    }

    [TypeGuid("{6B1E0C84-5F3A-4D27-A9C2-8E4F17D0B953}")]
    public class TestSecurityTabProvider : ISecurityScreenTabProvider, ISecurityScreenTab
    {
        /// <summary>
        /// Static and filled across tests, so a test must clear it before use.
        /// </summary>
        public static readonly List<SecurityScreenNotification> Notifications = new List<SecurityScreenNotification>();

        public string TabName => "Test tab";

        public Control TabControl { get; } = new Label();

        /// <summary>
        /// The provider serves itself as its only tab.
        /// </summary>
        public ISecurityScreenTab[] ServeTabs() => new ISecurityScreenTab[] { this };

        public void Notify(SecurityScreenNotification notification) => Notifications.Add(notification);
    }
}
