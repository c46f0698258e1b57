using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Host;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCAMObject;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;
using GMPoint = Lorvolin.GMProgrammer.GMCAMObject.CAMPoint;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 030: the GM cam as Project > Add Object adds it and the GM cam editor builds it, its
    /// segment curves, and its properties page.
    /// </summary>
    public class GMCAMObjectTests
    {
        private const double Step = 1e-7;

        /// <summary>A point with the given values, none of them automatic.</summary>
        private static GMPoint P(double x, double y, double v = 0, double a = 0)
        {
            return new GMPoint(x, y, v, a, 0) { IsVautomatic = false, IsAautomatic = false };
        }

        /// <summary>An empty cam, as a file read leaves it before it adds the segments.</summary>
        private static GMCAMObject EmptyCam()
        {
            var cam = new GMCAMObject();
            cam.ClearAllSegment();
            Assert.True(cam.DeleteObject(cam.GetPoint(0)));
            Assert.Equal(0, cam.NumberOfPoints);
            return cam;
        }

        private static GMCAMObject AddGMCam(GMMainForm frame)
        {
            // GM's add-object filter offers a GM cam below the application of a controller of firmware 1.4.1.0 or later.
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001", "1.4.1.0");
            frame.Show();
            frame.ProjectTree.SelectedNode = frame.ProjectTree.Nodes.Find(project.ActiveApplication.ToString(), true).Single();
            var addObject = (IListCommand)SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND);
            Assert.Contains("GM Cam", addObject.Subcommands);
            ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND,
                new[] { TypeGuidAttribute.FromType(typeof(GMCAMObjectFactory)).Guid.ToString(), project.ActiveApplication.ToString(), "GMCam1" });
            Guid cam = SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "GMCam1").Single();
            return (GMCAMObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, cam).Object;
        }

        /// <summary>Enters a value into a segment's end, as the editor's table does.</summary>
        private static void EnterEnd(IGMCAMObject cam, int n, Action<IGMCAMPoint> edit)
        {
            var end = (IGMCAMPoint)cam.GetSegment(n).EndPoint.Clone();
            edit(end);
            Assert.True(cam.ModifySegment(n, cam.GetSegment(n).StartPoint, end, PointTypeOfSegment.End));
        }

        [Fact]
        public void AddedCamIsBuiltSegmentBySegmentAsTheEditorEntersThem()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMCAMObject cam = AddGMCam(frame);
                Assert.Equal("GMCam1", cam.Name);
                Assert.Equal(new[] { 1, 0 }, new[] { cam.NumberOfPoints, cam.NumberOfSegments });

                // A segment added below the start point waits for its end to be entered.
                Assert.True(cam.InsertSegment(null));
                Assert.Single(cam.GetnotCompeletedSegments());
                EnterEnd(cam, 0, p => { p.X = 180; p.IsXCompleted = true; });
                Assert.Single(cam.GetnotCompeletedSegments());
                EnterEnd(cam, 0, p => { p.Y = 90; p.IsYCompleted = true; });
                Assert.Empty(cam.GetnotCompeletedSegments());
                Assert.Equal(90, cam.CalcSlaveValue(180), 9);

                Assert.True(cam.InsertSegment((IGMCAMSegment)cam.GetSegment(0)));
                EnterEnd(cam, 1, p => { p.X = 360; p.Y = 360; p.IsXCompleted = p.IsYCompleted = true; });
                Assert.Equal(new[] { 0.0, 360 }, new[] { cam.Dimension.dMasterStart, cam.Dimension.dMasterEnd });
                // The automatic border velocity is the slope through the neighbouring points.
                Assert.Equal(1, cam.GetPoint(1).V, 9);
                Assert.Equal(cam.GetSegment(0).GetV(180 - Step), cam.GetSegment(1).GetV(180 + Step), 5);
                Assert.Equal(360, cam.MaxPostion, 9);
            }
        }

        [Fact]
        public void EditsSplitJoinAndDeleteSegments()
        {
            var cam = EmptyCam();
            Assert.False(cam.CreateSegment("Cycloid", P(0, 0), P(90, 45), null));
            Assert.True(cam.CreateSegment("Poly5", P(0, 0), P(90, 45, 0.5), null));
            Assert.True(cam.CreateSegment("Poly3", P(90, 45, 0.5), P(180, 180, 2), null));
            cam.UpdateSegments();

            // The cubic fixes the acceleration at its ends; the quintic's automatic one follows.
            var border = (GMPoint)cam.GetSegment(0).EndPoint;
            border.IsAautomatic = true;
            cam.UpdateSegments();
            Assert.Equal(cam.GetSegment(1).GetA(90 + Step), border.A, 5);

            ICAMDataContent before = cam.GetCAMDataContent();
            Assert.True(cam.InsertPoint(30, 10, 0, 0, 0));
            Assert.Equal(new[] { "Poly5", "Poly5", "Poly3" }, Enumerable.Range(0, 3).Select(i => cam.GetSegment(i).SegmentType));
            Assert.Equal(10, cam.CalcSlaveValue(30), 9);
            Assert.False(cam.InsertPoint(400, 0, 0, 0, 0));
            // A border moves only between its neighbours.
            ICAMPoint moved = (ICAMPoint)cam.GetPoint(1).Clone();
            moved.X = 95;
            Assert.False(cam.ModifyPoint(1, moved));
            Assert.False(cam.DeleteObject(cam.GetPoint(0)));
            Assert.True(cam.DeleteObject(cam.GetPoint(1)));
            Assert.Equal(2, cam.NumberOfSegments);
            Assert.True(cam.DeleteObject(new List<ICAMSegment> { cam.GetSegment(0) }));
            Assert.Equal(new[] { 0.0, 180 }, new[] { cam.GetPoint(0).X, cam.GetPoint(1).X });

            cam.SetCAMDataContent(before);
            Assert.Equal(2, cam.NumberOfSegments);
            Assert.Equal(45, cam.CalcSlaveValue(90), 9);
        }

        [Fact]
        public void FloatingTrapezoidAndRotaryKnifeMeetTheirEnds()
        {
            var cam = EmptyCam();
            Assert.True(cam.CreateSegment("Floating Trapezoid", P(0, 0), P(100, 50), new List<double> { 10, 20, 40, 20, 10 }));
            cam.UpdateSegments();
            ICAMSegment2 ft = (ICAMSegment2)cam.GetSegment(0);
            Assert.Equal(new[] { 50.0, 0, 0 }, new[] { ft.GetY(100 - Step), ft.GetV(100 - Step), ft.GetA(100 - Step) }.Select(d => Math.Round(d, 5)));
            // The acceleration holds between its ramps, and its range is the held values.
            Assert.Equal(ft.GetA(15), ft.GetA(25), 9);
            Assert.Equal(ft.GetA(20), ft.MaxA, 9);
            Assert.Equal(ft.GetA(80), ft.MinA, 9);
            Assert.Equal(-ft.MaxA, ft.MinA, 9);

            // One knife pitch per sheet: W = 100 mm, R = 30 mm, L = 10 mm, one knife. Around the
            // cut the knife tip runs with the sheet.
            var knife = EmptyCam();
            Assert.True(knife.CreateSegment("Rotary knife A", P(0, 0), P(100, 360), null));
            knife.UpdateSegments();
            ICAMSegment cycle = knife.GetSegment(0);
            double synchronous = 360 * 100 / (2 * Math.PI * 30) / 100;
            Assert.Equal(synchronous, cycle.GetV(48), 9);
            Assert.Equal(synchronous, cycle.GetV(52), 9);
            Assert.Equal(360, cycle.GetY(100 - Step), 4);
            Assert.Equal(cycle.GetV(Step), cycle.GetV(100 - Step), 5);
            Assert.True(knife.HasSegRotary());
            Assert.False(knife.InsertSegment(null));

            // Two knives halve the pitch length along the knife, so it runs twice as fast.
            Assert.True(knife.ModifyGMSegmentModelRotaryknife("Rotary knife A", new List<double> { 2, 30, 10, 100 }));
            knife.UpdateSegments();
            Assert.Equal(2 * synchronous, knife.GetSegment(0).GetV(50), 9);
            var direct = new CAMSegRotaryKnifeA(P(0, 0), P(100, 360), 30, 100, 10, 2);
            direct.UpdateParams();
            Assert.Equal(2 * synchronous, direct.GetV(50), 9);
            // A copy's profile edited in place leaves the source's profile as it was.
            var copy = (CAMSegRotaryKnifeA)direct.Clone();
            copy.Profiles[1] = 60;
            Assert.Equal(30, direct.Profiles[1]);
        }

        [Fact]
        public void SplineChainsRunOnSmoothly()
        {
            foreach (int pieces in new[] { 2, 4 })
            {
                var cam = EmptyCam();
                for (int i = 0; i < pieces; i++)
                {
                    string type = i == 0 ? "Spline 4-3-4 beginning seg" : i == pieces - 1 ? "Spline 4-3-4 end seg" : "Spline 4-3-4";
                    Assert.True(cam.CreateSegment(type, P(10 * i, i * i), P(10 * (i + 1), (i + 1) * (i + 1)), null));
                }
                Assert.True(cam.UpdateSegmentForSpline(false, true));
                cam.UpdateSegments();
                Assert.Empty(cam.GetnotCompeletedSegments());
                for (int i = 1; i < pieces; i++)
                {
                    ICAMSegment left = cam.GetSegment(i - 1), right = cam.GetSegment(i);
                    Assert.Equal(left.GetY(10 * i - Step), right.GetY(10 * i + Step), 4);
                    Assert.Equal(left.GetV(10 * i - Step), right.GetV(10 * i + Step), 4);
                    Assert.Equal(left.GetA(10 * i - Step), right.GetA(10 * i + Step), 4);
                }
                Assert.Equal(0, cam.GetSegment(pieces - 1).GetV(10 * pieces - Step), 4);
            }

            // Polynomial compiling takes splines but no trapezoid.
            var gm = EmptyCam();
            gm.Properties.CompileType = CAMCompileType.Polynomial3;
            Assert.True(gm.CheckPolynominal("Spline 4-3-4"));
            Assert.False(gm.CheckPolynominal("Floating Trapezoid"));
        }

        [Fact]
        public void PropertiesPageEditsTheCamFromProjectProperties()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMCAMObject cam = AddGMCam(frame);
                Assert.True(cam.CreateSegment("Floating Trapezoid", P(0, 0), P(100, 50), null));
                cam.Properties.CompileType = CAMCompileType.OneDim;
                Assert.True(cam.AppendTappetTrack(1));
                cam.GetTappetTrackByID(1).InsertTappet(50);
                cam.GetTappetTrackByID(1).InsertTappet(400);
                IMetaObjectStubOf(cam, out int handle, out Guid guid);

                // Project > Properties offers the cam page for a GM cam.
                var command = (IStandardCommand)SystemInstances.Engine.CommandManager.GetCommand(TypeGuidAttribute.FromType(typeof(HostPropertiesCommand)).Guid);
                Assert.Equal(new[] { handle.ToString(), guid.ToString() }, command.CreateBatchArguments());
                using (var dialog = new HostPropertiesDialog())
                {
                    dialog.SetObject(handle, guid);
                    dialog.Reload();
                    Assert.Equal(1, dialog.PageCount);
                    CheckBox periodic = Find<CheckBox>(dialog, "cbPeriodic");
                    RadioButton polynomial = Find<RadioButton>(dialog, "rbPolynomial"), oneDim = Find<RadioButton>(dialog, "rbOneDim");
                    Assert.True(oneDim.Checked);

                    // The trapezoid cannot be compiled as polynomials: the loaded format stays.
                    polynomial.Checked = true;
                    Assert.True(oneDim.Checked);

                    periodic.Checked = true;
                    Find<CheckBox>(dialog, "cbContJerk").Checked = true;
                    Find<ComboBox>(dialog, "cbPoints").Text = "1001";
                    dialog.Save(true);
                }
                Assert.True(cam.Periodic);
                Assert.True(cam.GetContinuityRequirement(3));
                Assert.Equal(1001, cam.Properties.Points);
                Assert.Equal(CAMCompileType.OneDim, cam.Properties.CompileType);
                // Saving asks to delete the tappet outside the master range.
                Assert.Equal(new[] { 50.0 }, Enumerable.Range(0, cam.GetTappetTrack(0).NumberOfTappets).Select(i => cam.GetTappetTrack(0).GetTappet(i).X));

                // A page set up without the dialog's buttons reloads; one whose editor cannot fetch
                // the cam to modify takes a change and leaves the cam as it is.
                using (var page = new CAMPropertiesControl())
                {
                    var editor = new PageEditor { ProjectHandle = handle, ObjectGuid = guid };
                    page.Initialize(editor);
                    page.Reload();
                    page.Initialize(editor, new Button(), new Button());
                    Find<CheckBox>(page, "cbPeriodic").Checked = false;
                    page.Save(true);
                }
                Assert.True(cam.Periodic);
            }
        }

        private static void IMetaObjectStubOf(GMCAMObject cam, out int handle, out Guid guid)
        {
            handle = cam.MetaObject.ProjectHandle;
            guid = cam.MetaObject.ObjectGuid;
            var project = (HostProject)SystemInstances.Engine.Projects.PrimaryProject;
            project.SelectedSVNodes = new[] { SystemInstances.ObjectMgr.GetStructuredView(handle, Guid.Empty).GetNode(guid) };
        }

        /// <summary>An editor of the cam, other than the properties dialog, that cannot fetch it to modify.</summary>
        private class PageEditor : IEditor
        {
            public int ProjectHandle { get; set; }
            public Guid ObjectGuid { get; set; }
            public void SetObject(int nProjectHandle, Guid objectGuid) { }
            public void Reload() { }
            public IMetaObject GetObjectToModify() => null;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
