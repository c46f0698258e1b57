using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.GVLObject;
using _3S.ElreVia.Host;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.VarDeclObject;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Most tests start a host with MainWindowTests.StartHost inside a using block, so each one
    /// gets a fresh engine that is disposed at the end of the test. The helpers that take no
    /// project handle work on the primary project of that host.
    /// </summary>
    public class GMCommonTests
    {
        /// <summary>
        /// A primary project with a device made by AddNewDevice and, under its Plc Logic, the
        /// active application, as the project wizard builds it.
        /// </summary>
        private static IProject NewProject(string deviceId, out Guid device)
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            device = MainWindowTests.AddDevice(project, 4102, deviceId).MetaObject.ObjectGuid;
            return project;
        }

        private static Guid AddTaskConfiguration(IProject project)
        {
            IObject taskConfig = ComponentManager.Singleton.CreateInstance<IObject>(GMProgrammerGuidDefine.GUIDTASKCONFIGOBJECT);
            return SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), taskConfig, "Task Configuration", -1);
        }

        private static IMetaObject Read(IProject project, Guid guid) => SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid);

        /// <summary>
        /// A GVL keeps its declaration in IGVLObject.Interface, and any other object is cast to a
        /// POU. Passing something that is neither makes the cast throw.
        /// </summary>
        private static string DeclarationText(IMetaObject meta) => ((ITextVarDeclObject)((meta.Object as IGVLObject)?.Interface ?? ((IPOUObject)meta.Object).Interface)).TextDocument.Text;

        [Fact]
        public void AddNewDeviceAddsTheDeviceAndSetsTheControllerModelFromItsId()
        {
            using (MainWindowTests.StartHost())
            {
                NewProject("16A9 0002", out Guid device);

                Assert.Equal(SpecifiedDeviceType.ECAT, GMObjectsHelper.DeviceType);
                IMetaObject found = GMObjectsHelper.GetMetaObject(SpecifiedObject.Device);
                Assert.Equal(device, found.ObjectGuid);
                // The lower-case id still matches, so the comparison of ids ignores case.
                Assert.True(GMObjectsHelper.CheckDeviceIdentification(found, 4102, "16a9 0002"));
            }
        }

        [Fact]
        public void AddNewDeviceKeepsTheModelForAModuleAndReportsAFailure()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid device);
                Assert.True(GMCommonUtil.AddNewDevice(project.Handle, device, new HostModuleIdentification(40000, "16A9 0002", "1.0.0.0", "CPU_IO"), "CPU_IO", out Guid module));
                // In a device, "16A9 0002" gives ECAT. Added as a module it leaves the model that
                // the device "16A9 0001" set.
                Assert.Equal(SpecifiedDeviceType.RTEX, GMObjectsHelper.DeviceType);
                Assert.Equal(device, Read(project, module).ParentObjectGuid);

                var reported = new System.Collections.Generic.List<string>();
                // The handler is attached before the failing call, so the error message it reports
                // is captured.
                SystemInstances.MessageStorage.MessageAdded += (category, message) => reported.Add(message.Text);
                Guid missing = Guid.NewGuid();
                // A parent guid that does not exist gives false and a message that names that
                // guid.
                Assert.False(GMCommonUtil.AddNewDevice(project.Handle, missing, new GMObjectsHelper.DeviceIdentification(4102, "16A9 0007", "1.0.0.0"), "Device", out Guid _));
                Assert.Contains(reported, text => text.Contains(missing.ToString()));
            }
        }

        [Fact]
        public void SetDeviceTypeReadsTheRootDeviceAboveTheActiveApplication()
        {
            using (MainWindowTests.StartHost())
            {
                // A project without a device leaves DeviceType as it was, so it is preset here to
                // show that nothing changed it.
                GMObjectsHelper.DeviceType = SpecifiedDeviceType.RTEX;
                SystemInstances.Engine.Projects.CreateProject("Empty.project", true);
                GMObjectsHelper.SetDeviceType();
                Assert.Equal(SpecifiedDeviceType.RTEX, GMObjectsHelper.DeviceType);

                NewProject("16A9 0008", out Guid _);
                // The type is reset after NewProject so that the assertion proves SetDeviceType
                // read the new device and did not just keep a stale value.
                GMObjectsHelper.DeviceType = SpecifiedDeviceType.RTEX;
                GMObjectsHelper.SetDeviceType();
                Assert.Equal(SpecifiedDeviceType.ECAT64, GMObjectsHelper.DeviceType);
            }
        }

        [Fact]
        public void GVLPOUAndTraceAreCreatedUnderTheActiveApplicationWithTheirText()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid _);

                Assert.True(GMCommonUtil.CreateGVLObject(project, "GVL", out Guid gvl));
                Assert.Equal(project.ActiveApplication, Read(project, gvl).ParentObjectGuid);
                // The text is compared exactly, including the "\n" and the trailing semicolon.
                Assert.Equal("VAR_GLOBAL\nEND_VAR;", DeclarationText(Read(project, gvl)));

                var st = ComponentManager.Singleton.CreateInstance<ISTImplementationObject>(GMProgrammerGuidDefine.GUIDSTIMPLEMENTATIONOBJECTFACTORY);
                // The {0} in both the declaration and the implementation template is replaced by
                // the POU name.
                Assert.True(GMCommonUtil.CreatePOUObject(project, st, "MC_PRG", out Guid pou, "PROGRAM {0}\nVAR\nEND_VAR", "// {0}"));
                IMetaObject pouMeta = Read(project, pou);
                Assert.Equal("MC_PRG", pouMeta.Name);
                Assert.Equal("PROGRAM MC_PRG\nVAR\nEND_VAR", DeclarationText(pouMeta));
                Assert.Equal("// MC_PRG", ((ISTImplementationObject)((IPOUObject)pouMeta.Object).Implementation).TextDocument.Text);

                Assert.True(GMCommonUtil.CreateTraceObject(project, "Trace", out Guid trace));
                Assert.Equal(project.ActiveApplication, Read(project, trace).ParentObjectGuid);
            }
        }

        [Fact]
        public void CreateFolderFindsTheExistingFolderInsteadOfMakingASecond()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid _);
                Assert.True(GMCommonUtil.CreateFolder(project.Handle, project.ActiveApplication, "1_Motion", out Guid first));
                Assert.True(GMCommonUtil.CreateFolder(project.Handle, project.ActiveApplication, "1_Motion", out Guid second));

                // Asking again for the same name under the same parent returns the existing
                // folder.
                Assert.Equal(first, second);
                Assert.Single(SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "1_Motion"));
                Assert.IsAssignableFrom<IFolderObject>(Read(project, first).Object);
            }
        }

        [Fact]
        public void CreateFolderIgnoresOtherKindsAndOtherCaseAndFailsForAMissingParent()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid _);
                GMCommonUtil.CreateGVLObject(project, "Data", out Guid gvl);
                GMCommonUtil.CreateFolder(project.Handle, project.ActiveApplication, "SystemVar", out Guid folder);

                // The GVL called "Data" is not a folder, so a new folder is made beside it.
                Assert.True(GMCommonUtil.CreateFolder(project.Handle, project.ActiveApplication, "Data", out Guid dataFolder));
                Assert.NotEqual(gvl, dataFolder);
                // Name matching is case-sensitive, so "systemvar" makes a second folder.
                Assert.True(GMCommonUtil.CreateFolder(project.Handle, project.ActiveApplication, "systemvar", out Guid lower));
                Assert.NotEqual(folder, lower);

                // A parent that is not in the project gives false with Guid.Empty, and no folder
                // is created.
                Assert.False(GMCommonUtil.CreateFolder(project.Handle, Guid.NewGuid(), "1_Motion", out Guid none));
                Assert.Equal(Guid.Empty, none);
            }
        }

        [Fact]
        public void CreateDefaultTaskMakesTheInterruptMotionTaskAndTheCyclicUserTask()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid _);
                Guid taskConfig = AddTaskConfiguration(project);

                Assert.True(GMCommonUtil.CreateDefaultTask(project.Handle, taskConfig, GMProgrammerDefine.TaskDefault.Motion_RTEX, out Guid motion));
                var motionTask = (ITaskObject)Read(project, motion).Object;
                // The priority is held as a string, and an interrupt task has an external event
                // and no interval.
                Assert.Equal(new object[] { "MotionTask", KindOfTask.Interrupt, "3", "Cyclic_Interrupt", null }, new object[] { motionTask.Name, motionTask.KindOf, motionTask.Priority, motionTask.ExternalEvent, motionTask.Interval });
                Assert.Equal(new[] { "MC_PRG" }, motionTask.POUs.Select(p => p.Name));

                Assert.True(GMCommonUtil.CreateDefaultTask(project.Handle, taskConfig, GMProgrammerDefine.TaskDefault.User, out Guid user));
                var userTask = (ITaskObject)Read(project, user).Object;
                // The user task is cyclic with a 4000 µs interval and no external event, and it
                // starts with no POUs.
                Assert.Equal(new object[] { "UserTask01", KindOfTask.Cyclic, "7", "4000", "µs", null }, new object[] { userTask.Name, userTask.KindOf, userTask.Priority, userTask.Interval, userTask.IntervalUnit, userTask.ExternalEvent });
                Assert.Empty(userTask.POUs);
                Assert.Equal(taskConfig, Read(project, user).ParentObjectGuid);

                // The System default makes no task, and it returns false with Guid.Empty.
                Assert.False(GMCommonUtil.CreateDefaultTask(project.Handle, taskConfig, GMProgrammerDefine.TaskDefault.System, out Guid none));
                Assert.Equal(Guid.Empty, none);
            }
        }

        [Fact]
        public void AddSystemGroupToApplicationPutsSystemGVLAndPRGIntoTheSystemVarFolder()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid _);
                GMCommonUtil.CreateGVLObject(project, "System_GVL", out Guid existing);

                Assert.True(GMCommonUtil.AddSystemGroupToApplication());

                IMetaObject folder = Read(project, SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "SystemVar").Single());
                Assert.Equal(project.ActiveApplication, folder.ParentObjectGuid);
                Assert.Equal(new[] { "System_GVL", "System_PRG" }, folder.SubObjectGuids.Select(g => Read(project, g).Name));
                // The System_GVL that already existed is moved into the folder as its first child
                // and is not recreated. System_PRG is added after it.
                Assert.Equal(existing, folder.SubObjectGuids[0]);
                var prg = (IPOUObject)Read(project, folder.SubObjectGuids[1]).Object;
                Assert.Equal("// コンテンツ待ち", ((ISTImplementationObject)prg.Implementation).TextDocument.Text);
            }
        }

        [Fact]
        public void AddSystemGroupToApplicationRefusesTwoSystemGVLs()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0001", out Guid _);
                GMCommonUtil.CreateGVLObject(project, "System_GVL", out Guid _);
                GMCommonUtil.CreateGVLObject(project, "System_GVL", out Guid _);

                // Two objects named System_GVL make it ambiguous which one to move, and the call
                // returns false.
                Assert.False(GMCommonUtil.AddSystemGroupToApplication());
            }
        }

        [Fact]
        public void GetMetaObjectMatchesNameKindAndTheModelsDeviceId()
        {
            using (MainWindowTests.StartHost())
            {
                Assert.Null(GMObjectsHelper.GetMetaObject(SpecifiedObject.TaskConfig));
                IProject project = NewProject("16A9 0002", out Guid _);
                // A folder named like the task configuration is not returned, because the object's
                // kind has to match as well as its name.
                GMCommonUtil.CreateFolder(project.Handle, project.ActiveApplication, "Task Configuration", out Guid _);
                Assert.Null(GMObjectsHelper.GetMetaObject(SpecifiedObject.TaskConfig));

                Guid taskConfig = AddTaskConfiguration(project);
                Assert.Equal(taskConfig, GMObjectsHelper.GetMetaObject(SpecifiedObject.TaskConfig).ObjectGuid);

                // With the model set to RTEX, the ECAT device is no longer found, because the
                // lookup uses the device id of the current model.
                GMObjectsHelper.DeviceType = SpecifiedDeviceType.RTEX;
                Assert.Null(GMObjectsHelper.GetMetaObject(SpecifiedObject.Device));
            }
        }

        [Fact]
        public void BuildIdentifierAndIsUniqueIdentifierFollowTheIdentifierRules()
        {
            using (MainWindowTests.StartHost())
            {
                // A leading digit gets a "_" prefix, runs of other characters become one "_", and
                // a trailing one is dropped. A keyword gets a "_" appended, and null gives an
                // empty string.
                Assert.Equal("_1st_axis_pos", GMObjectsHelper.BuildIdentifier("1st axis--pos."));
                Assert.Equal("VAR_", GMObjectsHelper.BuildIdentifier("VAR"));
                Assert.Equal(string.Empty, GMObjectsHelper.BuildIdentifier(null));

                IProject project = NewProject("16A9 0001", out Guid _);
                GMCommonUtil.CreateGVLObject(project, "GVL", out Guid _);
                Assert.False(GMObjectsHelper.IsUniqueIdentifier(project.Handle, "GVL"));
                Assert.True(GMObjectsHelper.IsUniqueIdentifier(project.Handle, "Speed"));
                // A name in the last list is accepted even though an object in the project already
                // has that name.
                Assert.True(GMObjectsHelper.IsUniqueIdentifier(project.Handle, "GVL", null, new[] { "GVL" }));
                // A name in the third list is refused even when the last list also holds it, so
                // the third list wins over the last.
                Assert.False(GMObjectsHelper.IsUniqueIdentifier(project.Handle, "Speed", new[] { "Speed" }, new[] { "Speed" }));
                Assert.False(GMObjectsHelper.IsUniqueIdentifier(project.Handle, "1Speed"));
            }
        }

        [Fact]
        public void CheckTaskIntervalFindsAFasterTaskOtherThanTheMotionTask()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject("16A9 0002", out Guid _);
                Guid taskConfig = AddTaskConfiguration(project);
                GMCommonUtil.CreateDefaultTask(project.Handle, taskConfig, GMProgrammerDefine.TaskDefault.Motion_ECAT, out Guid _);
                // The motion task is left out of the check, so with only that task nothing counts
                // as faster than 4000.
                Assert.False(GMObjectsHelper.CheckTaskInterval(4000));

                GMCommonUtil.CreateTask(project.Handle, taskConfig, 7, KindOfTask.Cyclic, "t#2ms", "ms", string.Empty, new string[0], "UserTask01", out Guid _);
                // Taken as microseconds, the 2 ms task is 2000. It counts against 4000, but not
                // against 2000, because an equal interval is not faster.
                Assert.True(GMObjectsHelper.CheckTaskInterval(4000));
                Assert.False(GMObjectsHelper.CheckTaskInterval(2000));
            }
        }

        [Fact]
        public void EscapeStringWritesOtherCharactersAsUtf8Bytes()
        {
            // Letters, space, "_", "-" and "." are kept. "/" becomes %2F, and ü becomes its two
            // UTF-8 bytes, %C3%BC.
            Assert.Equal("a%2Fb %C3%BC_-.", GMObjectsHelper.EscapeString("a/b ü_-."));
        }

        [Fact]
        public void IntToIECByteWritesFiveBinaryDigitsThatIECByteToIntReadsBack()
        {
            // The value is padded to five binary digits, so 8 gives "2#01000". Every value from 0
            // to 31 round-trips.
            Assert.True(GMCommonUtil.IntToIECByte(8, out string eight));
            Assert.Equal("2#01000", eight);
            for (int i = 0; i < 32; i++)
            {
                GMCommonUtil.IntToIECByte(i, out string iec);
                Assert.Matches("^2#[01]{5}$", iec);
                Assert.True(GMCommonUtil.IECByteToInt(iec, out int back));
                Assert.Equal(i, back);
            }
            // A plain decimal string is accepted too, while an empty one fails.
            Assert.True(GMCommonUtil.IECByteToInt("12", out int dec));
            Assert.Equal(12, dec);
            Assert.False(GMCommonUtil.IECByteToInt(string.Empty, out int _));
        }

        [Fact]
        public void TryParseValueToLongReadsTheIECBases()
        {
            // 16#FF is 255, 8#17 is 15 and 2#101 is 5. Surrounding spaces are ignored, and -1 here
            // marks a failed parse.
            var parsed = new[] { "16#FF", "8#17", "2#101", " 42 " }.Select(s => GMCommonUtil.TryParseValueToLong(s, out long v) ? v : -1);
            Assert.Equal(new long[] { 255, 15, 5, 42 }, parsed);
            Assert.False(GMCommonUtil.TryParseValueToLong("16#XY", out long _));
            Assert.False(GMCommonUtil.TryParseValueToLong(string.Empty, out long _));
        }

        [Fact]
        public void IECTimeAndTimeWithUnitConvertBothWays()
        {
            Assert.True(GMCommonUtil.IECTimeToTimeUnit("T#4ms", out string time, out string unit));
            Assert.Equal(("4", "ms"), (time, unit));
            // The T# prefix is optional when the string is read.
            Assert.True(GMCommonUtil.IECTimeToTimeUnit("4000µs", out time, out unit));
            Assert.Equal(("4000", "µs"), (time, unit));
            Assert.False(GMCommonUtil.IECTimeToTimeUnit(string.Empty, out time, out unit));

            Assert.Equal("T#1ms", GMCommonUtil.TimeUnitToIECTime("1", "ms"));
            // Only ms gets the T# form. µs gives the bare number, and an unknown unit such as "s"
            // gives an empty string.
            Assert.Equal("4000", GMCommonUtil.TimeUnitToIECTime("4000", "µs"));
            Assert.Equal(string.Empty, GMCommonUtil.TimeUnitToIECTime("1", "s"));
        }

        [Fact]
        public void GetLanguageNameGivesJapaneseSimplifiedChineseOrEnglish()
        {
            var names = new[] { "ja-JP", "zh-CN", "zh-SG", "zh-TW", "de-DE" }.Select(n => CultureUtil.GetLanguageName(new CultureInfo(n)));
            // Only zh-CN and zh-SG map to zh-CHS. zh-TW, other cultures and null all fall back to
            // "en".
            Assert.Equal(new[] { "ja", "zh-CHS", "zh-CHS", "en", "en" }, names);
            Assert.Equal("en", CultureUtil.GetLanguageName(null));
        }

        [Fact]
        public void OptionsAreStoredInTheOptionStorageAndReadBack()
        {
            using (MainWindowTests.StartHost())
            {
                Assert.True(GMOptionsHelper.EnableAutoDeclare);
                // The object management stores its own download default at start; cleared, the helper's default shows.
                GMOptionsHelper.ProjectOptionKey.DeleteValue("SourceDownloadTiming");
                GMOptionsHelper.ProjectOptionKey.DeleteValue("SourceDownloadTiming2");
                // With both keys removed, the helper's default of 4 shows.
                Assert.Equal(4, GMOptionsHelper.SourceDownloadTiming);
                GMOptionsHelper.SourceDownloadTiming = 6;
                Assert.Equal(6, GMOptionsHelper.SourceDownloadTiming);
                // The property reads back 6, but the stored key holds 2, so the option value and
                // the stored value are not the same number.
                Assert.Equal(2, GMOptionsHelper.ProjectOptionKey["SourceDownloadTiming"]);

                // HasDialogSize stays false until FBDialogSize has been set once.
                Assert.False(GMOptionsHelper.HasDialogSize());
                GMOptionsHelper.FBDialogSize = new Size(640, 480);
                Assert.True(GMOptionsHelper.HasDialogSize());
                Assert.Equal(new Size(640, 480), GMOptionsHelper.FBDialogSize);

                GMOptionsHelper.EtherCatMotorLimit = 16u;
                Assert.True(GMOptionsHelper.HasEtherCatMotorLimit());
                Assert.Equal(16u, GMOptionsHelper.EtherCatMotorLimit);

                Assert.True(GMOptionsHelper.CheckForAllUpdatesOnLoad);
                GMOptionsHelper.CheckForAllUpdatesOnLoad = false;
                Assert.False(GMOptionsHelper.CheckForAllUpdatesOnLoad);

                Assert.EndsWith("Verup", GMOptionsHelper.VersionUpPath);
                GMOptionsHelper.VersionUpPath = "/tmp/updates";
                Assert.Equal("/tmp/updates", GMOptionsHelper.VersionUpPath);
            }
        }

        [Fact]
        public void PrintLineDrawsAfterTheIndentAndTakesTheTallerOfKeyAndText()
        {
            using (var bitmap = new Bitmap(200, 200))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                g.Clear(Color.White);
                // The indent is the width of the third argument given to GMPrintLine.
                int indent = g.MeasureString("MMMM", font, 200).ToSize().Width;
                int oneLine = g.MeasureString("Key:", font, 200).ToSize().Height;

                int height = new GMPrintLine("Key:", "one two three four five six seven", "MMMM").Print(g, new Rectangle(0, 0, 200, 200), font, Brushes.Black);

                Assert.True(height > oneLine);
                var inked = Enumerable.Range(0, 200).SelectMany(x => Enumerable.Range(0, 200).Select(y => (x, y))).Where(p => bitmap.GetPixel(p.x, p.y).R < 128).ToList();
                Assert.NotEmpty(inked);
                // No ink may fall left of the indent or below the height that Print returned.
                Assert.All(inked, p => Assert.True(p.x >= indent && p.y < height));
            }
        }

        [Fact]
        public void PrintLineThatDoesNotFitReturnsMinusOneAndDrawsNothing()
        {
            using (var bitmap = new Bitmap(200, 50))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                g.Clear(Color.White);

                // A 5-pixel-high rectangle cannot hold one line, so Print returns -1 and every
                // pixel stays white.
                Assert.Equal(-1, new GMPrintLine("Text").Print(g, new Rectangle(0, 40, 200, 5), font, Brushes.Black));
                Assert.All(Enumerable.Range(0, 200 * 50), i => Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(i % 200, i / 200).ToArgb()));
            }
        }
    }
}
