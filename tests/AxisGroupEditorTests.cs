using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using _3S.ElreVia.AxisGroupEditor;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using _3S.ElreVia.ProjectCompare;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;

namespace GMProgrammer.Tests
{
    public class AxisGroupEditorTests
    {
        /// <summary>
        /// Editor view factory for axis groups. The tests also expect it to be the default editor
        /// for AxisGroupObject.
        /// </summary>
        private static readonly Guid EditorFactoryGuid = new Guid("{D66ABA92-EDB0-4726-97E2-DF560E6CAA7F}");

        // A PLC that can add the SoftMotion connector, so SoftMotion is not disabled for it.
        private class MotionPlc : HostDeviceObject, IGenericInterfaceExtensionProvider
        {
            public MotionPlc() : base(new HostDeviceIdentification(4102, "16A9 0001", "1.0.0.0"))
            {
            }

            /// <summary>
            /// Only "AddConnector" is reported as available, and CallFunction answers every call
            /// with an empty document.
            /// </summary>
            public bool IsFunctionAvailable(string stFunctionName) => stFunctionName == "AddConnector";

            public XmlDocument CallFunction(string stFunctionName, XmlDocument xmlDocument) => new XmlDocument();
        }

        private class PrecompileCategory : IMessageCategory
        {
            public string Text => "Precompile";
        }

        /// <summary>
        /// Messages are filed under this type guid. The editor is expected to show them, so the
        /// guid must stay as written.
        /// </summary>
        [TypeGuid("{217bc73e-759b-4a3c-bfa1-991c938a6541}")]
        private class PrecompileMessages : PrecompileCategory
        {
        }

        private class Kinematics : IKinematicFB
        {
            public int ProjectHandle => 1;
            public ISignature2 Signature => null;
            public IList<string> AxisNames => new[] { "X", "Y" };
            /// <summary>
            /// One input, with a default of 200, is all the configurator tests rely on.
            /// </summary>
            public IList<IKinematicFBInput> Inputs { get; } = new IKinematicFBInput[] { new Input("dArmLength", "mm", "200") };
            public bool IsPositionKinematics => true;
            public bool IsToolKinematics => false;
            public string GetQualifiedName(int nProj, Guid gdApp) => "SM3_Transformation.Kin_Scara2";
        }

        private class Input : IKinematicFBInput
        {
            public Input(string stName, string stUnit, string stInitial)
            {
                Variable = new Variable { OrgName = stName };
                Unit = stUnit;
                InitialValue = stInitial;
            }
            public ISignature2 Signature => null;
            public IVariable Variable { get; }
            public string Unit { get; }
            public string InitialValue { get; }
        }

        private class Variable : IVariable
        {
            public string OrgName { get; set; }
            public bool HasAttribute(string stAttribute) => false;
            public bool HasFlag(VarFlag flag) => false;
            public bool GetFlag(VarFlag flag) => false;
            public IType Type => null;
            public string Comment => "";
            public IExpression Initial => null;
            public string GetAttributeValue(string stAttribute) => null;
        }

        /// <summary>
        /// Builds the chain device, Plc Logic, application, group and returns the group guid. The
        /// factory must accept the application as a parent before the group is added below it.
        /// </summary>
        private static Guid AddGroup(IProject project, out Guid gdApp)
        {
            Guid device = SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), new MotionPlc(), "Device", -1);
            Guid logic = SystemInstances.ObjectMgr.AddObject(project.Handle, device, Guid.NewGuid(), new HostPlcLogicObject(), "Plc Logic", -1);
            gdApp = SystemInstances.ObjectMgr.AddObject(project.Handle, logic, Guid.NewGuid(), ComponentManager.Singleton.CreateInstance<IObject>(GMProgrammerGuidDefine.GUIDAPPLICATIONOBJECT), "Application", -1);
            var factory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(new Guid("{4C801CD3-233E-4D20-974E-78B1365DF76E}"));
            Assert.True(factory.AcceptsParentObject(SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, gdApp).Object));
            Guid group = SystemInstances.ObjectMgr.AddObject(project.Handle, gdApp, Guid.NewGuid(), factory.Create(), "Gantry", -1);
            // ObjectCreated needs the guid returned by AddObject, so it runs after the add.
            factory.ObjectCreated(project.Handle, group);
            return group;
        }

        private static AxisGroupEditor OpenEditor(GMMainForm frame, IProject project, Guid group)
        {
            frame.Show();
            // Pending window messages are processed before the editor is opened, and again before
            // its controls are searched.
            Application.DoEvents();
            var editor = (AxisGroupEditor)frame.OpenEditorView(SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, group), EditorFactoryGuid);
            Application.DoEvents();
            return editor;
        }

        private static T Field<T>(object o, string stName)
        {
            // GetField returns null for an unknown name, so a renamed private field fails here
            // with a NullReferenceException.
            return (T)o.GetType().GetField(stName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        private static T Find<T>(Control parent, string stName) where T : Control
        {
            // The search covers all nested controls, and Single requires exactly one match.
            return (T)parent.Controls.Find(stName, true).Single();
        }

        [Fact]
        public void EditorShowsTheGroupAndStoresThePlanningTaskTypedIntoIt()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                Guid group = AddGroup(project, out Guid _);
                Assert.Equal(EditorFactoryGuid, frame.ViewFactoryManager.GetDefaultEditorViewFactory(typeof(AxisGroupObject), new Type[0]));
                AxisGroupEditor editor = OpenEditor(frame, project, group);

                Assert.Equal("Gantry", editor.Caption);
                Assert.True(Find<Button>(editor, "m_btSelectMainKinematics").Visible);
                var taskConfig = Find<TaskConfig>(editor, "m_taskConfig");
                Assert.Equal("SoftMotion_PlanningTask", taskConfig.PlanningTaskName);

                // The planning task text box is taken as the first control of its panel.
                var planningTask = (TextBox)Field<Panel>(taskConfig, "m_panelPlanningTask").Controls[0];
                planningTask.Text = "MotionTask";
                editor.Save(true);

                Assert.Equal("MotionTask", ((IAxisGroupObject2)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, group).Object).Tasks.PlanningTaskName);
            }
        }

        [Fact]
        public void EditorIsRefusedWhereTheGroupMayNotBe()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                MainWindowTests.AddDevice(project, 4102, "16A9 0001");
                var factory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(new Guid("{4C801CD3-233E-4D20-974E-78B1365DF76E}"));
                // A group directly below the device, not below an application, may not be there.
                Guid device = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, project.ActiveApplication).ParentObjectGuid;
                // Second step up: from the application's parent to the device.
                device = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, device).ParentObjectGuid;
                Guid group = SystemInstances.ObjectMgr.AddObject(project.Handle, device, Guid.NewGuid(), factory.Create(), "Gantry", -1);
                IEditorView editor = ((IEditorViewFactory)ComponentManager.Singleton.CreateInstance<object>(EditorFactoryGuid)).Create();

                // The group sits below the device rather than below an application, so setting it
                // on the editor must throw.
                Assert.Throws<ArgumentException>(() => editor.SetObject(project.Handle, group));
            }
        }

        [Fact]
        public void PrecompileMessagesAreMarkedAndTheirPositionsSelectedAndReplaced()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                Guid group = AddGroup(project, out Guid _);
                AxisGroupEditor editor = OpenEditor(frame, project, group);
                IAxisGroupPositionHelper helper = ComponentManager.Singleton.CreateInstance<IAxisGroupPositionHelper>(new Guid("{3CB93ECA-0BB7-4806-85DA-39C85947EBA7}"));
                // Position 11 within the task entry. "SoftMotion_PlanningTask" has its 'P' at
                // index 11.
                long lTask = helper.Create(AxisGroupPositionPart.Tasks, 0, 11).PositionRegular;
                var category = new PrecompileMessages();

                SystemInstances.MessageStorage.AddMessage(category, new HostMessage(Severity.Error, "Task missing", group, lTask, 4));
                // A message for another object must not reach this editor's error provider.
                SystemInstances.MessageStorage.AddMessage(category, new HostMessage(Severity.Error, "Other object", Guid.NewGuid(), lTask, 4));
                var taskConfig = Find<TaskConfig>(editor, "m_taskConfig");
                var ep = Field<ErrorProvider>(taskConfig, "m_ep");
                var panel = Field<Panel>(taskConfig, "m_panelPlanningTask");
                Assert.Equal("Task missing", ep.GetError(panel));

                // Replacing the 4 characters from index 11 ("Plan") with "Path" gives
                // "SoftMotion_PathningTask".
                Assert.True(editor.UndoableReplace(lTask, 4, "Path"));
                Assert.Equal("SoftMotion_PathningTask", taskConfig.PlanningTaskName);
                SystemInstances.MessageStorage.ClearMessages(category);
                Assert.Equal("", ep.GetError(panel));
                // The regular and the language-model position of the same spot must compare equal.
                Assert.Equal(0, editor.ComparePositions(lTask, helper.Create(AxisGroupPositionPart.Tasks, 0, 11).PositionLM));
            }
        }

        [Fact]
        public void ConfiguratorEditsTheParametersOfTheChosenKinematics()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                Guid group = AddGroup(project, out Guid _);
                IMetaObject mo = SystemInstances.ObjectMgr.GetObjectToModify(project.Handle, group);
                var ag = (IAxisGroupObject2)mo.Object;
                ag.MainKinematics = ag.CreateKinematicsConfig("Kin_Scara2");
                ag.MainKinematics.ParameterValues.Add(ag.MainKinematics.CreateParameterValue("dArmLength", 0, "200"));
                // The configurator and KinematicFB types are not public, so both are created by
                // reflection with non-public constructors allowed.
                var configurator = (IKinematicsConfigurationEditor)Activator.CreateInstance(typeof(TaskConfig).Assembly.GetType("_3S.ElreVia.AxisGroupEditor.KinematicConfigurator"), true);
                var kfb = Activator.CreateInstance(typeof(TaskConfig).Assembly.GetType("_3S.ElreVia.AxisGroupEditor.KinematicFB"), new Kinematics());
                // The delegate ignores its flag and always returns the group's main kinematics, so
                // edits land in that object.
                configurator.GetType().GetMethod("Init").Invoke(configurator, new object[] { kfb, (Func<bool, IKinematicsConfig>)(b => ag.MainKinematics) });
                int nChanged = 0;
                configurator.ConfigChanged += (s, e) => nChanged++;
                IAxisGroupPositionHelper helper = ComponentManager.Singleton.CreateInstance<IAxisGroupPositionHelper>(new Guid("{3CB93ECA-0BB7-4806-85DA-39C85947EBA7}"));

                // Replaces the 3 characters "200" of parameter index 0 with "250", and must raise
                // ConfigChanged exactly once.
                Assert.True(configurator.UndoableReplace(helper, helper.Create(AxisGroupPositionPart.Main, 0, 0), 3, "250"));

                Assert.Equal(new[] { "dArmLength=250" }, ag.MainKinematics.ParameterValues.Select(p => p.Name + "=" + p.Value));
                Assert.Equal(1, nChanged);
                // The stub has only one input, so parameter index 1 cannot be replaced.
                Assert.False(configurator.UndoableReplace(helper, helper.Create(AxisGroupPositionPart.Main, 1, 0), 3, "1"));
            }
        }

        [Fact]
        public void PrintoutListsKinematicsMappingAndPlanningTask()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                Guid group = AddGroup(project, out Guid _);
                IMetaObject mo = SystemInstances.ObjectMgr.GetObjectToModify(project.Handle, group);
                var ag = (IAxisGroupObject2)mo.Object;
                ag.MainKinematics = ag.CreateKinematicsConfig("Kin_Scara2");
                ag.MainKinematics.AxisMapping.Add("Drive1");
                SystemInstances.ObjectMgr.SetObject(mo, true);
                AxisGroupEditor editor = OpenEditor(frame, project, group);

                IPrintPainterEx painter = editor.CreatePrintPainter(0, 0);
                using (var bitmap = new Bitmap(400, 400))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Assert.False(painter.PrintPage(new HostPrintContext(graphics, new Rectangle(0, 0, 400, 2000)), out int nHeight));
                    // A positive height means the page drew some content.
                    Assert.True(nHeight > 0);
                }
            }
        }

        [Fact]
        public void CompareShowsTheValuesOfBothGroups()
        {
            using (MainWindowTests.StartHost())
            {
                IProject left = SystemInstances.Engine.Projects.CreateProject("Left.project", true);
                Guid gdLeft = AddGroup(left, out Guid _);
                IProject right = SystemInstances.Engine.Projects.CreateProject("Right.project", false);
                Guid gdRight = AddGroup(right, out Guid _);
                IMetaObject mo = SystemInstances.ObjectMgr.GetObjectToModify(right.Handle, gdRight);
                ((IAxisGroupObject2)mo.Object).Tasks = ((IAxisGroupObject2)mo.Object).CreateTasksObject("FastTask");
                SystemInstances.ObjectMgr.SetObject(mo, true);
                var factory = ComponentManager.Singleton.CreateInstance<IEmbeddedDiffViewerFactory>(new Guid("{7D9AC583-5E64-496D-A739-6AB58895D3C3}"));

                Assert.True(factory.AcceptsObjectType(typeof(AxisGroupObject), null));
                var view = (HostGenericDiffView)factory.Create(left.Handle, gdLeft, right.Handle, gdRight, false, false, false, "left", "right");
                // The last child of each tree holds the task node that the comparison shows.
                IDiffGenericNode leftTask = view.LeftTree.Children.Last().Children.Single();
                IDiffGenericNode rightTask = view.RightTree.Children.Last().Children.Single();
                Assert.Equal(new[] { "Planning task: SoftMotion_PlanningTask", "Planning task: FastTask" }, new[] { leftTask.Text, rightTask.Text });
            }
        }
    }
}
