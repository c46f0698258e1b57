using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.AlarmConfigurationEditors;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.DetailViews;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.Textlist;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Action;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Table;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.AlarmConfigurationEditors.Compare.ContentProvider;
using _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes;
using _3S.ElreVia.AlarmConfigurationEditors.Languages;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.TextList;
using _3S.ElreVia.TextList.SyncDownload;
using Lorvolin.GMProgrammer.GM.Main;
using Xunit;

namespace GMProgrammer.Tests
{
    public class AlarmConfigurationEditorsTests
    {
        /// <summary>
        /// Both command GUIDs are looked up through the command manager, so they must equal the
        /// type GUIDs of the alarm manager's context commands, or GetCommand returns a different
        /// command or none.
        /// </summary>
        private static readonly Guid ChangeAlarmGroupCommandGuid = new Guid("{33206D5B-B4F3-4BC2-B19A-9BD3446C4BBE}");
        private static readonly Guid ToggleCreateCommandGuid = new Guid("{FA3BD639-8F34-4B6B-AC68-7D86402305BD}");

        /// <summary>
        /// A configuration with two alarm groups and an instance of a template in the first; the
        /// compiler that would find the instance is not here, so the test puts it in.
        /// </summary>
        private static AlarmConfigurationObject ConfigurationWithInstance(IProject project, out AlarmGroupObject first, out AlarmGroupObject second)
        {
            AlarmConfigurationObject config = AlarmConfigurationObjectsTests.Add<AlarmConfigurationObject>(project, project.ActiveApplication, "AlarmConfiguration");
            first = AlarmConfigurationObjectsTests.Add<AlarmGroupObject>(project, config.MetaObject.ObjectGuid, "Motors");
            second = AlarmConfigurationObjectsTests.Add<AlarmGroupObject>(project, config.MetaObject.ObjectGuid, "Valves");
            var template = new AlarmGroupTemplateObject { TypeForAlarmDefinition = "MOTOR" };
            // The template goes straight under the active application; only its stub is handed to
            // the instance manager on the next line.
            Guid templateGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), template, "MotorAlarms", -1);
            // The instance starts in the first group, so the tests can move it to the second and
            // undo the move back.
            config.AlarmInstanceManager.AddAlarmInstance("GVL.motor1", SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, templateGuid), first, true, new List<IMetaObjectStub>(), config);
            return config;
        }

        private static AlarmManagerObjectEditorView OpenAlarmManager(GMMainForm frame, AlarmConfigurationObject config)
        {
            frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(config.MetaObject.ProjectHandle, config.MetaObject.ObjectGuid));
            var view = Assert.IsType<AlarmManagerObjectEditorView>(frame.EditorViewInFront);
            // Context commands and cell edits act on the selected row; with one instance this is
            // always row 0.
            view.InstanceTable.Nodes[0].Selected = true;
            return view;
        }

        [Fact]
        public void ContextCommandsOfTheAlarmManagerChangeTheSelectedInstancesUndoably()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                MainWindowTests.AddDevice(project, 4102, "16A9 0001");
                AlarmConfigurationObject config = ConfigurationWithInstance(project, out AlarmGroupObject motors, out AlarmGroupObject valves);
                OpenAlarmManager(frame, config);
                // ExecuteListCommand is only on ICommandManager2, hence the cast.
                var commands = (ICommandManager2)SystemInstances.Engine.CommandManager;
                var changeGroup = (_3S.ElreVia.Core.Commands.IListCommand)commands.GetCommand(ChangeAlarmGroupCommandGuid);

                // The group command is offered in the context menu only.
                Assert.True(changeGroup.IsVisible(true));
                Assert.False(changeGroup.IsVisible(false));
                // Subcommands follow the groups in the order they were added, so index 1 below
                // picks "Valves".
                Assert.Equal(new[] { "Motors", "Valves" }, changeGroup.Subcommands);
                commands.ExecuteListCommand(ChangeAlarmGroupCommandGuid, 1, true);
                // The toggle flips CreateAlarm of the selected instance; it starts true, as the
                // check after the undos shows.
                commands.ExecuteListCommand(ToggleCreateCommandGuid, 1, true);

                IAlarmInstance instance = config.AlarmInstanceManager.AlarmInstances.Single();
                Assert.Same(valves, instance.GetAlarmGroupInstance(project.Handle, config.MetaObject.ObjectGuid));
                Assert.False(instance.CreateAlarm);
                // One undo per command, newest first: the first reverts the toggle, the second the
                // group change.
                SystemInstances.ObjectMgr.GetUndoManager(project.Handle).Undo();
                SystemInstances.ObjectMgr.GetUndoManager(project.Handle).Undo();
                Assert.Same(motors, instance.GetAlarmGroupInstance(project.Handle, config.MetaObject.ObjectGuid));
                Assert.True(instance.CreateAlarm);
            }
        }

        [Fact]
        public void InstanceTableShowsAdaptersAndTurnsCellEditsIntoActions()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                MainWindowTests.AddDevice(project, 4102, "16A9 0001");
                AlarmConfigurationObject config = ConfigurationWithInstance(project, out AlarmGroupObject motors, out AlarmGroupObject valves);
                AlarmManagerObjectEditorView view = OpenAlarmManager(frame, config);
                // The model node behind the first row reads its columns by index.
                var node = (InstanceAlarmNodeBase)view.InstanceTable.GetModelNode(view.InstanceTable.Nodes[0]);

                // Column 0 is the variable, 1 the template adapter, 2 the group adapter.
                Assert.Equal("GVL.motor1", node.GetValue(0));
                Assert.Equal("MotorAlarms", ((IAlarmGroupTemplateAdapter)node.GetValue(1)).Name);
                Assert.Equal("Motors", ((IAlarmGroupAdapter)node.GetValue(2)).Name);
                // The template column cannot be edited in the table.
                Assert.False(node.IsEditable(1));

                node.SetValue(2, valves);
                // The node is fetched again to show that the table row itself reflects the new
                // group.
                Assert.Equal("Valves", ((IAlarmGroupAdapter)((InstanceAlarmNodeBase)view.InstanceTable.GetModelNode(view.InstanceTable.Nodes[0])).GetValue(2)).Name);

                // After its group is removed, the instance still resolves column 2, to a not-found
                // adapter rather than null.
                SystemInstances.ObjectMgr.RemoveObject(project.Handle, valves.MetaObject.ObjectGuid);
                Assert.IsType<NotFoundAlarmGroupAdapter>(node.GetValue(2));
                // Comparing "A" with "B" on column 0 gives 1 when the flag is false, so "A" sorts
                // after "B".
                Assert.Equal(1, new AlarmInstanceColumnComparer(0, false).Compare(new InstanceAlarmNodeBase(null, new FakeInstance("A")), new InstanceAlarmNodeBase(null, new FakeInstance("B"))));
            }
        }

        /// <summary>
        /// Only VariableInstance carries data; the comparer above reads nothing else.
        /// </summary>
        private class FakeInstance : IAlarmInstance
        {
            public FakeInstance(string variable) { VariableInstance = variable; }
            public string VariableInstance { get; }
            public string AlarmGroupTemplateName => null;
            public bool CreateAlarm { get; set; }
            public int UniqueId => 0;
            public IAlarmGroupTemplateObject GetAlarmGroupTemplate(int nProjectHandle, Guid alarmConfigurationGuid) => null;
            public IAlarmGroupObject GetAlarmGroupInstance(int nProjectHandle, Guid alarmConfigurationGuid) => null;
            public void SetAlarmGroupInstance(IAlarmGroupObject alarmGroup) { }
            public List<IAlarmGroupTemplateObject> GetAlarmGroupTemplateBaseDefinition(int nProjectHandle, Guid alarmConfigurationGuid) => null;
        }

        [Fact]
        public void SettingsActionsChangeOnlyTypedNewValuesAndUndoThem()
        {
            AlarmConfigurationObject config = AlarmConfigurationObjectsTests.NewConfiguration(out IProject project);
            var controller = new AlarmManagerSettingsEditorController(project.Handle, config.MetaObject.ObjectGuid);

            // No action is made for TaskActive from the value 500; null means no change.
            Assert.Null(ChangeAlarmManagerSettingsAction.CreateAction(controller, 500, ModificationAction.TaskActive));
            // A value equal to the current one gives no action either.
            Assert.Null(ChangeAlarmManagerSettingsAction.CreateAction(controller, config.StorageTaskInterval, ModificationAction.TaskInterval));
            IUndoableAction action = ChangeAlarmManagerSettingsAction.CreateAction(controller, 500, ModificationAction.TaskInterval);
            action.Redo();
            Assert.Equal(500, config.StorageTaskInterval);
            action.Undo();
            // 100 is the interval the new configuration starts with.
            Assert.Equal(100, config.StorageTaskInterval);
        }

        /// <summary>
        /// Each call goes back to the object manager, so reads see the changes made through
        /// GetToModify.
        /// </summary>
        private class Side : IObjectProvider
        {
            private readonly IProject project;
            private readonly Guid guid;
            public Side(IProject project, Guid guid) { this.project = project; this.guid = guid; }
            public IObject GetToRead() => SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid).Object;
            public IObject GetToModify() => SystemInstances.ObjectMgr.GetObjectToModify(project.Handle, guid).Object;
        }

        /// <summary>
        /// Either side may be null; a null Left stands for a node that exists on the right only.
        /// </summary>
        private class Pair : IDiffGenericNodePair
        {
            public Pair(IDiffGenericNode left, IDiffGenericNode right) { Left = left; Right = right; }
            public IDiffGenericNode Left { get; }
            public IDiffGenericNode Right { get; }
        }

        [Fact]
        public void CompareTakesOverSettingsAndInstancesIntoTheLeftConfiguration()
        {
            IProject project = AlarmConfigurationObjectsTests.NewProject();
            // The left configuration hangs at the project root and has no groups or instances.
            AlarmConfigurationObject left = AlarmConfigurationObjectsTests.Add<AlarmConfigurationObject>(project, Guid.Empty, "Left");
            AlarmConfigurationObject right = ConfigurationWithInstance(project, out AlarmGroupObject _, out AlarmGroupObject _);
            right.StorageTaskPriority = 7;
            var provider = new AlarmConfigurationDiffContentProvider(new Side(project, left.MetaObject.ObjectGuid), new Side(project, right.MetaObject.ObjectGuid));
            var viewer = (HostGenericDiffView)ComponentManager.Singleton.CreateInstance<IDiffGenericEmbeddedViewer>(TypeGuidAttribute.FromType(typeof(HostGenericDiffView)).Guid);
            viewer.Initialize(provider, false, false, false, "left", "right");

            // The priority node is the single child of the third child of the root's last child; a
            // change to the tree layout breaks this path.
            IDiffGenericNode Priority(IDiffGenericNode tree) => tree.Children.Last().Children[2].Children.Single();
            var settings = new Pair(Priority(viewer.LeftTree), Priority(viewer.RightTree));
            Assert.True(provider.CanAcceptSingle(settings));
            provider.AcceptSingle(settings);
            // With Left null, the instance node is taken over as a new block on the left.
            var instance = new Pair(null, viewer.RightTree.Children[1].Children[1]);
            Assert.True(provider.CanAcceptBlock(instance));
            // The first child under the same node is not a block that can be taken over.
            Assert.False(provider.CanAcceptBlock(new Pair(null, viewer.RightTree.Children[1].Children[0])));
            // ToList enumerates the returned sequence, so any work deferred in it runs here.
            provider.AcceptBlock(instance).ToList();
            // The asserted values are checked only after Finish.
            provider.Finish(true);

            Assert.Equal(7, left.StorageTaskPriority);
            Assert.Equal("GVL.motor1", left.AlarmInstanceManager.AlarmInstances.Single().VariableInstance);
        }

        private class Listener : IAlarmGroupObjectEditorViewListener
        {
            /// <summary>
            /// Each callback records a name and its value; operators print through ToString, so
            /// Less shows as "&lt;".
            /// </summary>
            public List<string> Calls = new List<string>();
            public void ObservedExpressionChanged(ObservationType t, string s) => Calls.Add("expression " + s);
            public void LowerBoundOperatorChanged(ObservationType t, OperatorAdapter o) => Calls.Add("lower " + o);
            public void LowerBoundExpressionChanged(ObservationType t, string s) => Calls.Add("lower " + s);
            public void UpperBoundOperatorChanged(ObservationType t, OperatorAdapter o) => Calls.Add("upper " + o);
            public void UpperBoundExpressionChanged(ObservationType t, string s) => Calls.Add("upper " + s);
            public void HysteresisExpressionChanged(ObservationType t, string s) => Calls.Add("hysteresis " + s);
        }

        [Fact]
        public void DetailViewReportsUserEditsButNotWhatTheControllerShows()
        {
            var listener = new Listener();
            using (var view = new AreaDetailView { AlarmGroupObjectEditorViewListener = listener, ObservationType = ObservationType.InsideRange })
            {
                // No project, application or scope is given, so only the bare controls are set up.
                view.InitializeIntellisenseNumericObservation(0, Guid.Empty, null, null, null);
                // The upper list holds only Less, so index 0 of its combo box is "<".
                view.SetSupportedOperators(null, new[] { OperatorAdapter.Less, OperatorAdapter.LessOrEqual }, new[] { OperatorAdapter.Less });

                // These two calls stand for the controller showing values and must not reach the
                // listener.
                view.ObservedExpressionChanged("rTemp");
                view.LowerBoundOperatorChanged(ObservationType.InsideRange, OperatorAdapter.LessOrEqual);
                // Typing in the text box and picking in the combo box are user edits and are
                // reported.
                view.TextBoxLowerBoundExpression.Text = "10";
                ((ComboBox)view.ComboBoxUpperBoundOperator).SelectedIndex = 0;

                // Exactly the two user edits arrive, in the order made.
                Assert.Equal(new[] { "lower 10", "upper <" }, listener.Calls);
                // The controller's operator is shown even though it was not reported.
                Assert.Equal(OperatorAdapter.LessOrEqual, ((ComboBox)view.ComboBoxLowerBoundOperator).SelectedItem);
            }
        }

        [Fact]
        public void TextListAdapterKeepsTheMessageTextsOfTheAlarmIds()
        {
            IProject project = AlarmConfigurationObjectsTests.NewProject();
            Guid guid = SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), new TextListObject(), "AlarmTexts", -1);
            var adapter = new DefaultTextListAdapter((ITextListObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid).Object);

            // A second AddId with the same id is refused.
            Assert.True(adapter.AddId("1"));
            Assert.False(adapter.AddId("1"));
            // SetText on an id that does not exist yet adds it as a row.
            adapter.SetText("2", "Overheat");
            // After renaming "1" to "3" and removing "3", only row "2" is left, so the count is 1.
            Assert.True(adapter.RenameId("1", "3"));
            Assert.True(adapter.RemoveId("3"));

            Assert.Equal("Overheat", adapter.GetText("2").Text);
            // A missing id gives a non-existing row object rather than null.
            Assert.IsType<NonExistingTextListRow>(adapter.GetText("3"));
            Assert.Equal(1, ((ITextListObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid).Object).Count);
        }
        [Fact]
        public void AlarmGroupEditorAddsAlarmsAndKeepsTheirMessagesInTheGroupsTextListForTheBootApplication()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                MainWindowTests.AddDevice(project, 4102, "16A9 0001");
                AlarmConfigurationObject config = AlarmConfigurationObjectsTests.Add<AlarmConfigurationObject>(project, project.ActiveApplication, "AlarmConfiguration");
                AlarmGroupObject group = AlarmConfigurationObjectsTests.Add<AlarmGroupObject>(project, config.MetaObject.ObjectGuid, "Motors");
                frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, group.MetaObject.ObjectGuid));
                var view = Assert.IsType<_3S.ElreVia.AlarmConfigurationEditors.AlarmGroup.AlarmGroupObjectEditorView>(frame.EditorViewInFront);
                frame.Show();

                view.AddAlarm();
                // The expression is set through the detail view's text box, as a user would type
                // it.
                view.ChangeDetail.TextBoxExpression.Text = "bOverheat";
                view.SetMessage("Motor overheated");

                var alarm = (Alarm)group.Alarms.Single();
                Assert.Equal("bOverheat", alarm.Observation.Expression);
                // The group's text list is named after the group plus "Messages".
                Assert.Equal("MotorsMessages", group.TextListName);
                var texts = (ITextListObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, SystemInstances.ObjectMgr.GetAllObjects(project.Handle, "MotorsMessages").Single()).Object;
                Assert.Equal("Motor overheated", texts.GetTextListRowAt(0).Default);
                // The first alarm added gets message id "1", the key of its text in the list.
                Assert.Equal("1", alarm.GetMessageID(1));

                var files = new List<TextListDownloadBase.MemoryDataFile>();
                // The collector gathers one file per text list of the application; this
                // application has one.
                new TextListDownloadFilesCollector(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, project.ActiveApplication)).CollectTextListDownloadFiles(new List<string>(), files);
                // The stream is rewound so ReadToEnd starts at the first byte.
                files.Single().Stream.Position = 0;
                Assert.Equal("MotorsMessages.txt", files.Single().FileName);
                // Each line is the id, a semicolon and the default text, ended by a newline.
                Assert.Equal("1;Motor overheated" + Environment.NewLine, new StreamReader(files.Single().Stream).ReadToEnd());
            }
        }
        [Fact]
        public void GroupCompareViewerTakesOverTheDeactivationOfTheRightGroup()
        {
            IProject project = AlarmConfigurationObjectsTests.NewProject();
            AlarmConfigurationObject config = AlarmConfigurationObjectsTests.Add<AlarmConfigurationObject>(project, project.ActiveApplication, "AlarmConfiguration");
            AlarmGroupObject left = AlarmConfigurationObjectsTests.Add<AlarmGroupObject>(project, config.MetaObject.ObjectGuid, "Left");
            AlarmGroupObject right = AlarmConfigurationObjectsTests.Add<AlarmGroupObject>(project, config.MetaObject.ObjectGuid, "Right");
            right.Deactivation = "bMaintenance";
            var factory = ComponentManager.Singleton.CreateInstance<IEmbeddedDiffViewerFactory>(new Guid("{7CF6668D-9079-4399-9105-0EAFD20D4886}"));
            // The factory takes alarm groups but not alarm classes.
            Assert.True(factory.AcceptsObjectType(typeof(AlarmGroupObject), null));
            Assert.False(factory.AcceptsObjectType(typeof(AlarmClassObject), null));

            // The viewer is built for the trees only; the take-over goes through a separate
            // provider on the same two objects.
            var viewer = (HostGenericDiffView)factory.Create(project.Handle, left.MetaObject.ObjectGuid, project.Handle, right.MetaObject.ObjectGuid, false, false, false, "left", "right");
            var provider = new AlarmGroupDiffContentProvider(project.Handle, left.MetaObject.ObjectGuid, project.Handle, right.MetaObject.ObjectGuid);
            // The first child of each tree holds the deactivation expression.
            provider.AcceptSingle(new Pair(viewer.LeftTree.Children[0], viewer.RightTree.Children[0]));
            provider.Finish(true);

            Assert.Equal("bMaintenance", left.Deactivation);
            // The parent pair of a left child has the left root as its Left.
            Assert.Same(viewer.LeftTree, viewer.GetParentNode(viewer.LeftTree.Children[0]).Left);
        }

        private class FileLimitContext : _3S.ElreVia.RuntimeStorage.IFileLimitDiffGenericSnippetContext
        {
            /// <summary>
            /// A null limit is enough here; the tests look only at the shape of the trees.
            /// </summary>
            public _3S.ElreVia.RuntimeStorage.IFileLimit FileLimit => null;
        }

        [Fact]
        public void FileLimitRootsAreTakenOverWholeAndOtherNodesOnlyByValue()
        {
            var provider = ComponentManager.Singleton.CreateInstance<IDiffGenericSnippetProvider>(new Guid("{C4E325A6-D497-4B80-9E70-BBF0AB58B06B}"));
            IDiffGenericNode left = provider.GetTree(null, new FileLimitContext());
            IDiffGenericNode right = provider.GetTree(null, new FileLimitContext());

            // Two roots are taken over whole.
            Assert.True(provider.CanAcceptSingle(new Pair(left, right)));
            // A root with no counterpart on the right cannot be accepted.
            Assert.False(provider.CanAcceptSingle(new Pair(left, null)));
            // Static nodes carry no value and are not accepted either.
            Assert.False(provider.CanAcceptSingle(new Pair(new AlarmConfigMainStaticDiffNode("a"), new AlarmConfigMainStaticDiffNode("b"))));
            // Nothing has been accepted yet, so the provider is not dirty.
            Assert.False(provider.IsDirty());
        }
    }
}
