/*
 * Drives the GM cam editor inside the host. OpenEditor creates a library project with a device,
 * adds a GM cam through the add-object command and opens it. The tests then edit the cam through
 * the segment table, graph, tappet table and profile tab, mostly by calling control methods or
 * private handlers by reflection, each followed by Application.DoEvents. Other tests write and
 * read .gmcam, legacy and ASCII files, check the range rules of rotary knife profiles without the
 * host, and compare two GM cams by taking a tappet track from one into the other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Host;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.ToolBox;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCAMEditor;
using Lorvolin.GMProgrammer.GMCAMObject;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 010: the GM cam editor opened from the project tree, its segment table, graphs,
    /// tappets and profile, the CAM commands and the compare of two GM cams.
    /// </summary>
    public class GMCAMEditorTests
    {
        private static ICommandManager2 Commands => (ICommandManager2)SystemInstances.Engine.CommandManager;

        /// <summary>
        /// A library project with a controller (whose version the .gmcam file records), a GM cam
        /// added by Project > Add Object, opened from the tree.
        /// </summary>
        private static GMCAMEditor OpenEditor(GMMainForm frame, out GMCAMObject cam)
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Cams.library", true);
            // The test stops here unless the device is added.
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, "16A9 0001", "1.0.0.0"), "Device", out Guid _));
            frame.Show();
            // Adds the cam with Guid.Empty as parent, as for the device above, under the name
            // GMCam1; the name is then used to find its Guid.
            Commands.ExecuteCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND,
                new[] { TypeGuidAttribute.FromType(typeof(GMCAMObjectFactory)).Guid.ToString(), Guid.Empty.ToString(), "GMCam1" });
            Guid camGuid = SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "GMCam1").Single();
            cam = (GMCAMObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, camGuid).Object;
            frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, camGuid));
            Application.DoEvents();
            return Assert.IsType<GMCAMEditor>(frame.ActiveView);
        }

        private static TreeTableView SegmentTable(GMCAMEditor editor) => Find<TreeTableView>(editor).First();

        /// <summary>
        /// Walks the control tree depth-first, yielding each parent before its children, in
        /// Controls order. First therefore picks the match met earliest and Last the one met
        /// latest.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t)
                    yield return t;
                foreach (T inner in Find<T>(c))
                    yield return inner;
            }
        }

        /// <summary>
        /// Single fails if no button, or more than one, carries the text.
        /// </summary>
        private static Button TableButton(GMCAMEditor editor, string text) => Find<Button>(editor).Single(b => b.Text == text);

        /// <summary>Selects a row of the segment table as a click does.</summary>
        private static void Select(TreeTableView table, int row)
        {
            TreeTableViewNode node = table.Nodes[row];
            // OnMouseDown is protected. Calling it five pixels inside the node's bounds selects
            // the node as a left click would.
            typeof(TreeTableView).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(table, new object[] { new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 5, node.Bounds.Y + 5, 0) });
            Application.DoEvents();
        }

        /// <summary>Adds a segment below the last row and enters its end, as the table does.</summary>
        private static void AppendSegment(GMCAMEditor editor, double x, double y)
        {
            TreeTableView table = SegmentTable(editor);
            // Selecting the last row makes Insert below add the new row after it, so the new row
            // is last.
            Select(table, table.Nodes.Count - 1);
            TableButton(editor, "Insert below").PerformClick();
            Application.DoEvents();
            ITreeTableNode row = table.GetModelNode(table.Nodes[table.Nodes.Count - 1]);
            // Column 2 takes the X and column 3 the Y of the new segment's end, as strings
            // formatted in the current culture.
            row.SetValue(2, x.ToString());
            row.SetValue(3, y.ToString());
            Application.DoEvents();
        }

        [Fact]
        public void EditorOpensFromTheTreeAndTheTableBuildsTheCam()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMCAMEditor editor = OpenEditor(frame, out GMCAMObject cam);
                TabControl tabs = editor.Controls.OfType<TabControl>().Single();
                Assert.Equal(new[] { "Graph", "Tappets" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new[] { GMCAMEditor.PointerToolBoxItem, GMCAMEditor.PointToolBoxItem }, editor.ToolBoxItems);
                Assert.Same(GMCAMEditor.PointerToolBoxItem, editor.SelectedToolBoxItem);

                // Builds two segments, rising to 100 at master 180 and falling back to 0 at 360,
                // so the slave value at master 180 is 100.
                AppendSegment(editor, 180, 100);
                AppendSegment(editor, 360, 0);
                Assert.Equal(2, cam.NumberOfSegments);
                Assert.True(cam.GetnotCompeletedSegments().Count == 0);
                Assert.Equal(100, cam.CalcSlaveValue(180), 6);
                // The first row shows the start point, the others their segment's end.
                TreeTableView table = SegmentTable(editor);
                // Column 2 shows master positions: 0 for the start in row 0, then the ends 180 and
                // 360.
                Assert.Equal(new object[] { "0", "180", "360" }, table.Nodes.Cast<TreeTableViewNode>().Select(n => n.CellValues[2]));

                // A segment type chosen in the table rebuilds the segment.
                table.GetModelNode(table.Nodes[1]).SetValue(1, Array.IndexOf(cam.CAMSegmentManager.SegmentTypes, "Poly3"));
                Assert.Equal("Poly3", cam.GetSegment(0).SegmentType);

                Commands.ExecuteCommand(Guids.EditUndo, new string[0]);
                Assert.Equal("Poly5", cam.GetSegment(0).SegmentType);

                // Delete removes the selected segment.
                Select(table, 2);
                TableButton(editor, "Delete").PerformClick();
                Assert.Equal(1, cam.NumberOfSegments);
            }
        }

        [Fact]
        public void PointToolInsertsAPointWhereTheGraphIsClicked()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMCAMEditor editor = OpenEditor(frame, out GMCAMObject cam);
                // One segment, ending at master 360 and slave 100.
                AppendSegment(editor, 360, 100);
                var toolBox = (IToolBoxView)frame.GetViews(Guids.ToolBoxViewFactory).Single();
                toolBox.SelectedItem = GMCAMEditor.PointToolBoxItem;
                Assert.Same(GMCAMEditor.PointToolBoxItem, editor.SelectedToolBoxItem);

                // The graph is clicked where master 180 and slave 50 lie.
                CAMGraphWindow graphs = Find<CAMGraphWindow>(editor).Single();
                // The private position plot is read by reflection, and its axis system turns the
                // graph point master 180, slave 50 into pixel coordinates for the click.
                var plot = (Lorvolin.GMProgrammer.GMPlotLib.PlotLib)typeof(CAMGraphWindow).GetField("_plPosition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(graphs);
                var axes = (Lorvolin.GMProgrammer.GMPlotLib.IAxisSystemInterface2)plot.GetGraph(0).GetAxisSystem();
                System.Drawing.PointF at = axes.VirtualToReal(new System.Drawing.PointF(180, 50), plot);
                // Pixel coordinates are truncated to int, so the X of the new point is checked
                // within a range rather than for an exact value.
                var args = new MouseEventArgs(MouseButtons.Left, 1, (int)at.X, (int)at.Y, 0);
                typeof(CAMGraphWindow).GetMethod("Eh_plPosition_MouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(graphs, new object[] { plot, args });
                // The click splits the segment in two, and the tool box falls back to the pointer.
                Assert.Equal(2, cam.NumberOfSegments);
                Assert.InRange(cam.GetSegment(0).EndPoint.X, 175, 185);
                Assert.Same(GMCAMEditor.PointerToolBoxItem, editor.SelectedToolBoxItem);
            }
        }

        [Fact]
        public void CamFileCommandsWriteAndReadTheGMCamWithItsTappetsAndVersion()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMCAMEditor editor = OpenEditor(frame, out GMCAMObject cam);
                AppendSegment(editor, 180, 100);
                AppendSegment(editor, 360, 0);
                // Track 2 with one tappet at 90 is written as the TappetData line checked below.
                cam.AppendTappetTrack(2);
                cam.GetTappetTrackByID(2).InsertTappet(90);
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".gmcam");
                try
                {
                    Commands.ExecuteCommand(TypeGuidAttribute.FromType(typeof(WriteCamFileCommand)).Guid, new[] { file });
                    Assert.Contains("TappetData,2,90,1,2", File.ReadAllLines(file));

                    // Clearing the segments first shows that the read restores both segments and
                    // the tappet.
                    cam.ClearAllSegment();
                    Commands.ExecuteCommand(TypeGuidAttribute.FromType(typeof(ReadCamFileCommand)).Guid, new[] { file });
                    Assert.Equal(2, cam.NumberOfSegments);
                    Assert.Equal(90, cam.GetTappetTrackByID(2).GetTappet(0).X);

                    // A file of another cam major version is refused, and the cam stays as it was.
                    File.WriteAllLines(file, File.ReadAllLines(file).Select(l => l.StartsWith("CamObjectVer") ? "CamObjectVer,9.0.0.0" : l));
                    Assert.False(new ASCIICAMhelper().ReadCamFile(cam, file, out string message));
                    Assert.Equal(string.Format(Lorvolin.GMProgrammer.GMCAMEditor.Properties.Resources.ReadFileFailedByMajorVersion, cam.CompileVersion, "9.0.0.0"), message);
                    Assert.Equal(2, cam.NumberOfSegments);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void GMCamFileWrittenUnderADecimalCommaCultureReadsBack()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMCAMEditor editor = OpenEditor(frame, out GMCAMObject cam);
                AppendSegment(editor, 360, 100);
                cam.AppendTappetTrack(1);
                cam.GetTappetTrackByID(1).InsertTappet(0.00001);
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".gmcam");
                CultureInfo culture = CultureInfo.CurrentCulture;
                try
                {
                    // The graph settings hold "12,5" and the tappet's X prints as "1E-05".
                    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                    // Under de-DE, 12.5.ToString() gives 12,5, which goes into both settings.
                    // After the read both hold 12.5, so the file reads back the same whatever the
                    // culture was when it was written.
                    cam.Distance = cam.EditorSlaveMaxSetting = 12.5.ToString();
                    Assert.True(new ASCIICAMhelper().WriteCamFile(cam, file));
                    // Distance is changed before the read, so the check below proves that the
                    // value came from the file.
                    cam.Distance = "20";
                    Assert.True(new ASCIICAMhelper().ReadCamFile(cam, file, out string message), message);
                    Assert.Equal("12.5", cam.Distance);
                    Assert.Equal("12.5", cam.EditorSlaveMaxSetting);
                    Assert.Equal(0.00001, cam.GetTappetTrackByID(1).GetTappet(0).X);
                }
                finally
                {
                    // Restores the thread's culture even when an assertion fails.
                    CultureInfo.CurrentCulture = culture;
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void LegacyCamFileAndASCIITableAreRead()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                OpenEditor(frame, out GMCAMObject cam);
                // Legacy file: version, dimension, points, master range, tappet count as 20-byte
                // fields, then X/Y/V/A per point and one tappet record.
                string file = Path.GetTempFileName(), table = Path.GetTempFileName();
                try
                {
                    // Version 1, dimension 3, 3 points, master 0 to 360 and 1 tappet. Then come
                    // the points (0,0,0,0), (180,100,0,0) and (360,0,0,0). The last six fields are
                    // the tappet record, and its 90.5 becomes the tappet's X.
                    string[] fields = { "1", "3", "3", "0", "360", "1", "0", "0", "0", "0", "180", "100", "0", "0", "360", "0", "0", "0", "1", "0", "1", "1", "90.5", "0" };
                    // Pads each field to 20 bytes with NUL characters, encodes it as ASCII and
                    // concatenates the fields with no separators.
                    File.WriteAllBytes(file, fields.SelectMany(f => System.Text.Encoding.ASCII.GetBytes(f.PadRight(20, '\0'))).ToArray());
                    Commands.ExecuteCommand(TypeGuidAttribute.FromType(typeof(ReadCamFileCommand)).Guid, new[] { file });
                    Assert.Equal(2, cam.NumberOfSegments);
                    Assert.Equal(100, cam.CalcSlaveValue(180), 6);
                    ICAMTappet tappet = cam.GetTappetTrackByID(1).GetTappet(0);
                    Assert.Equal(90.5, tappet.X);
                    Assert.Equal(CAMTappetActionType.On, tappet.NegativePass.ActionType);

                    // With three rows, the table holds master 0, 180 and 360 and the slave value
                    // at each.
                    Commands.ExecuteCommand(TypeGuidAttribute.FromType(typeof(WriteASCIICamCommand)).Guid, new[] { table, "3" });
                    Assert.Equal(new[] { "0; 0", "180; 100", "360; 0" }, File.ReadAllLines(table));
                    // Called on the command directly rather than through the command manager; a
                    // third argument throws.
                    Assert.Throws<BatchTooManyArgumentsException>(() => new WriteASCIICamCommand().ExecuteBatch(new[] { table, "3", "x" }));
                }
                finally
                {
                    File.Delete(file);
                    File.Delete(table);
                }
            }
        }

        [Fact]
        public void TappetTableAddsATrackAndProfileTabEditsTheKnife()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMCAMEditor editor = OpenEditor(frame, out GMCAMObject cam);
                AppendSegment(editor, 60, 20);
                // The tappet table is the last tree table in Find's order. Setting column 0 of row
                // 0 to true adds track 1 with a tappet at 0, and column 2 of row 2 then moves that
                // tappet to 45.
                TreeTableView tappets = Find<TreeTableView>(editor).Last();
                tappets.GetModelNode(tappets.Nodes[0]).SetValue(0, true);
                Assert.Equal(0, cam.GetTappetTrackByID(1).GetTappet(0).X);
                tappets.GetModelNode(tappets.Nodes[2]).SetValue(2, "45");
                Assert.Equal(45, cam.GetTappetTrackByID(1).GetTappet(0).X);

                TreeTableView table = SegmentTable(editor);
                Select(table, 1);
                // Choosing the Rotary knife A type for segment 0 adds a third tab, named after the
                // profile, that holds its parameter grid.
                table.GetModelNode(table.Nodes[1]).SetValue(1, Array.IndexOf(cam.CAMSegmentManager.SegmentTypes, "Rotary knife A"));
                TabControl tabs = editor.Controls.OfType<TabControl>().Single();
                Assert.Equal("Rotary knife A", tabs.TabPages[2].Text);
                DataGridView knife = Find<DataGridView>(tabs.TabPages[2]).Single();
                // The start V is kept so the check below can show that editing the profile
                // recomputes the segment.
                double before = cam.GetSegment(0).StartPoint.V;
                tabs.SelectedIndex = 2;
                Application.DoEvents();
                // Editing column 1 of row 1 to 40.0 changes the second profile value, giving 1,
                // 40, 10, 100.
                knife.CurrentCell = knife.Rows[1].Cells[1];
                knife.BeginEdit(true);
                knife.EditingControl.Text = "40.0";
                knife.EndEdit();
                Assert.Equal(new List<double> { 1, 40, 10, 100 }, cam.GetProfilesdata("Rotary knife A"));
                Assert.NotEqual(before, cam.GetSegment(0).StartPoint.V);
                // Without a cam the tappet rows go, their ID boxes with them.
                CAMTappetControl rows = Find<CAMTappetControl>(editor).Single();
                rows.UpdateObject(null);
                Assert.Empty(rows.Controls);
            }
        }

        [Fact]
        public void KnifeRangesAreCheckedAsTheyAreWritten()
        {
            // Profile values are checked index by index against the ItemRange rule for that index,
            // and an index past the end fails.
            var knife = new RotaryknifeA(new List<double> { 2, 30, 10, 100 });
            Assert.True(Enumerable.Range(0, 4).All(knife.CheckRange));
            // 90 breaks the rule for index 2, and 11 breaks the rule for index 0.
            knife.Profiledatas[2] = 90;
            Assert.False(knife.CheckRange(2));
            knife.Profiledatas[0] = 11;
            Assert.False(knife.CheckRange(0));
            Assert.False(knife.CheckRange(4));
            // An "or" holds when any operand does, and a chain of ">" compares its neighbours.
            var either = new TestKnife("N > 5 || N < 1", "N >= R > 1");
            either.Profiledatas[0] = 3;
            Assert.False(either.CheckRange(0));
            either.Profiledatas[0] = 6;
            Assert.True(either.CheckRange(0));
            Assert.True(either.CheckRange(1));
            either.Profiledatas[1] = 7;
            Assert.False(either.CheckRange(1));
            either.Profiledatas[1] = 6;
            Assert.True(either.CheckRange(1));
            // "low <= value < high" takes its low bound and not its high one.
            var bounds = new TestKnife("3 <= R < 5");
            Assert.True(bounds.CheckRange(0));
            bounds.Profiledatas[1] = 5;
            Assert.False(bounds.CheckRange(0));
        }

        /// <summary>
        /// A minimal node pair handed to AcceptSingle; a null left side marks a node that exists
        /// only on the right.
        /// </summary>
        private class Pair : IDiffGenericNodePair
        {
            public Pair(IDiffGenericNode left, IDiffGenericNode right) { Left = left; Right = right; }
            public IDiffGenericNode Left { get; }
            public IDiffGenericNode Right { get; }
        }

        /// <summary>
        /// A knife whose range rules come from the test. Every name list is N and R, so the rules
        /// refer to both values by name, and the values start as N 0 and R 3.
        /// </summary>
        private class TestKnife : RotaryknifeBase
        {
            private readonly string[] ranges;

            public TestKnife(params string[] ranges)
            {
                this.ranges = ranges;
            }

            public override string[] ItemName => ItemNumber;
            public override string[] ItemNumber => new[] { "N", "R" };
            public override string[] ItemUnit => ItemNumber;
            public override string[] ItemRange => ranges;
            public override string[] ItemRangeForShowing => ranges;
            public override string[] ItemContent => ItemNumber;
            public override string[] ProfileDataTypes => new[] { "int", "double" };
            public override List<double> Profiledatas { get; set; } = new List<double> { 0, 3 };
        }

        [Fact]
        public void FactorySelectorsAndCompareTakeOverATappetTrack()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // For GMCAMObject the selector removes the other factory Guid from the list,
                // leaving only CAMEditorFactory, whose default view is created as a GMCAMEditor.
                var factories = new List<Guid> { new Guid("{75EB7CCB-3892-405d-8F22-5AC2B2CE24B6}"), CAMEditorFactory.TypeGuid };
                new CamCustomizedEditorViewFactorySelector().EditEditorViewFactoryList(factories, typeof(GMCAMObject), new Type[0]);
                Assert.Equal(new[] { CAMEditorFactory.TypeGuid }, factories);
                Assert.IsType<GMCAMEditor>(frame.ViewFactoryManager.GetEditorViewFactory(frame.ViewFactoryManager.GetDefaultEditorViewFactory(typeof(GMCAMObject), new Type[0])).Create());

                GMCAMEditor editor = OpenEditor(frame, out GMCAMObject left);
                AppendSegment(editor, 360, 10);
                IProject project = SystemInstances.Engine.Projects.PrimaryProject;
                Commands.ExecuteCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND,
                    new[] { TypeGuidAttribute.FromType(typeof(GMCAMObjectFactory)).Guid.ToString(), Guid.Empty.ToString(), "GMCam2" });
                Guid rightGuid = SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "GMCam2").Single();
                var right = (GMCAMObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, rightGuid).Object;
                // Track 3 exists only in the right cam, with one tappet at 120.
                right.AppendTappetTrack(3);
                right.GetTappetTrackByID(3).InsertTappet(120);

                var viewer = (IDiffGenericEmbeddedViewer)new CamDiffViewFactory().Create(project.Handle, left.MetaObject.ObjectGuid, project.Handle, rightGuid, false, false, false, "left", "right");
                var view = (HostGenericDiffView)viewer;
                // The right tree lists the track by its ID, with its tappet shown as a position
                // and its on and off actions.
                IDiffGenericNode rightTrack = view.RightTree.Children.Single(n => n.Text == "Track 3");
                Assert.Equal("120: On / Off", rightTrack.Children.Single().Text);
                var provider = new CamDiffContentProvider(project.Handle, left.MetaObject.ObjectGuid, project.Handle, rightGuid);
                viewer.Initialize(provider, false, false, false, "left", "right");
                // Accepting the right-only track copies it into the left cam at once, with its
                // tappet at 120. Finish with false then removes it again, so the left cam ends
                // with no track 3.
                Assert.True(provider.AcceptSingle(new Pair(null, view.RightTree.Children.Single(n => n.Text == "Track 3"))));
                Assert.Equal(120, left.GetTappetTrackByID(3).GetTappet(0).X);
                provider.Finish(false);
                Assert.Null(left.GetTappetTrackByID(3));
            }
        }
    }
}
