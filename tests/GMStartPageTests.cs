using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Host;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMStartPage;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMStartPageTests
    {
        private static StartPageView OpenStartPage(GMMainForm frame)
        {
            frame.Show();
            StartPageViewFactory.ShowViewFactory();
            Application.DoEvents();
            // ShowViewFactory only queues the view, so messages are pumped before the active view
            // is read.
            return Assert.IsType<StartPageView>(frame.ActiveView);
        }

        /// <summary>
        /// The lookup searches child controls too, and Single fails if the name is missing or
        /// occurs twice.
        /// </summary>
        private static T Find<T>(Control view, string name) where T : Control => (T)view.Controls.Find(name, true).Single();

        /// <summary>
        /// The On... handlers are protected, so they are called by reflection; the exact EventArgs
        /// type picks the overload.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        /// <summary>
        /// Only the label's first link is clicked.
        /// </summary>
        private static void ClickLink(LinkLabel link) => Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));

        /// <summary>
        /// Row panels are the unnamed ones, ordered by Top so that index 0 is the top row. Inside a
        /// row, control 0 removes it, 1 pins it and 3 opens its project.
        /// </summary>
        private static Panel[] Rows(StartPageView view) => Find<Panel>(view, "rcentProjectsPanel").Controls.OfType<Panel>().Where(p => p.Name == string.Empty).OrderBy(p => p.Top).ToArray();

        private static string[] Errors() => SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Where(m => m.Severity == _3S.ElreVia.Core.Messages.Severity.Error).Select(m => m.Text).ToArray();

        [Fact]
        public void StartPageCommandInTheViewMenuOpensTheStartPage()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                var view = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "View");
                view.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Start Page").PerformClick();

                Assert.Equal(Resources.StartPageViewName, Assert.IsType<StartPageView>(frame.ActiveView).Caption);
            }
        }

        [Theory]
        [InlineData(StartPageViewHelper.AtStartup2.ShowStartPage, 1)]
        [InlineData(StartPageViewHelper.AtStartup2.None, 0)]
        public void StartPageOpensWhenTheUIIsReadyOnlyIfTheStartupOptionAsksForIt(StartPageViewHelper.AtStartup2 atStartup, int views)
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // The option must be set before Show, because the page opens once the form is
                // shown and its messages have run.
                OptionsHelper.AtStartup = atStartup;

                frame.Show();
                Application.DoEvents();

                Assert.Equal(views, frame.GetViews(StartPageViewFactory.Guid).Length);
            }
        }

        [Fact]
        public void CheckBoxesSetTheStartupOptionsAndTheCloseOptionDecidesWhetherALoadedProjectClosesThePage()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                StartPageView view = OpenStartPage(frame);
                CheckBox showOnStartup = Find<CheckBox>(view, "showPageOnStartupCheckBox");
                CheckBox closeAfterLoad = Find<CheckBox>(view, "closePageAfterProjectLoadCheckBox");
                // The show-on-startup box starts checked.
                Assert.True(showOnStartup.Checked);

                showOnStartup.Checked = false;
                closeAfterLoad.Checked = false;
                SystemInstances.Engine.Projects.CreateProject("Kept.project", true);

                Assert.NotEqual(StartPageViewHelper.AtStartup2.ShowStartPage, StartPageViewHelper.GetEffectiveAtStartup());
                // With close-after-load off, loading a project leaves the same page open.
                Assert.Same(view, frame.GetViews(StartPageViewFactory.Guid).Single());

                closeAfterLoad.Checked = true;
                SystemInstances.Engine.Projects.CreateProject("Closes.project", true);

                // With close-after-load on, the next load closes the page.
                Assert.Empty(frame.GetViews(StartPageViewFactory.Guid));
            }
        }

        [Fact]
        public void StartupChoiceAndRecentProjectsAreKeptWhenTheProgramEndsForTheNextStart()
        {
            string project = Path.Combine(Path.GetTempPath(), "Kept.project");
            try
            {
                using (GMMainForm frame = MainWindowTests.StartHost())
                {
                    Find<CheckBox>(OpenStartPage(frame), "showPageOnStartupCheckBox").Checked = false;
                    SystemInstances.Engine.Projects.CreateProject(project, true);
                    // The options and the recent list are saved by the engine shutdown, not by
                    // disposing the frame.
                    SystemInstances.Engine.Shutdown();
                }
                using (GMMainForm frame = MainWindowTests.StartHost())
                {
                    frame.Show();
                    Application.DoEvents();

                    Assert.Empty(frame.GetViews(StartPageViewFactory.Guid));
                    // The second host reads the kept path back as recent entry 0.
                    Assert.Equal(project, StartPageView.PickListServiceInstance.GetPath(0));
                }
            }
            finally
            {
                // Removing the app data folder resets the options and recent list for the tests
                // that follow.
                Directory.Delete(MainWindowTests.AppData, true);
            }
        }

        [Fact]
        public void NewProjectLinkCreatesAProject()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                StartPageView view = OpenStartPage(frame);

                // The dialog answers are queued before the click, because the link opens the
                // new-project dialogs modally.
                MainWindowTests.AnswerTheNewProjectDialogs("Machine");
                ClickLink(Find<LinkLabel>(view, "newProjectLinkLabel"));
                Assert.NotNull(SystemInstances.Engine.Projects.PrimaryProject);
                // Close-after-load is on by default, so the new project closes the page.
                Assert.Empty(frame.GetViews(StartPageViewFactory.Guid));
            }
        }

        [Fact]
        public void RecentProjectRowsOpenPinAndRemoveTheirProjectAndDropAMissingFile()
        {
            string existing = Path.Combine(Path.GetTempPath(), "StartPage" + Guid.NewGuid().ToString("N") + ".project");
            try
            {
                using (GMMainForm frame = MainWindowTests.StartHost())
                {
                    // The page must stay open while the rows open projects.
                    OptionsHelper.CloseStartPageAfterProjectLoad = false;
                    IProject saved = SystemInstances.Engine.Projects.CreateProject(existing, true);
                    ((HostProjectManager)SystemInstances.Engine.Projects).SaveProject(saved, existing);
                    // This project is never saved, so its file does not exist; it is created last
                    // and so becomes the top row.
                    SystemInstances.Engine.Projects.CreateProject(Path.Combine(Path.GetTempPath(), "Missing" + Guid.NewGuid().ToString("N") + ".project"), true);
                    StartPageView view = OpenStartPage(frame);
                    Assert.Equal(2, Rows(view).Length);

                    Raise(Rows(view)[1].Controls[1], "OnClick", EventArgs.Empty);
                    Assert.True(StartPageView.PickListServiceInstance.IsPinned(1));

                    // Opening the missing file reports ProjectCouldNotOpen and drops its row, so
                    // the saved project is left alone.
                    Raise(Rows(view)[0].Controls[3], "OnClick", EventArgs.Empty);
                    Assert.Contains(Resources.ProjectCouldNotOpen, Errors());
                    Assert.Equal(Path.GetFileNameWithoutExtension(existing), Rows(view).Single().Controls[3].Text);

                    Raise(Rows(view)[0].Controls[3], "OnClick", EventArgs.Empty);
                    // Opening the saved project from its row leaves it as the only open project.
                    Assert.Equal(new[] { existing }, SystemInstances.Engine.Projects.Projects.Select(p => p.Path));

                    Raise(Rows(view)[0].Controls[0], "OnClick", EventArgs.Empty);
                    Assert.Empty(Rows(view));
                }
            }
            finally
            {
                // Only the saved file reaches the disk; the missing one is never written.
                File.Delete(existing);
            }
        }
    }
}
