using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualElemRepository.Html5Controls;
using PELTELOR.Html5ControlEditor;
using PELTELOR.Html5ControlEditor.Commands;
using PELTELOR.Html5ControlEditor.Editor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class Html5ControlEditorTests
    {
        private class Category : IToolboxCategoryItems
        {
            public string SelectedItem { get; set; }
            public bool IsCustomItem => false;
        }

        private class Model : IHtml5ControlDataModel
        {
            public string Name { get; set; } = "Gauge";
            public string Company { get; set; }
            public string Description { get; set; }
            public string VersionString { get; set; }
            public string Image { get; set; }
            public IToolboxCategoryItems Category { get; } = new Category();
            public IEnumerable<string> AdditionalFiles { get; set; } = new List<string>();
            public bool ReadOnly => false;
            public bool Modified;
            public void SetModified(bool bModified) => Modified = bModified;
            public void UpdateLocalizationTableKey(string stOldKey, string stNewKey) { }
        }

        private class Checker : IHtml5ControlDataModelChecker
        {
            public string NameError(IHtml5ControlDataModel model) => model.Name == string.Empty ? "Name missing" : null;
            public string CompanyError(IHtml5ControlDataModel model) => null;
            public string VersionError(IHtml5ControlDataModel model) => null;
            public string ImageError(IHtml5ControlDataModel model) => null;
            public string CategoryError(IHtml5ControlDataModel model) => null;
            public string AdditionalFilesError(IHtml5ControlDataModel model) => null;
        }

        private class UndoManager : IUndoManager
        {
            public List<IUndoableAction> Actions = new List<IUndoableAction>();
            public void Clear() => Actions.Clear();
            public void AddAction(IUndoableAction action) => Actions.Add(action);
            public bool Dirty => Actions.Count > 0;
            public void BeginCompoundAction(string stDescription) { }
            public void EndCompoundAction() { }
        }

        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void FileNewCommandIsRegisteredUnderItsTypeGuid()
        {
            using (MainWindowTests.StartHost())
            {
                var command = ComponentManager.Singleton.CreateInstance<FileNewCommand>(new Guid("{9769F124-1C9A-463f-A5A4-1D47B92B5176}"));
                Assert.Equal("New...", command.Name);
            }
        }

        [Fact]
        public void NewDialogProposesAFreeNameAndRemembersTheChosenFolder()
        {
            using (MainWindowTests.StartHost())
            {
                string recent = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
                string chosen = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
                File.WriteAllText(Path.Combine(recent, "Untitled.html5control.xml"), "");
                OptionsHelper.Instance.AddNewRecentHtml5ControlFolder(recent);
                using (var dlg = new NewHtml5ControlDlg())
                {
                    dlg.Show();
                    Assert.Equal(Path.Combine(recent, "Untitled1.html5control.xml"), dlg.Path);
                    Assert.True(Field<Button>(dlg, "_ok").Enabled);

                    Field<ComboBox>(dlg, "_location").Text = chosen;
                    Field<Button>(dlg, "_ok").PerformClick();
                }
                Assert.Equal(new[] { chosen, recent }, OptionsHelper.Instance.RecentNewHtml5ControlFolders.Take(2));
            }
        }

        [Fact]
        public void GeneralPageEditIsAnUndoableStepWithItsCheckerError()
        {
            var model = new Model();
            var undo = new UndoManager();
            var controller = new Html5ControlGeneralController(undo, new Checker());
            controller.SetModel(model);
            var view = (Html5ControlEditorGeneral)controller.Control;
            var name = Field<TextBox>(view, "_name");
            Assert.Equal("Gauge", name.Text);

            name.Text = "";

            Assert.Equal("", model.Name);
            Assert.True(model.Modified);
            Assert.Equal("Name missing", Field<ErrorProvider>(view, "_errorProvider").GetError(name));
            undo.Actions.Single().Undo();
            Assert.Equal("Gauge", model.Name);
            Assert.Equal("Gauge", name.Text);
        }

        [Fact]
        public void AdditionalFilesKeepOneEntryPerNameAndMoveByOne()
        {
            var model = new Model();
            var undo = new UndoManager();
            var controller = new Html5ControlGeneralController(undo, new Checker());
            controller.SetModel(model);
            var view = controller.Control;
            void Raise(string name, EventArgs e) => Field<Delegate>(view, name).DynamicInvoke(view, e);

            Raise("AdditionalFileAdded", new EditorGeneralAdditionalFileEventArgs(Path.Combine("lib", "a.js")));
            Raise("AdditionalFileAdded", new EditorGeneralAdditionalFileEventArgs("A.JS"));
            Raise("AdditionalFileAdded", new EditorGeneralAdditionalFileEventArgs("b.js"));
            Assert.Equal(new[] { "a.js", "b.js" }, model.AdditionalFiles);

            Raise("AdditionalFilesSelectionChanged", new EditorGeneralAdditionalFilesSelectionChangedEventArgs(1));
            Assert.False(Field<Button>(view, "_moveDown").Enabled);
            Assert.True(Field<Button>(view, "_moveUp").Enabled);

            Raise("AdditionalFilesOrderChanged", new EditorGeneralAdditionalFilesOrderChangedEventArgs(1, true));
            Assert.Equal(new[] { "b.js", "a.js" }, model.AdditionalFiles);
            undo.Actions.Last().Undo();
            Assert.Equal(new[] { "a.js", "b.js" }, model.AdditionalFiles);

            Raise("AdditionalFileRemoved", new EditorGeneralAdditionalFileEventArgs("B.JS"));
            Assert.Equal(new[] { "a.js" }, model.AdditionalFiles);
            Assert.Equal(4, undo.Actions.Count);
        }
    }
}
