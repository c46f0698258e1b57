/*
 * Tests for the host's system instances that trim the customize dialogs, watch for visualisation
 * dialogs and hide the EtherCAT master editor's mailbox panel, followed by the stub panel,
 * commands and master editor they work against. Each test starts the host. Some tests create a
 * system instance through the component manager and read its private timer by reflection; others
 * pump the message loop so that timer ticks and view changes take effect. The timer's Enabled flag
 * shows whether the instance is watching, so the assertions sample it during a command, after it,
 * and as different editors come to the front.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Host;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Parts 034 and 035: the system instances that trim the host's customize dialogs, the
    /// visualisation editor's dialogs and the EtherCAT master editor.
    /// </summary>
    public class GMCustomizationTests
    {
        /// <summary>
        /// These identify the two system instances under test; TimerOf and the command panel test
        /// create them through the component manager.
        /// </summary>
        private static readonly Guid CustomizationDialog = new Guid("{41118FE8-02DB-45AF-9706-985449A4F56F}");
        private static readonly Guid CustomizationDialogVisualization = new Guid("{D170FB3D-A7D3-4310-8D9D-C69D47E35BEB}");

        /// <summary>
        /// Returns the Timer stored in the named private instance field of the created instance,
        /// read by reflection with the non-public instance binding flags.
        /// </summary>
        private static Timer TimerOf(Guid systemInstance, string field)
        {
            object instance = ComponentManager.Singleton.CreateInstance(systemInstance);
            return (Timer)instance.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance);
        }

        /// <summary>
        /// Calls DoEvents and then sleeps 10 ms until the time is up, so Windows Forms timers and
        /// pending messages run on the test thread. For example, Pump(300) makes about 30 passes.
        /// </summary>
        private static void Pump(int milliseconds)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
        }

        [Fact]
        public void CustomizeDialogIsWatchedForOnlyWhileTheCustomizeCommandRuns()
        {
            using (MainWindowTests.StartHost())
            {
                Timer timer = TimerOf(CustomizationDialog, "timer");
                var commands = (ICommandManager2)SystemInstances.Engine.CommandManager;
                bool watchedWhileRunning = false;
                // ExecuteBatch invokes this hook while the customize command is still running, so
                // it records the timer's state at that moment.
                CustomizeCommand.Running = () => watchedWhileRunning = timer.Enabled;

                commands.ExecuteCommand(GMProgrammerGuidDefine.CUSTOMIZECOMMAND, new string[0]);

                Assert.True(watchedWhileRunning);
                // The timer must be off again once the command returns, and running a different
                // command (the guide) must leave it off.
                Assert.False(timer.Enabled);
                commands.ExecuteCommand(GMProgrammerGuidDefine.COMMANDINTRODUCTIONGUIDE, new string[0]);
                Assert.False(timer.Enabled);
            }
        }

        [Fact]
        public void HiddenCategoriesAndTheListedCommandsOfASelectedCategoryLeaveACommandPanel()
        {
            using (MainWindowTests.StartHost())
            {
                var commands = (ICommandManager5)SystemInstances.Engine.CommandManager;
                string hidden = commands.GetCategory(GMProgrammerGuidDefine.CATEGORYSTATICANALYSIS).Text;
                string gm = commands.GetCategory(GMProgrammerGuidDefine.GMCATEGORY).Text;
                string guide = commands.GetCommandContextlessName(GMProgrammerGuidDefine.COMMANDINTRODUCTIONGUIDE);
                var panel = new CommandPanel();
                panel.Categories.Nodes.Add(new TreeTableViewNode(hidden));
                panel.Categories.Nodes.Add(new TreeTableViewNode(gm));
                panel.Commands.Nodes.Add(new TreeTableViewNode(new IconLabelTreeTableViewCellData(0, guide)));
                panel.Commands.Nodes.Add(new TreeTableViewNode(new IconLabelTreeTableViewCellData(0, "Options")));
                object customizer = ComponentManager.Singleton.CreateInstance(CustomizationDialog);

                // The private method is invoked twice to show that a second pass removes nothing
                // more and does not subscribe a second selection handler.
                MethodInfo customize = customizer.GetType().GetMethod("CustomizeCommandPanel", BindingFlags.NonPublic | BindingFlags.Instance);
                customize.Invoke(customizer, new object[] { panel });
                customize.Invoke(customizer, new object[] { panel });

                // Only the static analysis category is removed. A single SelectionChanged handler
                // shows that the repeated call did not subscribe again.
                Assert.Equal(new object[] { gm }, panel.Categories.Nodes.Select(n => n.CellValues[0]));
                Assert.Equal(1, panel.SelectionWatchers);
                // Selecting the category and raising the event lets the subscribed handler prune
                // the commands list: the guide command goes and Options stays.
                panel.Categories.SelectedNodes.Add(panel.Categories.Nodes[0]);
                panel.RaiseSelectionChanged();
                Assert.Equal(new object[] { "Options" }, panel.Commands.Nodes.Select(n => ((IconLabelTreeTableViewCellData)n.CellValues[0]).Label));
            }
        }

        [Fact]
        public void MailboxPanelOfTheEtherCATMasterEditorInFrontCannotBeShown()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                Pump(300);
                var editor = (MasterEditorView)frame.OpenView(MasterEditorViewFactory.Guid, null);
                // The pump after opening gives the timer ticks time to reach the editor that is
                // now in front.
                Pump(600);

                // Visible is read right after being set back to true, with no pumping in between.
                editor.Mailbox.Visible = false;
                editor.Mailbox.Visible = true;

                Assert.False(editor.Mailbox.Visible);

                // A master editor whose controls lack that path is passed over by the ticks.
                editor.Controls.Clear();
                // Ticks keep running while the editor has no controls left.
                Pump(600);
            }
        }

        [Fact]
        public void VisualisationDialogsAreWatchedForOnlyWhileAVisualisationEditorIsInFront()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                frame.Show();
                Pump(300);
                Timer timer = TimerOf(CustomizationDialogVisualization, "visuTimer");

                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                // Opening a visualisation object in the frame puts a visualisation editor in
                // front, which must switch the timer on within about 100 ms of pumping.
                Guid visualisation = SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), new HostVisualObject(), "Visualization", -1);
                frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, visualisation));
                Pump(100);
                Assert.True(timer.Enabled);

                // Bringing the master editor to the front must switch the timer off.
                frame.OpenView(MasterEditorViewFactory.Guid, null);
                Pump(100);
                Assert.False(timer.Enabled);
            }
        }
    }

    /// <summary>
    /// A command panel of the host's customize dialogs: the categories, the commands of the
    /// selected category and the selection event.
    /// </summary>
    public class CommandPanel : UserControl
    {
        private readonly TreeTableView _categoriesTreeTableView = new TreeTableView { Name = "_categoriesTreeTableView" };

        /// <summary>
        /// Both tree views become direct children of the panel, categories first, under the names
        /// given in their initializers.
        /// </summary>
        public CommandPanel()
        {
            Name = "_keyboardCommandPanel";
            Controls.Add(_categoriesTreeTableView);
            Controls.Add(Commands);
        }

        public event EventHandler SelectionChanged;

        public TreeTableView Categories => _categoriesTreeTableView;

        public TreeTableView Commands { get; } = new TreeTableView { Name = "_commandsTreeTableView" };

        public void RaiseSelectionChanged() => SelectionChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Counts the handlers subscribed to SelectionChanged. The test reads it only after the
        /// customizer has subscribed.
        /// </summary>
        public int SelectionWatchers => SelectionChanged.GetInvocationList().Length;
    }

    [TypeGuid("{A8F489B6-40A2-46C5-8ED4-971E50982C84}")]
    public class StaticAnalysisCategory : ICommandCategory
    {
        public string Text => "Static Analysis";

        public string Description => Text;
    }

    /// <summary>
    /// Every stub command falls in the static analysis category, is enabled and visible in any
    /// menu, and has no icons. Its description and tool tip repeat its name, and ExecuteBatch does
    /// nothing unless a subclass overrides it.
    /// </summary>
    public abstract class HostCommand : ICommand
    {
        public Guid Category => GMProgrammerGuidDefine.CATEGORYSTATICANALYSIS;

        public abstract string Name { get; }

        public string Description => Name;

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new string[0];

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments() => new string[0];

        public virtual void ExecuteBatch(string[] arguments)
        {
        }

        public bool IsVisible(bool bContextMenu) => true;
    }

    [TypeGuid("{3364ABB5-00ED-4E38-8F09-4F22F221DB2E}")]
    public class CustomizeCommand : HostCommand
    {
        /// <summary>
        /// Static hook that ExecuteBatch calls when it is set. While it is null, executing the
        /// command does nothing.
        /// </summary>
        internal static Action Running;

        public override string Name => "Customize";

        public override void ExecuteBatch(string[] arguments) => Running?.Invoke();
    }

    [TypeGuid("{C6ABA7A5-DDBE-4997-A191-20A8A087FDAB}")]
    public class IntroductionGuideCommand : HostCommand
    {
        public override string Name => "Introduction Guide";
    }

    /// <summary>
    /// The device editor of an EtherCAT master, with its mailbox panel at the depth the host's
    /// editor has it.
    /// </summary>
    public class MasterEditorView : TestEditorView, IEditorView
    {
        /// <summary>
        /// Nests five panels and places Mailbox inside the innermost one, so Mailbox sits six
        /// levels below the view.
        /// </summary>
        public MasterEditorView()
        {
            Control parent = this;
            for (int i = 0; i < 5; i++)
            {
                var child = new Panel();
                parent.Controls.Add(child);
                parent = child;
            }
            parent.Controls.Add(Mailbox);
        }

        /// <summary>
        /// Hides the base Caption. Because the class lists IEditorView again, any Caption member of
        /// that interface maps to this one.
        /// </summary>
        public new string Caption => "EtherCAT_Master";

        public Panel Mailbox { get; } = new Panel { Name = "_panelMailbox" };
    }

    [TypeGuid("{7D2C4F0E-9A85-4E3B-8C61-2F5B0A9E7D14}")]
    public class MasterEditorViewFactory : IViewFactory
    {
        /// <summary>
        /// Holds the same value as the TypeGuid attribute, and the tests pass it to OpenView.
        /// </summary>
        public static readonly Guid Guid = new Guid("{7D2C4F0E-9A85-4E3B-8C61-2F5B0A9E7D14}");

        public string Name => "EtherCAT master";

        public string Description => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        /// <summary>
        /// Builds a new view on each call.
        /// </summary>
        public IView Create() => new MasterEditorView();
    }
}
