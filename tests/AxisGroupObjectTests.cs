using System;
using System.Linq;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Compiler;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.TaskConfig;
using Lorvolin.GMProgrammer.GM.Main;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Tests of the axis group object. Each test starts its own host, builds a fresh project and
    /// disposes the host when it ends, so no test sees another's groups or tasks.
    /// </summary>
    public class AxisGroupObjectTests
    {
        private static readonly Guid FactoryGuid = new Guid("{4C801CD3-233E-4D20-974E-78B1365DF76E}");

        /// <summary>
        /// The device gives the project an active application, which every group in these tests is
        /// added below.
        /// </summary>
        private static IProject NewProject()
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            return project;
        }

        // Adds an axis group below the application as Add Object does; the factory's
        // ObjectCreated creates the planning task only when bPlanningTask is set.
        private static Guid AddGroup(IProject project, string stName, bool bPlanningTask = true)
        {
            var factory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(FactoryGuid);
            Guid guid = SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), factory.Create(), stName, -1);
            if (bPlanningTask)
            {
                // ObjectCreated takes the guid of the stored object, so it can only run after
                // AddObject.
                factory.ObjectCreated(project.Handle, guid);
            }
            return guid;
        }

        private static T Read<T>(IProject project, Guid guid)
        {
            return (T)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid).Object;
        }

        private static IMetaObjectStub Child(IProject project, Guid parent, string stName)
        {
            // SingleOrDefault yields null when no child has the name and throws when two have it;
            // callers that dereference the result fail on a missing child.
            return SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, parent).SubObjectGuids
                .Select(g => SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, g)).SingleOrDefault(s => s.Name == stName);
        }

        [Fact]
        public void FactoryNumbersTheGroupsAndCreatesOnePlanningTaskWithItsProgram()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                Guid first = AddGroup(project, "Gantry");
                Guid second = AddGroup(project, "Robot");

                // Ids follow the order of creation, starting at 1.
                Assert.Equal(new uint[] { 1, 2 }, new[] { first, second }.Select(g => Read<IAxisGroupObject>(project, g).Id));
                // The second group names the task created for the first. The single child asserted
                // below shows that no second task was made.
                Assert.Equal("SoftMotion_PlanningTask", Read<IAxisGroupObject2>(project, second).Tasks.PlanningTaskName);
                IMetaObjectStub taskConfig = Child(project, project.ActiveApplication, "Task Configuration");
                IMetaObjectStub taskStub = Child(project, taskConfig.ObjectGuid, "SoftMotion_PlanningTask");
                var task = Read<ITaskObject>(project, taskStub.ObjectGuid);
                // Priority is compared as the string "15", not as a number.
                Assert.Equal(new object[] { KindOfTask.Freewheeling, "15" }, new object[] { task.KindOf, task.Priority });
                Assert.Equal(new[] { "SoftMotion_PlanningPrg" }, task.POUs.Select(p => p.Name));
                Assert.IsAssignableFrom<IPOUObject>(Read<IObject>(project, Child(project, project.ActiveApplication, "SoftMotion_PlanningPrg").ObjectGuid));
                Assert.Single(taskConfig.SubObjectGuids);
            }
        }

        [Fact]
        public void GroupIsPlacedOnlyBelowAnApplicationWhoseDeviceAllowsSoftMotionOrAtTopOfALibrary()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                var factory = (AxisGroupObjectFactory)ComponentManager.Singleton.CreateInstance<IObjectFactory>(FactoryGuid);
                var group = (AxisGroupObject)factory.Create();
                IObject application = Read<IObject>(project, project.ActiveApplication);

                // The GM controller is a motion controller: its application takes the group.
                // The controller can add the SoftMotion connector, so SoftMotion is not disabled there.
                Assert.True(factory.AcceptsParentObject(application));
                Assert.False(factory.AcceptsParentObject(null));
                // With no parent the check gives -1; below the application it gives 1.
                Assert.Equal(new[] { -1, 1 }, new[] { group.CheckRelationships(null, new IObject[0]), group.CheckRelationships(application, new[] { application }) });
                Assert.False(group.AcceptsTopLevel(project.Handle));
                // A library project, created with false, takes the group at top level, while the
                // machine project does not.
                Assert.True(group.AcceptsTopLevel(SystemInstances.Engine.Projects.CreateProject("Motion.library", false).Handle));
                Assert.True(group.CheckName("Gantry_1"));
                // Names must be identifiers: "Gantry_1" passes and the umlauts in "Grüße" fail it.
                Assert.False(group.CheckName("Grüße"));
            }
        }

        [Fact]
        public void CreatePlanningTaskCommandIsOfferedForASelectedGroupWithoutOne()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                // The group is added without a planning task, which is the only case in which the
                // command is offered.
                Guid group = AddGroup(project, "Gantry", false);
                ((HostProject)project).SelectedSVNodes = new[] { SystemInstances.ObjectMgr.GetStructuredView(project.Handle, Guid.Empty).GetNode(group) };
                // The command acts on the structured-view selection, so the group's node is
                // selected first.
                var command = ComponentManager.Singleton.CreateInstance<IStandardCommand>(TypeGuidAttribute.FromType(typeof(CmdCreatePlanningTask)).Guid);

                Assert.True(command.IsVisible(false));
                command.ExecuteBatch(command.CreateBatchArguments());

                Assert.Equal("SoftMotion_PlanningTask", Read<IAxisGroupObject2>(project, group).Tasks.PlanningTaskName);
                // Once the group names a planning task, the command is hidden again.
                Assert.False(command.IsVisible(false));
            }
        }

        [Fact]
        public void LanguageModelGeneratesTheGroupBlockAndReportsConfigurationErrors()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                Guid guid = AddGroup(project, "Gantry");
                IMetaObject mo = SystemInstances.ObjectMgr.GetObjectToModify(project.Handle, guid);
                var group = (AxisGroupObject)mo.Object;

                Assert.Contains("{error 'No kinematics is configured.' show_precompile show_compile}", group.GetLanguageModel());

                group.MainKinematics = group.CreateKinematicsConfig("Kin_Gantry2");
                group.MainKinematics.AxisMapping.Add("X");
                group.MainKinematics.ParameterValues.Add(group.MainKinematics.CreateParameterValue("dOffsetX", 0, "12.5"));
                string stModel = group.GetLanguageModel();

                // No compiler here: the kinematics block is not found, but the group's block is written.
                Assert.Contains("{error 'The kinematics function block $'Kin_Gantry2$' was not found.'", stModel);
                Assert.Contains("FUNCTION_BLOCK _AxisGroupFB_agGantry EXTENDS AXIS_GROUP_REF_SM3", stModel);
                Assert.Contains("trafo : Kin_Gantry2 := ", stModel);
                Assert.Contains("dOffsetX:= ", stModel);
                // m_id takes the group's Id, which is 1 for the first group.
                Assert.Contains("Gantry : _AxisGroupFB_agGantry := (m_id:= 1) ;", stModel);
                Assert.Contains("AddAxis(", stModel);
            }
        }

        [Fact]
        public void ImplicitCallsScheduleThePlanningTaskAndCheckIt()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                Guid gantry = AddGroup(project, "Gantry");
                Guid robot = AddGroup(project, "Robot", false);
                IMetaObject mo = SystemInstances.ObjectMgr.GetObjectToModify(project.Handle, robot);
                var group = (IAxisGroupObject2)mo.Object;
                group.Tasks = group.CreateTasksObject("Missing");
                // SetObject stores the change, so the implicit calls below see the "Missing" task.
                SystemInstances.ObjectMgr.SetObject(mo, true);

                string stCalls = LanguageModel.CreateImplicitCalls(project.Handle, project.ActiveApplication, Guid.NewGuid(), new Version(4, 2, 0, 0));

                Assert.Contains("PROGRAM _AxisGroupImpl_Planning_tSoftMotion_PlanningTask", stCalls);
                Assert.Contains("T_min:= 0.008", stCalls);
                // Only Gantry is listed in aGroups. Robot's task does not exist, so it gets an
                // error instead of a slot.
                Assert.Contains("aGroups[0] := ADR(Gantry) ;", stCalls);
                Assert.DoesNotContain("ADR(Robot)", stCalls);
                Assert.Contains("The planning task $'Missing$' of the axis group $'Robot$' does not exist.", stCalls);
                // Before 4.1 no planning code is written.
                Assert.DoesNotContain("_AxisGroupImpl_Planning", LanguageModel.CreateImplicitCalls(project.Handle, project.ActiveApplication, Guid.NewGuid(), new Version(4, 0, 0, 0)));
            }
        }

        [Fact]
        public void KinematicsAttributesAreProvidedAndTheRangeSyntaxIsChecked()
        {
            using (MainWindowTests.StartHost())
            {
                IAttribute[] attributes = ComponentManager.Singleton.CreateInstances<IAttributeProvider>().SelectMany(p => p.ProvidedAttributes).ToArray();
                // The sm_kin attributes come from all providers together and are expected in this
                // order.
                Assert.Equal(new[] { "sm_kin_libdoc", "sm_kin_axes", "sm_kin_param_unit", "sm_kin_param_range" }, attributes.Select(a => a.Name).Where(n => n.StartsWith("sm_kin")));
                var range = (ICheckedAttribute)attributes.Single(a => a.Name == "sm_kin_param_range");
                var axes = (ICheckedAttribute)attributes.Single(a => a.Name == "sm_kin_axes");

                // A range needs a bracket at each end and "..", and spaces around it are allowed.
                // An infinite bound must have an open bracket, so "]-inf" and "+inf[" pass but
                // "[-inf" fails. "0..1" fails for lacking brackets, "[a..1]" for a non-number, and
                // "[1]" for lacking "..".
                Assert.Equal(new[] { true, true, true, false, false, false, false },
                    new[] { "[0..10]", "]-inf..1]", " ]-1.5 .. +inf[ ", "[-inf..1]", "0..1", "[a..1]", "[1]" }
                        .Select(v => range.CheckValue(v, AttributeScope.Variable, null, null, out string _)));
                range.CheckValue("[x..1]", AttributeScope.Variable, null, null, out string stError);
                Assert.StartsWith("Invalid range '[x..1]'", stError);
                Assert.True(axes.CheckValue("A1,A2", AttributeScope.Function, null, null, out stError));
                // A comma alone lists no axis name and fails.
                Assert.False(axes.CheckValue(",", AttributeScope.Function, null, null, out stError));
            }
        }

        [Fact]
        public void PositionsRoundTripAndSortByPartIdAndColumn()
        {
            using (MainWindowTests.StartHost())
            {
                var helper = ComponentManager.Singleton.CreateInstance<IAxisGroupPositionHelper>(new Guid("{3CB93ECA-0BB7-4806-85DA-39C85947EBA7}"));
                IAxisGroupPosition pos = helper.Create(AxisGroupPositionPart.ToolMapping, 5, 3);

                // Both encodings, the language-model one and the regular one, must decode to the
                // same part, id and column.
                foreach (long lPosition in new[] { pos.PositionLM, pos.PositionRegular })
                {
                    IAxisGroupPosition back = helper.FromPosition(lPosition);
                    Assert.Equal(new object[] { AxisGroupPositionPart.ToolMapping, 5u, 3u }, new object[] { back.Part, back.Id, back.Column });
                }
                // -1 is no position, so it decodes to null.
                Assert.Null(helper.FromPosition(-1));
                // An id of 1 << 24 = 16777216 does not fit and is rejected.
                Assert.Throws<ArgumentOutOfRangeException>(() => helper.Create(AxisGroupPositionPart.Main, 1 << 24, 0));
                // Part is compared first: Main 9/9 sorts before ToolMapping 5/3 despite its larger
                // id and column.
                Assert.True(helper.Compare(helper.Create(AxisGroupPositionPart.Main, 9, 9), pos) < 0);
                // With the same part and id, column 4 sorts after column 3.
                Assert.True(helper.Compare(helper.Create(AxisGroupPositionPart.ToolMapping, 5, 4), pos) > 0);
                // A negative length selects backwards: start 10 with length -5 becomes start 5
                // with length 5.
                helper.NormalizeSelection(10, -5, 20, out int nStart, out int nLength);
                Assert.Equal(new[] { 5, 5 }, new[] { nStart, nLength });
            }
        }

        [Fact]
        public void FindReplaceReadsAndReplacesParametersMappingsAndTheTask()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                Guid guid = AddGroup(project, "Gantry");
                var group = (AxisGroupObject)SystemInstances.ObjectMgr.GetObjectToModify(project.Handle, guid).Object;
                group.MainKinematics = group.CreateKinematicsConfig("Kin_Gantry2");
                group.MainKinematics.AxisMapping.Add("Drive1");
                group.MainKinematics.AxisMapping.Add("Drive2");
                group.MainKinematics.ParameterValues.Add(group.MainKinematics.CreateParameterValue("dOffsetX", 0, "12.5"));

                SearchableTextBlock[] blocks = group.GetSearchableTextBlocks();
                // Parameter values come first, then axis mappings in order, then the planning task
                // name.
                Assert.Equal(new[] { "12.5", "Drive1", "Drive2", "SoftMotion_PlanningTask" }, blocks.Select(b => b.Text));
                long lDrive2 = blocks[2].PositionIds[0];
                Assert.Equal("Axis mapping 'Drive2', column 1", group.GetPositionText(lDrive2));

                // Replace overwrites from the start of the block. Replacing 5 characters of
                // "Drive2" with "Axis" gives "Axis2", 2 of "12.5" with "7" gives "7.5", and 10 of
                // "SoftMotion_PlanningTask" with "Motion" gives "Motion_PlanningTask".
                group.Replace(lDrive2, 5, "Axis");
                group.Replace(blocks[0].PositionIds[0], 2, "7");
                group.Replace(blocks[3].PositionIds[0], 10, "Motion");

                Assert.Equal(new[] { "Drive1", "Axis2" }, group.MainKinematics.AxisMapping);
                Assert.Equal("7.5", group.MainKinematics.ParameterValues.Single().Value);
                Assert.Equal("Motion_PlanningTask", group.Tasks.PlanningTaskName);
                long lPos = blocks[1].PositionIds[0];
                int nLength = 0;
                // With length 0, GetContentString returns the whole text of the block at the
                // position.
                Assert.Equal("Drive1", group.GetContentString(ref lPos, ref nLength, false));
            }
        }

        [Fact]
        public void OnlineStateIsUnknownWhileNoControllerIsLoggedIn()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                Guid guid = AddGroup(project, "Gantry");
                var access = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IAxisGroupOnlineAccess>();
                var extension = new AxisGroupNavigatorControlExtension();
                string stText = "Gantry";
                System.Drawing.Color fore = default(System.Drawing.Color), back = default(System.Drawing.Color);
                System.Drawing.FontStyle style = default(System.Drawing.FontStyle);
                System.Drawing.Icon[] icons = null;

                // No controller is logged in, so there is no online info and the navigator
                // callback adds no icons.
                Assert.Null(access.GetInfo(guid));
                extension.GetAdditionalRenderingCallback(null)(null, SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid), null, ref stText, ref fore, ref back, ref style, ref icons);
                Assert.Null(icons);
            }
        }
    }
}
