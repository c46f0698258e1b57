using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
using _3S.ElreVia.SoftMotion;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 006: the cam object as Project > Add Object adds it, its edits, code generation,
    /// continuity check, .cam file and maths.
    /// </summary>
    public class CAMObjectTests
    {
        private static ISoftMotionProfileMgr SoftMotionProfiles => ComponentManager.Singleton.InstanceFactory.GetSystemInstance<ISoftMotionProfileMgr>();

        /// <summary>
        /// A cam added below the application of a GM controller, a motion controller.
        /// </summary>
        internal static CAMObject AddCam(GMMainForm frame, out IProject project)
        {
            project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            frame.Show();
            Guid application = project.ActiveApplication;
            frame.ProjectTree.SelectedNode = frame.ProjectTree.Nodes.Find(application.ToString(), true).Single();
            var addObject = (IListCommand)SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND);
            Assert.Contains("Cam", addObject.Subcommands);
            ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteCommand(GMProgrammerGuidDefine.GUIDADDOBJECTLISTCOMMAND,
                new[] { TypeGuidAttribute.FromType(typeof(CAMObjectFactory)).Guid.ToString(), application.ToString(), "Cam1" });
            Guid cam = SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "Cam1").Single();
            return (CAMObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, cam).Object;
        }

        [Fact]
        public void AddObjectOffersACamOnlyWhereThePermissionAllowsIt()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMObject cam = AddCam(frame, out IProject project);
                Assert.Equal(3, cam.NumberOfSegments);
                Assert.Equal("Cam1", cam.Name);
                Assert.Equal(project.ActiveApplication, cam.MetaObject.ParentObjectGuid);

                // Only an application may hold a cam, and the top of a project only when it is a
                // library.
                IObject device = SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "Device").First()).Object;
                Assert.False(new CAMObjectFactory().AcceptsParentObject(device));
                Assert.False(new CAMObjectFactory().AcceptsParentObject(null));
                SystemInstances.Engine.Projects.CreateProject("Cams.library", true);
                Assert.True(new CAMObjectFactory().AcceptsParentObject(null));
            }
        }

        [Fact]
        public void EditsKeepTheCurveSmoothAndInsideTheArea()
        {
            var cam = new CAMObject();
            Assert.True(cam.InsertPoint(60, 500, 0, 0, 0));
            Assert.Equal(4, cam.NumberOfSegments);
            ICAMPoint inserted = cam.GetPoint(1);
            // The slave value is held inside the area; the neighbours meet it smoothly.
            Assert.Equal(new[] { 60.0, 360.0 }, new[] { inserted.X, inserted.Y });
            Assert.Equal(cam.GetSegment(0).GetV(60), cam.GetSegment(1).GetV(60), 9);

            Assert.False(cam.DeleteObject(cam.GetPoint(0)));
            Assert.True(cam.DeleteObject(cam.GetPoint(1)));
            Assert.Equal(3, cam.NumberOfSegments);
            Assert.False(cam.InsertPoint(400, 0, 0, 0, 0));

            // A point may not pass its neighbours.
            ICAMPoint moved = (ICAMPoint)cam.GetPoint(1).Clone();
            moved.X = 300;
            Assert.True(cam.ModifyPoint(1, moved));
            Assert.True(cam.GetPoint(1).X < cam.GetPoint(2).X);

            // A smaller area cuts the segments outside and holds the slave values inside it.
            cam.Dimension = new CAMArea(0, 0, 100, 50);
            Assert.True(cam.CheckDimension());
            Assert.Equal(100, cam.GetPoint(cam.NumberOfPoints - 1).X);
            Assert.True(Enumerable.Range(0, cam.NumberOfPoints).All(i => cam.GetPoint(i).Y <= 50));
        }

        [Fact]
        public void GeneratedCodeDeclaresTheCamInItsCompileType()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMObject cam = AddCam(frame, out _);
                cam.Properties.CompileType = CAMCompileType.CompileIntoSMCElreviaXYVA;
                cam.AppendTappetTrack(1);
                cam.GetTappetTrackByID(1).InsertTappet(90);
                string model = cam.GetLanguageModel();
                Assert.Contains("name=\"GVL_for_Cam1\"", model);
                Assert.Contains("Cam1_A: ARRAY[0..3] OF SMC_CAMXYVA", model);
                Assert.Contains("Cam1_T: ARRAY[0..1] OF SMC_CAMTappet", model);
                Assert.Contains("Cam1: MC_CAM_REF := (nElements := 4, byType := 3, xStart := 0, xEnd := 360, nTappets := 2", model);

                // Table bounds are IEC numbers whatever the culture.
                cam.Properties.CompileType = CAMCompileType.CompileIntoElreviaIECTableAbsolute;
                cam.Dimension = new CAMArea(0.5, 0, 360, 360);
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    Assert.Contains("fEditorMasterMin := 0.5", cam.GetLanguageModel());
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }

                // Segments need a SoftMotion version that knows them; without one only an error
                // is compiled.
                cam.Properties.CompileType = CAMCompileType.CompileIntoSMCElrevia;
                Assert.Equal(new Version(4, 18, 0, 0), SoftMotionProfiles.CurrentVersion);
                Assert.Contains("Cam1_A: ARRAY[0..2] OF SMC_CAM_SEGMENT", cam.GetLanguageModel());
                SoftMotionProfiles.CurrentVersion = null;
                model = cam.GetLanguageModel();
                Assert.Contains("PROGRAM Cam1_Errors", model);
                Assert.DoesNotContain("SMC_CAM_SEGMENT", model);

                // Each segment declares itself for the SoftMotion version.
                var poly5 = new CAMSegPoly5(new CAMPoint(10, 5, 1, 0.5, 0), new CAMPoint(30, 40, -1, 0, 0));
                Assert.Matches(@"^\(left:= \(x:= 10, y:= 5, v:= 1, a:= 0.5, j:= [-0-9.E]+\), right:= \(x:= 30, y:= 40, v:= -1, a:= 0, j:= [-0-9.E]+\), t:= SMC_CAM_SEGMENT_TYPE.POLY", poly5.GetLanguageModel(new Version(4, 18, 0, 0)));
                Assert.StartsWith("(xStart:= 10, xEnd:= 30, t:= SMC_CAM_SEGMENT_TYPE.POLY", poly5.GetLanguageModel(new Version(4, 17, 0, 0)));
                var modified = new CamSegModifiedSine(new CAMPoint(0, 0, 0, 0, 0), new CAMPoint(8, 8, 0, 0, 0));
                Assert.Contains("t:= SMC_CAM_SEGMENT_TYPE.MODIFIED_SINE, u:= (modifiedSine:= (sectionDivider:= [1, 4, 7], parameters:= [[", modified.GetLanguageModel(new Version(4, 18, 0, 0)));
            }
        }
    
        [Fact]
        public void ContinuityCheckReportsTheJumpsTheCamMustNotHave()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMObject cam = AddCam(frame, out _);
                cam.GetLanguageModel();
                Assert.Empty(SystemInstances.MessageStorage.GetMessages(CAMMessageCategory.Instance));

                // Fifth-order segments meet with a jump in jerk, which counts once jerk must be
                // continuous too.
                cam.SetContinuityRequirement(3, true);
                cam.GetLanguageModel();
                IMessage[] messages = SystemInstances.MessageStorage.GetMessages(CAMMessageCategory.Instance);
                Assert.Equal(2, messages.Length);
                Assert.All(messages, m => Assert.Contains("jerk", m.Text));
            }
        }

        [Fact]
        public void GenerateCodeAsksTheCamForItsCodeAndReportsItsJumps()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                CAMObject cam = AddCam(frame, out _);
                // Two lines meeting at a moved point leave the velocity nothing to smooth.
                cam.ModifySegment(0, new CAMSegLine(cam.GetPoint(0), cam.GetPoint(1)));
                cam.ModifySegment(1, new CAMSegLine(cam.GetPoint(1), cam.GetPoint(2)));
                cam.ModifyPoint(1, new CAMPoint(120, 200, 1, 0, 0));
                ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteCommand(TypeGuidAttribute.FromType(typeof(HostGenerateCodeCommand)).Guid, new string[0]);
                Assert.Equal("The cam is not continuous in velocity at X = 120, Y = 200.", SystemInstances.MessageStorage.GetMessages(CAMMessageCategory.Instance).Single().Text);
                Assert.Equal("Generate code of Application: 1 object(s), 1 error(s)", SystemInstances.MessageStorage.GetMessages(HostBuildMessageCategory.Instance).Last().Text);
            }
        }

        [Fact]
        public void CamFileKeepsAreaSegmentsAndTappets()
        {
            var cam = new CAMObject();
            cam.InsertPoint(90, 45, 0.5, 0, 0);
            cam.ModifySegment(0, new CamSegModifiedSine(new CAMPoint(), new CAMPoint(1, 1, 0, 0, 0)));
            Assert.True(((CamSegModifiedSine)cam.GetSegment(0)).SetLambda(0.3));
            cam.AppendTappetTrack(2);
            cam.GetTappetTrackByID(2).InsertTappet(30);
            cam.GetTappetTrackByID(2).GetTappet(0).NegativePass.ActionType = CAMTappetActionType.Inv;
            var stream = new MemoryStream();
            Assert.True(cam.Serialize(stream));

            var read = new CAMObject();
            stream.Position = 0;
            Assert.True(read.Deserialize(stream));
            Assert.Equal(Enumerable.Range(0, cam.NumberOfSegments).Select(i => cam.GetSegment(i).SegmentType), Enumerable.Range(0, read.NumberOfSegments).Select(i => read.GetSegment(i).SegmentType));
            Assert.Equal(0.3, ((CamSegModifiedSine)read.GetSegment(0)).Lambda, 12);
            Assert.Equal(cam.CalcSlaveValue(130), read.CalcSlaveValue(130), 9);
            Assert.Equal(CAMTappetActionType.Inv, read.GetTappetTrackByID(2).GetTappet(0).NegativePass.ActionType);

            // Another file, or one cut short, is refused and leaves the cam as it was.
            Assert.False(read.Deserialize(new MemoryStream(new byte[] { 3, (byte)'X', (byte)'Y', (byte)'Z' })));
            Assert.False(read.Deserialize(new MemoryStream(stream.ToArray().Take(40).ToArray())));
            Assert.Equal(cam.NumberOfSegments, read.NumberOfSegments);
        }

        [Fact]
        public void SegmentFunctionsMeetTheirEndPoints()
        {
            var start = new CAMPoint(10, 5, 1, 0.5, 0);
            var end = new CAMPoint(30, 40, -1, 0, 0);
            var poly5 = new CAMSegPoly5(start, end);
            Assert.Equal(new[] { 40.0, -1, 0 }, new[] { poly5.GetY(30), poly5.GetV(30), poly5.GetA(30) }.Select(d => Math.Round(d, 9)));
            var sine = new CamSegInclinedSine(new CAMPoint(0, 0, 0, 0, 0), new CAMPoint(2, 4, 0, 0, 0));
            Assert.Equal(new[] { 0.0, 4, 0, 0 }, new[] { sine.GetY(0), sine.GetY(2), sine.GetV(0), sine.GetV(2) }.Select(d => Math.Round(d, 9)));
            var modified = new CamSegModifiedSine(new CAMPoint(0, 0, 0, 0, 0), new CAMPoint(8, 8, 0, 0, 0));
            Assert.Equal(8, modified.GetY(8), 9);
            Assert.False(modified.SetLambda(1.5));
            Assert.Equal(0.5, modified.Lambda);

            // Roots of x/2 + sin(x) - 1 over [0, 6]: the linear part makes the base class bracket
            // them between the derivative's closed-form roots.
            double[] roots = new ExtendedLinSinCos(new FunctionDomain(0, 6), new[] { 0.5, 1, 0, 1, 0, -1 }).Roots();
            Assert.NotEmpty(roots);
            Assert.All(roots, x => Assert.Equal(0, x / 2 + Math.Sin(x) - 1, 9));
            Assert.Equal(new[] { Math.PI / 6, 5 * Math.PI / 6 }, new LinSinCos(new FunctionDomain(0, 2 * Math.PI), 1, 0, 0, -0.5).Roots().Select(x => Math.Round(x, 12)), new RoundedComparer());
        }

        private class RoundedComparer : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double d) => 0;
        }
    }
}
