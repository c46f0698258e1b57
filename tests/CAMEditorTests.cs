/*
 * Drives the cam editor through the running host as a user would. Each test starts the host, adds
 * a cam with CAMObjectTests.AddCam and opens it from the tree, then acts through views, commands
 * and, where no public entry exists, private handlers reached by reflection. Almost every step is
 * followed by Application.DoEvents, so queued window messages and view updates are handled before
 * the assertions read the cam. The tests cover the tool box and property view, undo and redo of
 * property and table edits, the tappet tool, the cam file and ASCII table commands, generated code
 * display and project compare.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.CAMEditor;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Host;
using _3S.ElreVia.ToolBox;
using Lorvolin.GMProgrammer.GM.Main;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 025: the cam editor opened from the project tree, with the host's tool box, property
    /// view and Edit commands, and the cam commands of its menu.
    /// </summary>
    public class CAMEditorTests
    {
        /// <summary>
        /// Cast to ICommandManager2 so that a command can be run by its Guid with batch arguments,
        /// as Run and the argument-count check in the file test do.
        /// </summary>
        private static ICommandManager2 Commands => (ICommandManager2)SystemInstances.Engine.CommandManager;

        /// <summary>
        /// Adds a cam to a fresh project, opens it from its meta object stub and returns the editor
        /// that has become the active view. The cam comes back through the out parameter so that
        /// tests can check the edits the editor makes. The test fails here if the active view is
        /// not a CAMEditor.
        /// </summary>
        private static CAMEditor OpenEditor(GMMainForm frame, out CAMObject cam)
        {
            cam = CAMObjectTests.AddCam(frame, out IProject project);
            frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, cam.MetaObject.ObjectGuid));
            // Pumps messages so the view opened by OpenObject is created and activated before
            // ActiveView is read.
            Application.DoEvents();
            return Assert.IsType<CAMEditor>(frame.ActiveView);
        }

        /// <summary>
        /// Runs a command by Guid with string arguments, as a batch call does, then pumps messages
        /// so that view updates caused by the command happen before the caller checks state.
        /// </summary>
        private static void Run(Guid commandGuid, params string[] arguments)
        {
            Commands.ExecuteCommand(commandGuid, arguments);
            Application.DoEvents();
        }

        [Fact]
        public void EditorOpensFromTheTreeWithItsToolsBesideIt()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMEditor editor = OpenEditor(frame, out CAMObject cam);
                // The editor holds exactly one tab control, here with four pages; Single fails if
                // there are none or more than one.
                Assert.Equal(4, editor.Controls.OfType<TabControl>().Single().TabCount);
                var toolBox = (HostToolBoxView)frame.GetViews(Guids.ToolBoxViewFactory).Single();
                // Exactly these two tool box items, pointer first, and the host's tool box has the
                // pointer preselected.
                Assert.Equal(new[] { CAMEditor.s_pointerToolBoxItem, CAMEditor.s_pointToolBoxItem }, editor.ToolBoxItems);
                Assert.Same(CAMEditor.s_pointerToolBoxItem, toolBox.SelectedItem);
                Assert.Single(frame.GetViews(Guids.PropertyViewFactory));
                // The tool views sit beside the editor, which stays the active view.
                Assert.Same(editor, frame.ActiveView);
                // Closed and opened again, the graph window lays its plots out over its full width.
                frame.CloseView(editor);
                // Reopens the cam through its own project handle, so no kept IProject reference is
                // needed.
                frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(cam.MetaObject.ProjectHandle, cam.MetaObject.ObjectGuid));
                Application.DoEvents();
                // Both fields are private and are read by reflection: the editor's graph window,
                // then the panel inside it, whose width must equal the graph's client width after
                // the reopen.
                var graph = (UserControl)typeof(CAMEditor).GetField("_graphWindow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frame.ActiveView);
                Assert.Equal(graph.ClientSize.Width, ((Panel)typeof(CAMGraphWindow).GetField("panel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graph)).Width);
            }
        }

        [Fact]
        public void PropertyEditIsUndoneRedoneAndThePointDeleted()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMEditor editor = OpenEditor(frame, out CAMObject cam);
                // Selecting point 1 makes the property view show that point, so its Y row reads
                // 120 before the edit.
                editor.Selection = cam.GetPoint(1);
                var grid = frame.GetViews(Guids.PropertyViewFactory).Single().Control.Controls.OfType<DataGridView>().Single();
                // Finds the row by the name in its first cell; Single fails if Y is missing or
                // listed twice.
                DataGridViewRow y = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Y");
                Assert.Equal("120", y.Cells[1].Value);
                // Writing the value cell commits the property edit, and DoEvents lets the change
                // reach the cam, so point 1's Y becomes 100.
                y.Cells[1].Value = "100";
                Application.DoEvents();
                Assert.Equal(100, cam.GetPoint(1).Y);

                // Undo gives back 120 and Redo reapplies 100, so the grid edit was recorded as one
                // undoable step.
                Run(Guids.EditUndo);
                Assert.Equal(120, cam.GetPoint(1).Y);
                Run(Guids.EditRedo);
                Assert.Equal(100, cam.GetPoint(1).Y);

                // Point 1 is selected again so that EditDelete has it as its target; after the
                // delete, two segments remain.
                editor.Selection = cam.GetPoint(1);
                Run(Guids.EditDelete);
                Assert.Equal(2, cam.NumberOfSegments);
                // With the point gone, a new delete command reports itself disabled.
                Assert.False(new HostEditDeleteCommand().Enabled);
            }
        }

        /// <summary>
        /// Switches the editor to its second tab, pumps messages so the page is laid out, and
        /// returns the data grid inside the table window on that page. In the test below, grid[1,
        /// 1] ends up as the Y of point 1.
        /// </summary>
        private static DataGridView TableOf(CAMEditor editor)
        {
            TabControl tabs = editor.Controls.OfType<TabControl>().Single();
            tabs.SelectedIndex = 1;
            Application.DoEvents();
            return tabs.SelectedTab.Controls.OfType<CAMGraphTableWindow>().Single().Controls.OfType<DataGridView>().Single();
        }

        [Fact]
        public void YTypedIntoTheTableChangesTheCamAndIsUndone()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMEditor editor = OpenEditor(frame, out CAMObject cam);
                DataGridView grid = TableOf(editor);
                // A click on the current cell begins its edit before the grid reports the click.
                grid.CurrentCell = grid[1, 1];
                grid.BeginEdit(true);
                // OnCellClick is protected, so it is invoked by reflection; this delivers the
                // click after BeginEdit, the order the comment above describes. Text set on the
                // editing control then acts as typed input, and EndEdit commits it.
                typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 1) });
                grid.EditingControl.Text = "100";
                grid.EndEdit();
                Application.DoEvents();
                Assert.Equal(100, cam.GetPoint(1).Y);

                // Undo gives back 120, so an edit typed into the table is undoable just like a
                // property edit.
                Run(Guids.EditUndo);
                Assert.Equal(120, cam.GetPoint(1).Y);
            }
        }

        [Fact]
        public void UndoneSegmentTypeChangeKeepsTheBorderValuesItHadBefore()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMEditor editor = OpenEditor(frame, out CAMObject cam);
                DataGridView grid = TableOf(editor);
                // The value written here ends up as EndPoint.V of segment 1, which the undo below
                // must restore after the type change.
                grid[2, 2].Value = "0.5";
                Application.DoEvents();
                // The line between points 1 and 2 has slope 1, which its creation gives both ends.
                grid[CAMTableEntryNode.SEGMENT, 1].Value = "Line";
                Application.DoEvents();
                Assert.Equal("Line", cam.GetSegment(1).SegmentType);

                // Undo must bring back the Poly5 type together with the 0.5 border value rather
                // than the slope the line set. Building the language model afterwards must log no
                // message in the cam category.
                Run(Guids.EditUndo);
                Assert.Equal("Poly5", cam.GetSegment(1).SegmentType);
                Assert.Equal(0.5, cam.GetSegment(1).EndPoint.V);
                cam.GetLanguageModel();
                Assert.Empty(SystemInstances.MessageStorage.GetMessages(CAMMessageCategory.Instance));
            }
        }

        [Fact]
        public void TappetToolPlacesATappetOnANewTrack()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMEditor editor = OpenEditor(frame, out CAMObject cam);
                TabControl tabs = editor.Controls.OfType<TabControl>().Single();
                // The third tab holds the tappet window.
                tabs.SelectedIndex = 2;
                var toolBox = (IToolBoxView)frame.GetViews(Guids.ToolBoxViewFactory).Single();
                // With the tappet tool chosen in the host's tool box, a click in a track row
                // places a tappet.
                toolBox.SelectedItem = CAMEditor.s_tappetToolBoxItem;
                var tappetWindow = tabs.SelectedTab.Controls.OfType<CAMTappetWindow>().Single();
                var rows = tappetWindow.Controls.OfType<CAMTappetControl>().Single();
                // The middle of the empty row's band is master position 180.
                System.Drawing.Rectangle band = rows.Tracks.Values.Cast<TappetTrackDisplayConfig>().Single(t => t.CAMTappetTrack == null).PanelRect;
                // A negative Inflate removes TAPPETSIZE from both the left and right edge of the
                // band, and the click goes to the centre of what is left.
                band.Inflate(-_3S.ElreVia.CAMEditor.Common.TAPPETSIZE, 0);
                var click = new MouseEventArgs(MouseButtons.Left, 1, band.X + band.Width / 2, band.Y + band.Height / 2, 0);
                // The private mouse handler is called directly, with the row control as sender.
                // The click creates track 1 holding one tappet at 180 and selects that tappet in
                // the editor.
                typeof(CAMTappetWindow).GetMethod("eh_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tappetWindow, new object[] { rows, click });

                ICAMTappetTrack track = cam.GetTappetTrackByID(1);
                Assert.Equal(1, track.NumberOfTappets);
                Assert.Equal(180, track.GetTappet(0).X, 0);
                Assert.Same(track.GetTappet(0), editor.Selection);

                // A press on the tappet's arrow, held and released further on in the row, turns
                // its direction and does not move it.
                int arrow = _3S.ElreVia.CAMEditor.Common.TAPPETSIZE - _3S.ElreVia.CAMEditor.Common.TAPPETARROWSIZE / 2;
                // The press lands TAPPETSIZE minus half of TAPPETARROWSIZE right of and below the
                // click point, the offset computed above.
                var press = new MouseEventArgs(MouseButtons.Left, 1, click.X + arrow, click.Y + arrow, 0);
                typeof(CAMTappetWindow).GetMethod("eh_MouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tappetWindow, new object[] { rows, press });
                // The pause between press and release is what makes this a held press, as the
                // comment above describes.
                System.Threading.Thread.Sleep(350);
                // Release three quarters of the way across the band, away from the press. The
                // positive pass must gain the Direction flag while X stays at 180.
                var release = new MouseEventArgs(MouseButtons.Left, 1, band.X + band.Width * 3 / 4, click.Y, 0);
                typeof(CAMTappetWindow).GetMethod("eh_MouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tappetWindow, new object[] { rows, release });
                // Masks the action type so that only the Direction bit is compared.
                Assert.Equal(CAMTappetActionType.Direction, track.GetTappet(0).PositivePass.ActionType & CAMTappetActionType.Direction);
                Assert.Equal(180, track.GetTappet(0).X, 0);
                // Without a cam the rows go, their ID boxes with them.
                rows.UpdateObject(null);
                Assert.Empty(rows.Controls);
            }
        }

        [Fact]
        public void CamFileAndASCIITableCommandsWriteTheActiveCam()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                OpenEditor(frame, out CAMObject cam);
                // Both temporary files are deleted in the finally block, whatever the outcome.
                string camFile = Path.GetTempFileName(), table = Path.GetTempFileName();
                try
                {
                    // Writes the cam, then inserts a point at master 60 so the cam differs from
                    // the file. Reading the file back must drop that point, leaving three
                    // segments.
                    Run(TypeGuidAttribute.FromType(typeof(WriteCamFileCommand)).Guid, camFile);
                    cam.InsertPoint(60, 60, 1, 0, 0);
                    Run(TypeGuidAttribute.FromType(typeof(ReadCamFileCommand)).Guid, camFile);
                    Assert.Equal(3, cam.NumberOfSegments);

                    // A cam file that can't be written or read is reported, not passed over.
                    string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Cam1.cam");
                    foreach (Type command in new[] { typeof(WriteCamFileCommand), typeof(ReadCamFileCommand) })
                    {
                        bool reported = false;
                        // Handles the next MessageBoxForm shown: clicking its only button closes
                        // it so the command can return, and the flag records that the box
                        // appeared.
                        MainWindowTests.WhenShown<Form>(box => { reported = true; box.Controls.OfType<Button>().Single().PerformClick(); }, f => f.GetType().Name == "MessageBoxForm");
                        Run(TypeGuidAttribute.FromType(command).Guid, missing);
                        Assert.True(reported, command.Name);
                    }

                    Guid writeTable = TypeGuidAttribute.FromType(typeof(WriteASCIICamCommand)).Guid;
                    // Filling the file with 500 characters beforehand lets the line-count check
                    // show that the table write replaces the old content instead of leaving a
                    // tail.
                    File.WriteAllText(table, new string('x', 500));
                    Run(writeTable, table, "5");
                    string[] lines = File.ReadAllLines(table);
                    Assert.Equal(new[] { "0; 0", "180; 180", "360; 360" }, new[] { lines[0], lines[2], lines[4] });
                    Assert.Equal(5, lines.Length);
                    // Called on the manager directly rather than through Run, so the exception for
                    // a third argument reaches the test.
                    var error = Assert.Throws<BatchTooManyArgumentsException>(() => Commands.ExecuteCommand(writeTable, new[] { table, "5", "x" }));
                    Assert.Contains("3 arguments, at most 2 expected", error.Message);
                }
                finally
                {
                    File.Delete(camFile);
                    File.Delete(table);
                }
            }
        }

        [Fact]
        public void DisplayGeneratedCodeShowsTheDeclarationOfTheEditedCam()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                OpenEditor(frame, out CAMObject cam);
                // Compiling into SMC XYVA arrays enables the command, and switching to
                // OpenCAMOnDevice further down disables it.
                cam.Properties.CompileType = CAMCompileType.CompileIntoSMCElreviaXYVA;
                var command = new DisplayGeneratedCode();
                Assert.True(command.Enabled);
                string shown = null;
                // ExecuteBatch does not return while the dialog is open. A WinForms timer on the
                // same thread therefore polls for the dialog, copies the text of its text box and
                // closes it.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<GeneratedCode>().FirstOrDefault();
                    if (dialog != null)
                    {
                        timer.Stop();
                        shown = dialog.Controls.OfType<TextBox>().Single().Text;
                        dialog.Close();
                    }
                };
                timer.Start();
                command.ExecuteBatch(new string[0]);
                // Cam1 is declared as an array with four elements, 0..3.
                Assert.Contains("Cam1_A: ARRAY[0..3] OF SMC_CAMXYVA", shown);

                cam.Properties.CompileType = CAMCompileType.OpenCAMOnDevice;
                Assert.False(command.Enabled);
            }
        }

        [Fact]
        public void ProjectCompareShowsTheCamChangedSinceTheProjectFile()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // Creates a project named Machine through the menu, then adds Cam1 with the
                // add-object command, using the active application as parent.
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine");
                Run(Lorvolin.GMProgrammer.GMCommon.GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND, TypeGuidAttribute.FromType(typeof(CAMObjectFactory)).Guid.ToString(), project.ActiveApplication.ToString(), "Cam1");
                Guid camGuid = SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "Cam1").Single();
                string stPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".project");
                try
                {
                    // A point of all 17 digits is read back from the project file as it was.
                    var cam = (CAMObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, camGuid).Object;
                    // Point 2's Y carries all 17 significant digits, and the compare text must
                    // show it unchanged after the round trip through the saved file.
                    cam.ModifyPoint(2, new CAMPoint(240, 18.812584755129524, 1, 0, 0));
                    // Save As writes the project to stPath under the active profile. The edit that
                    // follows exists only in memory, so the compare sees it as a change.
                    Run(Lorvolin.GMProgrammer.GMCommon.GMProgrammerGuidDefine.GUIDFILESAVEASCOMMAND, stPath, ComponentManager.Singleton.ActiveProfileName);
                    cam.ModifyPoint(1, new CAMPoint(120, 100, 1, 0, 0));
                    string[][] marked = null;
                    // For both trees, collects the texts of the children of the first node that
                    // are drawn red as changed, then closes the window.
                    MainWindowTests.WhenShown<HostCompareWindow>(window =>
                    {
                        marked = new[] { "leftTree", "rightTree" }.Select(name => ((TreeView)window.Controls.Find(name, true).Single()).Nodes[0].Nodes.Cast<TreeNode>()
                            .Where(n => n.ForeColor == System.Drawing.Color.Red).Select(n => n.Text).ToArray()).ToArray();
                        window.Close();
                    });
                    Run(TypeGuidAttribute.FromType(typeof(HostProjectCompareCommand)).Guid, stPath, camGuid.ToString());
                    // Left is the open project, with Y 100 at point 1; right is the saved file,
                    // with 120. Both segments that touch point 1 are marked.
                    Assert.Equal(new[] { "Poly5 (0, 0, 0, 0) .. (120, 100, 1, 0)", "Poly5 (120, 100, 1, 0) .. (240, 18.812584755129524, 1, 0)" }, marked[0]);
                    Assert.Equal(new[] { "Poly5 (0, 0, 0, 0) .. (120, 120, 1, 0)", "Poly5 (120, 120, 1, 0) .. (240, 18.812584755129524, 1, 0)" }, marked[1]);
                    // The cam diff view factory does not accept a plain CAMObject.
                    Assert.False(new CamDiffViewFactory().AcceptsObjectType(typeof(CAMObject), new[] { typeof(IObject) }));
                }
                finally
                {
                    File.Delete(stPath);
                }
            }
        }
    }
}
