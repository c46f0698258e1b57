using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Host;
using _3S.ElreVia.ProjectArchive;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMProjectArchive;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMProjectArchiveTests
    {
        /// <summary>
        /// Must match the guid under which the extract command is registered; Run executes it by
        /// this guid alone.
        /// </summary>
        private static readonly Guid ExtractArchive = new Guid("{82CFEC92-88B8-4c43-803D-839D2905E589}");

        private static string[] Errors() => SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Where(m => m.Severity == _3S.ElreVia.Core.Messages.Severity.Error).Select(m => m.Text).ToArray();

        /// <summary>
        /// Each entry holds its own path as text, so an extracted file can be checked against its
        /// name. A fresh guid name keeps tests from sharing an archive.
        /// </summary>
        private static string NewArchive(string stFolder = null, params string[] entries)
        {
            string stPath = Path.Combine(stFolder ?? Path.GetTempPath(), Guid.NewGuid() + ".projectarchive");
            using (ZipArchive archive = ZipFile.Open(stPath, ZipArchiveMode.Create))
            {
                // Without entries, the archive holds a project, a library, a device description
                // and a plain file.
                foreach (string stEntry in entries.Length > 0 ? entries : new[] { "Machine.project", "Libraries/Lorvolin_MC.library", "Devices/Drive.devdesc.xml", "Notes.txt" })
                    using (var writer = new StreamWriter(archive.CreateEntry(stEntry).Open()))
                        writer.Write(stEntry);
            }
            return stPath;
        }

        private static void Run(params string[] arguments) => ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteCommand(ExtractArchive, arguments);

        [Fact]
        public void FileMenusExtractArchiveOffersOnlyTheArchivesLibrariesAndKeepsTheProjectOnCancel()
        {
            using (GMMainForm frame = StartAndOpenProject(out IProject project))
            {
                var file = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "File");
                Assert.Contains(file.DropDownItems.Cast<ToolStripItem>(), i => i.Text == "Extract Archive...");

                // GM's command offers only the archive's libraries, not its device descriptions.
                string[] offered = null;
                // Registered before Run, because the dialog opens inside Run. Cancelling it must
                // leave the open project primary.
                MainWindowTests.WhenShown<ExtractProjectArchiveAdvancedDialog>(dialog =>
                {
                    offered = dialog.Controls.OfType<CheckedListBox>().Single().Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    dialog.CancelButton.PerformClick();
                });
                string stArchive = NewArchive();
                Run(stArchive);

                // Only the library is offered; the project, the device description and the text
                // file are not.
                Assert.Equal(new[] { "Referenced libraries: Lorvolin_MC.library" }, offered);
                Assert.Empty(Errors());
                Assert.Same(project, SystemInstances.Engine.Projects.PrimaryProject);
                File.Delete(stArchive);
            }
        }

        [Fact]
        public void AnArchiveWithOnlyALibraryExtractsItBesideTheArchiveAndOpensNoProject()
        {
            // A fresh folder, because the library is extracted beside the archive under its
            // "Libraries" path.
            string stFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            using (StartAndOpenProject(out IProject _))
            {
                MainWindowTests.WhenShown<ExtractProjectArchiveAdvancedDialog>(dialog =>
                {
                    dialog.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, true);
                    dialog.AcceptButton.PerformClick();
                });
                Run(NewArchive(stFolder, "Libraries/Lorvolin_MC.library"));

                Assert.Equal("Libraries/Lorvolin_MC.library", File.ReadAllText(Path.Combine(stFolder, "Libraries", "Lorvolin_MC.library")));
                Assert.Empty(Errors());
                // The project open before the run is closed and, with no project in the archive,
                // none takes its place.
                Assert.Null(SystemInstances.Engine.Projects.PrimaryProject);
            }
            Directory.Delete(stFolder, true);
        }

        [Fact]
        public void WrongArgumentsAndNoFrameAreRefused_AndAnUnreadableArchiveIsReportedNotThrown()
        {
            using (StartAndOpenProject(out IProject _))
            {
                // Exactly one argument, the archive path, is accepted.
                Assert.Throws<BatchTooFewArgumentsException>(() => Run());
                Assert.Throws<BatchTooManyArgumentsException>(() => Run("a", "b"));

                // A path with no file behind it ends as one error message, not an exception.
                Run(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".projectarchive"));
                Assert.Single(Errors());

                // Cleared last, as the frame stays gone for the rest of the test.
                SystemInstances.Engine.Frame = null;
                Assert.Throws<BatchInteractiveException>(() => Run("a"));
            }
        }

        private static GMMainForm StartAndOpenProject(out IProject project)
        {
            GMMainForm frame = MainWindowTests.StartHost();
            project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            return frame;
        }

        private class TestModel : AbstractArchiveModel
        {
            internal override bool SaveArchive => false;
        }

        private class TestCategory : IProjectArchiveCategory4
        {
            internal string Refused;
            internal List<string> Changed = new List<string>();
            public string Name => "Test";
            public bool SelectByDefault => false;
            public string GetArchiveItemDisplayName(string stItemId) => stItemId;
            public bool IsArchiveItemSelectedByDefault(string stItemId, bool bSaveArchive) => false;
            /// <summary>
            /// Selecting the Refused item is vetoed. Every other change is allowed and then
            /// recorded in Changed.
            /// </summary>
            public bool HandleArchiveItemSelectionChanging(string stItemId, bool bSelected, bool bSaveArchive) => stItemId != Refused;
            public void HandleArchiveItemSelectionChanged(string stItemId, bool bSelected, bool bSaveArchive) => Changed.Add(stItemId);
            /// <summary>
            /// Only a selected "Needs" asks for the user's attention.
            /// </summary>
            public string GetRequiredUserAttention(string stItemId, bool bSelected, bool bSaveArchive) => bSelected && stItemId == "Needs" ? "attention" : null;
        }

        [Fact]
        public void CheckingACategorySkipsLockedLorvolinLibraries_AndOneRefusalChangesNothing()
        {
            var model = new TestModel();
            var category = new TestCategory();
            var node = new ArchiveCategoryNode(model, category);
            model.AddRootNode(node);
            foreach (string stId in new[] { "Lorvolin_MC, 1.0 (Lorvolin Corporation)", "Lorvolin_MC, 1.0 (Other)", "Needs" })
                node.AddItemNode(new ArchiveItemNode(node, stId));

            category.Refused = "Needs";
            // One vetoed item makes the whole category check fail, and none of the other items
            // stays checked.
            Assert.False(model.SetCheck(node, true, true));
            Assert.Empty(model.GetCheckedItems());

            category.Refused = null;
            Assert.True(model.SetCheck(node, true, true));
            // The "(Lorvolin Corporation)" library is skipped without being asked about, while the
            // same name with "(Other)" is checked.
            Assert.Equal(new[] { "Lorvolin_MC, 1.0 (Other)", "Needs" }, category.Changed);
            Assert.Equal(new[] { "Lorvolin_MC, 1.0 (Other)", "Needs" }, model.GetCheckedItems().Select(i => i.ItemId));
            // The category itself stays unchecked while one of its items is unchecked.
            Assert.False(model.IsChecked(node));
            // Comes from the checked "Needs" item.
            Assert.True(model.DoesRequireAttention());

            // A node never added to the model counts as unchecked.
            Assert.False(model.IsChecked(new ArchiveCategoryNode(model, category)));
        }

        [Fact]
        public void AdditionalFilesAreKeptOncePerPathAndSorted()
        {
            var model = new AdditionalFilesTreeTableModel();
            var first = model.AddFiles(new[] { "b.txt", "A.txt" }).ToList();
            // A path already present returns its existing node instead of a second one.
            Assert.Same(first[0], model.AddFiles(new[] { "b.txt" }).Single());
            // Listed sorted, "A.txt" before "b.txt", whatever the order of adding.
            Assert.Equal(new[] { "A.txt", "b.txt" }, Enumerable.Range(0, model.Sentinel.ChildCount).Select(i => (string)model.Sentinel.GetChild(i).GetValue(0)));

            model.RemoveFiles(first.Take(1));
            Assert.Equal(new[] { "A.txt" }, model.Files);
            // Once removed, the same path gets a new node.
            Assert.NotSame(first[0], model.AddFolder("b.txt"));
        }
    }
}
