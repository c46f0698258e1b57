using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Host;
using _3S.ElreVia.Html5ControlEditor;
using _3S.ElreVia.VisualToolsUtilities;
using PELTELOR.Html5ControlEditor;
using PELTELOR.Html5ControlEditor.Editor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class Html5ControlEditorTests
    {
        /// <summary>
        /// Reads a private instance field by name. A missing field makes GetField return null, so
        /// the call fails with a NullReferenceException instead of returning a default.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Each call makes a new, empty folder under the temp path, so no test sees another test's
        /// files.
        /// </summary>
        private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        [Fact]
        public void ToolsMenuOpensTheEditorWhoseFileNewWritesTheControlAndWhoseGeneralPageEditsItWithUndo()
        {
            using (MainWindowTests.StartHost())
            {
                string folder = NewFolder();
                // Registering the folder as the recent one makes the New dialog propose it, so the
                // control is written into this test's folder.
                OptionsHelper.Instance.AddNewRecentHtml5ControlFolder(folder);
                ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteCommand(_3S.ElreVia.Core.Components.TypeGuidAttribute.FromType(typeof(HostHtml5ControlEditorCommand)).Guid, new string[0]);
                using (MainFormBase tool = Application.OpenForms.OfType<MainFormBase>().Single())
                {
                    var menus = tool.MainMenuStrip.Items.Cast<ToolStripMenuItem>().ToList();
                    // The timer ticks on the UI message loop, so it can reach the dialog that
                    // New... opens while the click below is still running.
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        NewHtml5ControlDlg dlg = Application.OpenForms.OfType<NewHtml5ControlDlg>().FirstOrDefault();
                        if (dlg != null)
                        {
                            // It stops before clicking, so a later tick cannot act on the dialog a
                            // second time.
                            timer.Stop();
                            Field<TextBox>(dlg, "_name").Text = "Gauge";
                            Field<Button>(dlg, "_ok").PerformClick();
                        }
                    };
                    timer.Start();
                    menus[0].DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "New...").PerformClick();

                    string file = Path.Combine(folder, "Gauge.html5control.xml");
                    Assert.Equal("Gauge", XDocument.Load(file).Root.Element("Name").Value);
                    var open = Assert.IsType<Html5ControlAndModel>(tool.ControlAndModel);
                    Assert.Equal(file, tool.PickList[0]);
                    var page = (Html5ControlEditorGeneral)open.Control;
                    // The general page must be the only grandchild control of the tool window.
                    Assert.Same(page, tool.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Single());
                    Assert.Equal("Gauge", Field<TextBox>(page, "_name").Text);

                    // A version that is not four numbers still reaches the model; the page only
                    // shows an error beside the text box.
                    Field<TextBox>(page, "_version").Text = "1.2";
                    Assert.Equal("1.2", open.Model.VersionString);
                    Assert.Equal("The version must have four numbers, as in 1.0.0.0.", Field<ErrorProvider>(page, "_errorProvider").GetError(Field<TextBox>(page, "_version")));
                    // One Undo restores both the model and the text box, and it clears the error.
                    menus[1].DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Undo").PerformClick();
                    Assert.Equal("1.0.0.0", open.Model.VersionString);
                    Assert.Equal("1.0.0.0", Field<TextBox>(page, "_version").Text);
                    Assert.Equal(string.Empty, Field<ErrorProvider>(page, "_errorProvider").GetError(Field<TextBox>(page, "_version")));
                }
            }
        }

        [Fact]
        public void CompanyAndVersionEditedOnTheGeneralPageAreWrittenToTheFileAndSoAreTheirUndoAndRedo()
        {
            string file = Path.Combine(NewFolder(), "Gauge.html5control.xml");
            var open = Html5ControlAndModel.CreateNew(file);
            // Each text change writes the file at once, with no save step.
            Field<TextBox>(open.Control, "_company").Text = "Acme";
            Field<TextBox>(open.Control, "_version").Text = "2.1.0.0";
            XElement written = XDocument.Load(file).Root;
            Assert.Equal("Acme", written.Element("Company").Value);
            Assert.Equal("2.1.0.0", written.Element("Version").Value);

            // There is one undo step per edit, so two steps take back the version and then the
            // company.
            open.UndoManager.Undo();
            open.UndoManager.Undo();
            written = XDocument.Load(file).Root;
            Assert.Equal(string.Empty, written.Element("Company").Value);
            Assert.Equal("1.0.0.0", written.Element("Version").Value);
            // Redo reapplies the last undone step first, which is the company edit.
            open.UndoManager.Redo();
            Assert.Equal("Acme", XDocument.Load(file).Root.Element("Company").Value);
        }

        [Fact]
        public void NewDialogProposesAFreeNameRefusesAnEmptyOneAndRemembersTheChosenFolder()
        {
            using (MainWindowTests.StartHost())
            {
                string recent = NewFolder();
                string chosen = NewFolder();
                // Because Untitled already exists, the proposed name moves on to Untitled1.
                File.WriteAllText(Path.Combine(recent, "Untitled.html5control.xml"), "");
                OptionsHelper.Instance.AddNewRecentHtml5ControlFolder(recent);
                using (var dlg = new NewHtml5ControlDlg())
                {
                    dlg.Show();
                    Assert.Equal(Path.Combine(recent, "Untitled1.html5control.xml"), dlg.Path);
                    Assert.True(Field<Button>(dlg, "_ok").Enabled);

                    // A name made only of white space counts as empty: OK is disabled and the
                    // error is shown.
                    Field<TextBox>(dlg, "_name").Text = " ";
                    Assert.False(Field<Button>(dlg, "_ok").Enabled);
                    Assert.Equal(PELTELOR.Html5ControlEditor.Properties.Resources.NoFileNameSpecified, Field<ErrorProvider>(dlg, "_errorProvider").GetError(Field<TextBox>(dlg, "_name")));

                    Field<TextBox>(dlg, "_name").Text = "Pump";
                    Field<ComboBox>(dlg, "_location").Text = chosen;
                    Field<Button>(dlg, "_ok").PerformClick();
                }
                // The chosen folder goes to the front of the recent list, ahead of the earlier
                // one.
                Assert.Equal(new[] { chosen, recent }, OptionsHelper.Instance.RecentNewHtml5ControlFolders.Take(2));
            }
        }

        [Fact]
        public void AdditionalFilesKeepOneEntryPerNameAndMoveByOne()
        {
            var open = Html5ControlAndModel.CreateNew(Path.Combine(NewFolder(), "Gauge.html5control.xml"));
            var view = open.Control;
            // Invokes the view's private event delegate as a user action would. If nothing is
            // subscribed, the field is null and the call throws.
            void Raise(string name, EventArgs e) => Field<Delegate>(view, name).DynamicInvoke(view, e);

            // Only the file name is kept and the folder is dropped. Names match ignoring case, so
            // "A.JS" adds nothing and "a.js" keeps its first spelling.
            Raise("AdditionalFileAdded", new EditorGeneralAdditionalFileEventArgs(Path.Combine("lib", "a.js")));
            Raise("AdditionalFileAdded", new EditorGeneralAdditionalFileEventArgs("A.JS"));
            Raise("AdditionalFileAdded", new EditorGeneralAdditionalFileEventArgs("b.js"));
            Assert.Equal(new[] { "a.js", "b.js" }, open.Model.AdditionalFiles);

            // Index 1 is the last of two entries, so only Move Up can be enabled.
            Raise("AdditionalFilesSelectionChanged", new EditorGeneralAdditionalFilesSelectionChangedEventArgs(1));
            Assert.False(Field<Button>(view, "_moveDown").Enabled);
            Assert.True(Field<Button>(view, "_moveUp").Enabled);

            // (1, true) moves the entry at index 1 up by one place.
            Raise("AdditionalFilesOrderChanged", new EditorGeneralAdditionalFilesOrderChangedEventArgs(1, true));
            Assert.Equal(new[] { "b.js", "a.js" }, open.Model.AdditionalFiles);
            open.UndoManager.Undo();
            Assert.Equal(new[] { "a.js", "b.js" }, open.Model.AdditionalFiles);

            // Removal also matches ignoring case.
            Raise("AdditionalFileRemoved", new EditorGeneralAdditionalFileEventArgs("B.JS"));
            Assert.Equal(new[] { "a.js" }, open.Model.AdditionalFiles);
            Raise("AdditionalFileAdded", new EditorGeneralAdditionalFileEventArgs("readme.txt"));
            Assert.Equal("readme.txt is not a file the control can load (.js, .css, .html, .htm, .json, .png, .svg).", Field<ErrorProvider>(view, "_errorProvider").GetError(Field<ListBox>(view, "_files")));
        }
    }
}
