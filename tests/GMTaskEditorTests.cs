/*
 * These tests drive the GM task editor inside a started host. Each test builds a project, either
 * through OpenTask or through the menu's project wizard, and opens a task object in the main
 * frame. It then changes a control and checks both the editor and the object read back from the
 * object manager. Commits are observed through the object manager's ObjectModified event, filtered
 * on the task's guid. The last tests exercise the print painter's line list, the factory
 * selector's rewrite of a factory list, and the task object factory's defaults and base name.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
using _3S.ElreVia.TaskConfig;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMTaskEditor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMTaskEditorTests
    {
        /// <summary>
        /// A GM project whose task configuration holds the task in the given folder, then the
        /// task opened from the project tree of the main window.
        /// </summary>
        private static GMTaskEditor OpenTask(GMMainForm frame, string folderName, out IProject project, out Guid task)
        {
            project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            // The controller id makes AddDevice add a root controller and set
            // project.ActiveApplication, which the next line uses as the parent of the task
            // configuration.
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            Guid taskConfig = SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), ComponentManager.Singleton.CreateInstance<IObject>(GMProgrammerGuidDefine.GUIDTASKCONFIGOBJECT), "Task Configuration", -1);
            // The folder name decides how the editor treats the task: the test for "1_Motion" and
            // "3_System" shows it changes TaskType, priority bounds and which tools are enabled.
            Assert.True(GMCommonUtil.CreateFolder(project.Handle, taskConfig, folderName, out Guid folder));
            // The task gets priority 7, a cyclic interval of 4000 µs and two calls in the order
            // PLC_PRG then Axis_PRG. Later asserts on row order, moving and removing depend on
            // that order.
            Assert.True(GMCommonUtil.CreateTask(project.Handle, folder, 7, KindOfTask.Cyclic, "4000", "µs", string.Empty, new[] { "PLC_PRG", "Axis_PRG" }, "UserTask01", out task));

            frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, task));
            // Fails the test unless the view brought to front by OpenObject is a GMTaskEditor, so
            // a wrong editor factory shows up here.
            return Assert.IsType<GMTaskEditor>(frame.EditorViewInFront);
        }

        /// <summary>
        /// Controls.Find with true searches all nested controls; Single throws on zero or several
        /// matches, so a renamed or duplicated control name fails the test.
        /// </summary>
        private static T Find<T>(Control editor, string name) where T : Control => (T)editor.Controls.Find(name, true).Single();

        /// <summary>
        /// Reads the task from the object manager rather than from the editor, so asserts see only
        /// what was actually committed.
        /// </summary>
        private static ITaskObject Stored(IProject project, Guid task) => (ITaskObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, task).Object;

        [Fact]
        public void TaskOpensInTheGMEditorAndAnEditedPriorityIsCommitted()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMTaskEditor editor = OpenTask(frame, "2_User", out IProject project, out Guid task);
                Assert.Equal(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.TASK_KIND_USER, editor.txtTaskType.Text);
                Assert.Equal(new[] { "PLC_PRG", "Axis_PRG" }, Find<DataGridView>(editor, "dgvPous").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                NumericUpDown priority = Find<NumericUpDown>(editor, "nudPriority");
                // In the user folder the priority is bounded 7 to 15, and the text shows the 7 the
                // task was created with.
                Assert.Equal(new object[] { 7m, 15m, "7" }, new object[] { priority.Minimum, priority.Maximum, priority.Text });
                bool committed = false;
                // The handler stays subscribed for the rest of the test; |= keeps the flag true
                // once this task was modified, even if later events concern other objects.
                SystemInstances.ObjectMgr.ObjectModified += (s, e) => committed |= e.ObjectGuid == task;
                priority.Text = "12";
                // Setting Text alone does not change Value; NumericUpDown validates its edit text
                // on losing focus. OnLostFocus is protected, so it is invoked by reflection to
                // make the control take 12 and the editor commit it.
                typeof(Control).GetMethod("OnLostFocus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(priority, new object[] { EventArgs.Empty });

                Assert.True(committed);
                // The stored priority is a string, so "12" rather than 12m is compared.
                Assert.Equal("12", Stored(project, task).Priority);
            }
        }

        [Fact]
        public void TheWizardsMotionTaskOpensWithoutAnErrorAndEveryKindOfTaskShowsItsKind()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0007");
                IMetaObject motionTask = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.MotionTask);
                frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, motionTask.ObjectGuid));
                Assert.IsType<GMTaskEditor>(frame.EditorViewInFront);
                // Opening the wizard's motion task must log no message of Error severity in the
                // host category.
                Assert.DoesNotContain(SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance), m => m.Severity == Severity.Error);

                Guid user = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.UserFolder).ObjectGuid;
                foreach (KindOfTask kind in new[] { KindOfTask.Status, KindOfTask.Freewheeling })
                {
                    // Each task is named from its kind, giving "StatusTask" and
                    // "FreewheelingTask", with empty interval fields and no calls.
                    Assert.True(GMCommonUtil.CreateTask(project.Handle, user, 7, kind, string.Empty, string.Empty, string.Empty, new string[0], kind + "Task", out Guid task));
                    frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, task));
                    Assert.Equal(kind == KindOfTask.Status ? 2 : 3, ((GMTaskEditor)frame.EditorViewInFront).cmbType.SelectedIndex);
                }
            }
        }

        [Fact]
        public void AStatusOrEventTasksVariableAndTheMotionTasksIntervalAreShownAgainOnReopen()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0007");
                // Closing every view of the stub first makes OpenObject build a new editor that
                // loads from the stored object, instead of bringing the existing editor to front.
                GMTaskEditor Reopen(Guid task)
                {
                    IMetaObjectStub stub = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, task);
                    Array.ForEach(frame.GetEditorViews(stub), frame.CloseView);
                    frame.OpenObject(stub);
                    return (GMTaskEditor)frame.EditorViewInFront;
                }

                Guid user = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.UserFolder).ObjectGuid;
                Assert.True(GMCommonUtil.CreateTask(project.Handle, user, 7, KindOfTask.Cyclic, "4000", "µs", string.Empty, new string[0], "UserTaskA", out Guid userTask));
                foreach (string field in new[] { "txtStatus", "txtEvent" })
                {
                    GMTaskEditor editor = Reopen(userTask);
                    // Index 2 selects the status variable field and index 1 the event field; the
                    // typed text is then expected back after a reopen with no explicit commit
                    // step.
                    editor.cmbType.SelectedIndex = field == "txtStatus" ? 2 : 1;
                    Find<TextBox>(editor, field).Text = "GVL.bTrig";
                    // The inner Reopen closes the editor that was just edited before reading the
                    // field from a fresh one.
                    Assert.Equal("GVL.bTrig", Find<TextBox>(Reopen(userTask), field).Text);
                }

                Guid motionTask = GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.MotionTask).ObjectGuid;
                // The wizard's motion task is expected to show an interval of 1ms.
                Assert.Equal("1ms", Find<ComboBox>(Reopen(motionTask), "cmbCyclic").Text);
            }
        }

        [Fact]
        public void TheFolderFixesPriorityKindAndCallTools()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMTaskEditor motion = OpenTask(frame, "1_Motion", out IProject _, out Guid _);
                Assert.Equal(GMProgrammerDefine.TaskDefault.TaskTask, motion.TaskType);
                Assert.False(Find<NumericUpDown>(motion, "nudPriority").Enabled);
                Assert.False(motion.cmbType.Enabled);

                GMTaskEditor system = OpenTask(frame, "3_System", out IProject _, out Guid _);
                Assert.Equal(GMProgrammerDefine.TaskDefault.TaskSystem, system.TaskType);
                Assert.False(Find<ToolStrip>(system, "toolStrip1").Items["toolAddCall"].Enabled);
                // The system folder allows priorities up to 30, against 15 in the user folder.
                Assert.Equal(30m, Find<NumericUpDown>(system, "nudPriority").Maximum);
            }
        }

        [Fact]
        public void AnEditedCallCommentAndAMovedCallAreCommitted()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMTaskEditor editor = OpenTask(frame, "2_User", out IProject project, out Guid task);
                int commits = 0;
                SystemInstances.ObjectMgr.ObjectModified += (s, e) => commits += e.ObjectGuid == task ? 1 : 0;
                DataGridView calls = Find<DataGridView>(editor, "dgvPous");

                frame.Show();
                calls.CurrentCell = calls.Rows[0].Cells[1];
                calls.BeginEdit(false);
                calls.EditingControl.Text = "main program";
                calls.EndEdit();
                // DoEvents runs queued window messages so that a commit raised after EndEdit is
                // counted; exactly one commit is expected.
                Application.DoEvents();
                Assert.Equal(1, commits);
                Assert.Equal("main program", Stored(project, task).POUs[0].Comment);

                calls.Rows[0].Selected = true;
                // Moving the selected first row down swaps the two calls in both the stored task
                // and the grid.
                Find<ToolStrip>(editor, "toolStrip1").Items["toolMoveDown"].PerformClick();
                Assert.Equal(new[] { "Axis_PRG", "PLC_PRG" }, Stored(project, task).POUs.Select(p => p.Name));
                Assert.Equal(new[] { "Axis_PRG", "PLC_PRG" }, calls.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            }
        }

        [Fact]
        public void ARemovedCallLeavesTheCallList()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMTaskEditor editor = OpenTask(frame, "2_User", out IProject project, out Guid task);
                DataGridView calls = Find<DataGridView>(editor, "dgvPous");

                calls.Rows[0].Selected = true;
                // Removing the selected first row leaves only Axis_PRG.
                Find<ToolStrip>(editor, "toolStrip1").Items["toolRemoveCall"].PerformClick();
                Assert.Equal(new[] { "Axis_PRG" }, Stored(project, task).POUs.Select(p => p.Name));
                Assert.Equal(new[] { "Axis_PRG" }, calls.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            }
        }

        [Fact]
        public void PrintoutOfAUserTaskHoldsTypePriorityAndInterval()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                GMTaskEditor editor = OpenTask(frame, "2_User", out IProject _, out Guid _);

                var painter = (GMTaskPrintPainter)editor.CreatePrintPainter(0, 0);

                // alLines is a private field of the painter, read by reflection to count the
                // printed lines.
                var lines = (ArrayList)typeof(GMTaskPrintPainter).GetField("alLines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(painter);
                // Task type, priority, kind, interval, watchdog off and the two calls.
                Assert.Equal(7, lines.Count);
            }
        }

        [Fact]
        public void SelectorReplacesTheStockTaskEditorOnlyForTasks()
        {
            var selector = new GMTaskEditorViewFactorySelector();
            Guid own = TypeGuidAttribute.FromType(typeof(GMTaskEditorViewFactory)).Guid;

            var forTask = new System.Collections.Generic.List<Guid> { GMProgrammerGuidDefine.GUIDTASKEDITORFACTORY };
            // For ITaskObject the selector replaces the stock task editor factory guid with its
            // own factory's type guid.
            selector.EditEditorViewFactoryList(forTask, typeof(ITaskObject), new Type[0]);
            Assert.Equal(new[] { own }, forTask);

            var other = new System.Collections.Generic.List<Guid> { GMProgrammerGuidDefine.GUIDTASKEDITORFACTORY };
            // For any other object type the list is left as it was.
            selector.EditEditorViewFactoryList(other, typeof(TestObject), new Type[0]);
            Assert.Equal(new[] { GMProgrammerGuidDefine.GUIDTASKEDITORFACTORY }, other);
        }

        [Fact]
        public void TaskFactoryMakesACyclicUserTaskUnderATaskConfigurationWithTheFirstFreeName()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                OpenTask(frame, "2_User", out IProject project, out Guid task);
                var factory = ComponentManager.Singleton.CreateInstance<GMTaskObjectFactory>(new Guid("{A8910DB9-5793-447D-93A0-39233A039346}"));

                var created = (ITaskObject)factory.Create();
                // A new task gets the same defaults OpenTask used: cyclic, priority "7", 4000 µs.
                Assert.Equal(new object[] { KindOfTask.Cyclic, "7", "4000", "µs" }, new object[] { created.KindOf, created.Priority, created.Interval, created.IntervalUnit });
                Guid taskConfig = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, task).ParentObjectGuid;
                Assert.True(factory.AcceptsParentObject(SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, taskConfig).Object));
                // A task itself is not an accepted parent, only the task configuration is.
                Assert.False(factory.AcceptsParentObject(Stored(project, task)));
                // UserTask01 already exists from OpenTask, so the first free base name is
                // UserTask02.
                Assert.Equal("UserTask02", factory.ObjectBaseName);
            }
        }
    }
}
