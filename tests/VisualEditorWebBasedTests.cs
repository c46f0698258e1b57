using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Host;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.VisualEditor;
using _3S.ElreVia.VisualEditor.WebBased;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualObject;
using _3S.ElreVia.VisuGenerated;
using Lorvolin.GMProgrammer.GM.Main;
using Xunit;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Tests for the web-based visual editor: the option that turns it on, the page files embedded
    /// in the assembly, the binary data file written for the page, and the host objects the page
    /// calls back into.
    /// </summary>
    public class VisualEditorWebBasedTests
    {
        [Fact]
        public void OptionPageTurnsTheWebBasedEditorOnAndAVisualisationThenOpensWithTheBrowserFailingWithoutItsRuntime()
        {
            // StartHost gives a running main window; disposing it at the end of the block shuts
            // the host down again.
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                var optionPage = new WebBasedEditorOptionEditor();
                Control page = optionPage.CreateControl();
                // The option starts off, so the save below has to write the change rather than
                // find it already set.
                Assert.False(((CheckBox)page.Controls["_chkWebBased"]).Checked);
                ((CheckBox)page.Controls["_chkWebBased"]).Checked = true;
                string stMessage = null;
                Control failed = null;
                // Save returns false on failure and reports why through stMessage and the failing
                // control.
                Assert.True(optionPage.Save(page, ref stMessage, ref failed));
                // The saved flag is read back from the user option root, under the sub key with
                // this fixed name.
                IOptionKey key = SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey("{246001F4-279D-43AC-B241-948EB31120E1}");
                Assert.Equal(true, key["WebBasedEditorActive"]);

                // Messages are collected before the open, so the one the failing browser start
                // reports can be checked.
                var reported = new System.Collections.Generic.List<string>();
                SystemInstances.MessageStorage.MessageAdded += (category, message) => reported.Add(message.Text);
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                Guid visualisation = SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), new HostVisualObject(), "Visualization", -1);
                // The option is on, so opening the visualisation tries to start the browser, and
                // without its runtime that start fails.
                frame.OpenObject(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, visualisation));
                // The flag is static and lasts for the whole process. It is reset before the
                // asserts so that a failing assert does not leave it on for later tests.
                WebBasedEditorState.IsActive = false;

                var view = Assert.IsType<VisualEditorView>(frame.EditorViewInFront);
                // After the failed start the editor holds exactly one control, a plain Panel, in
                // place of the browser.
                Assert.IsType<Panel>(view.VisualEditor.Controls.Cast<Control>().Single());
                Assert.StartsWith("The web-based editor cannot start: ", reported.Single());
            }
        }

        [Fact]
        public void PageFilesAreEmbeddedUnderTheNamesTheCodeAsksForAndTheScriptHasTheCalledFunctions()
        {
            // Resource names are this prefix plus the file name. A renamed file gets no stream
            // here, and the StreamReader then fails.
            Func<string, string> resource = name =>
            {
                using (var reader = new StreamReader(typeof(WebBasedEditor).Assembly.GetManifestResourceStream("PELTELOR.ElreVia.VisualEditor.Resources.WebBasedEditor." + name)))
                {
                    return reader.ReadToEnd();
                }
            };
            // The page loads the script by a relative name, so both files must sit in the same
            // folder.
            Assert.Contains("<script src=\"WebBasedEditor.js\"></script>", resource("webbaseded.html"));
            string script = resource("WebBasedEditor.js");
            // The host calls these functions on the page. Matching "name:" checks that each one is
            // defined as an object member under exactly that name.
            foreach (string function in new[] { "clear", "loadVisualizationData", "addElementVisu", "addElementHtml", "updateElement", "addElementToGroup", "removeElementFromGroup", "removeElement", "moveElement", "updateGroupScale", "snapLinesRender", "snapLinesRemove", "removeAllSelections", "paintElementSelection", "setMouseDragInformation" })
            {
                Assert.Contains(function + ":", script);
            }
            Assert.NotNull(typeof(WebBasedEditor).Assembly.GetManifestResourceStream("PELTELOR.ElreVia.VisualEditor.Resources.WebBasedEditor.ArrowsOut.ico"));
        }

        [Fact]
        public void DataFileHoldsGroupWithScalingPaintAndChildAndFrameTemplate()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                MainWindowTests.AddDevice(project, 4102, "16A9 0001");
                var template = new TestVisu { VisualElemList = new IVisualElem[] { new TestElem { Id = 9 } } };
                SystemInstances.ObjectMgr.AddObject(project.Handle, project.ActiveApplication, Guid.NewGuid(), template, "Template", -1);

                var child = new TestElem { Id = 2, Selected = true };
                var group = new TestElem { Id = 1, ElementName = "Group", NestedElements = new IVisualElem[] { child } };
                var frameElem = new TestElem { Id = 3, IsFrame = true, FrameInformation = new TestFrameInfo { ContainedVisualizations = new[] { "Template" } } };
                var editor = new VisualEditor(new TestVisu { VisualElemList = new IVisualElem[] { group, frameElem } });
                // Filling the renderer caches fixes the scaling and paint values that end up in
                // the data file, so the expected numbers below are known.
                editor.OfflineRenderer.ScaledElementPropertiesCache[group] = new ScaledElementProperties { ScaleVertically = true, VerticalScaleFactor = 2.5 };
                editor.OfflineRenderer.PaintResultCache[child] = new TestPaint();

                // CreateContent writes VisualizationData.bin into this folder, so the folder is
                // made first.
                Directory.CreateDirectory(CommonFileConstants.WEBVIEW_EDITOR_PATH);
                new BrowserContentCreator(editor, new DataProvider(editor.WebBasedEditorIf)).CreateContent();

                using (var reader = new BinaryReader(File.OpenRead(Path.Combine(CommonFileConstants.WEBVIEW_EDITOR_PATH, "VisualizationData.bin"))))
                {
                    // group: ids [1], not selected, vertical scaling 1.0 x 2.5, no paint
                    Assert.Equal(new[] { 1, 1, 0, 2 }, new[] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() });
                    // The horizontal factor comes out as 1.0 because only vertical scaling was
                    // set.
                    Assert.Equal(new[] { 1.0, 2.5 }, new[] { reader.ReadDouble(), reader.ReadDouble() });
                    // child: ids [2], selected, no scaling, paint block
                    Assert.Equal(new[] { 1, 2, 1, 0, 5, 6, 7, 8 }, new[] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() });
                    // Angle, after bounds 5, 6, 7, 8.
                    Assert.Equal(30f, reader.ReadSingle());
                    // Center present (1) at 10, 11; one point at 12, 13; then 2 paint commands
                    // holding 3 bytes in all.
                    Assert.Equal(new[] { 1, 10, 11, 1, 12, 13, 2, 3 }, new[] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() });
                    // The two commands {1, 2} and {3} follow each other with nothing between them.
                    Assert.Equal(new byte[] { 1, 2, 3 }, reader.ReadBytes(3));
                    // frame: ids [3], then its template element named through the frame: ids [3, 9]
                    Assert.Equal(new[] { 1, 3, 0, 0, 2, 3, 9, 0, 0 }, new[] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() });
                    // Nothing may follow the frame's template element: the file holds exactly
                    // these records.
                    Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
                }
            }
        }

        [Fact]
        public void PageEventsReachTheEditor()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                var editor = new VisualEditor(new TestVisu { VisualElemList = new IVisualElem[0] });
                Keys key = Keys.None;
                Point up = Point.Empty;
                editor.KeyDown += (s, e) => key = e.KeyCode;
                editor.MouseUp += (s, e) => up = e.Location;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // throwOnError is true, so a missing WebView2 assembly fails the test here instead
                // of yielding null.
                using (var browser = (Control)Activator.CreateInstance(Type.GetType("Microsoft.Web.WebView2.WinForms.WebView2, Microsoft.Web.WebView2.WinForms", true)))
                {
                    ((WebBasedEditorBrowserFactory.KeyboardEventHandler)Activator.CreateInstance(typeof(WebBasedEditorBrowserFactory.KeyboardEventHandler), editor, browser)).onKeyboardEvent("keydown", (int)Keys.A);
                    ((WebBasedEditorBrowserFactory.MouseEventHandler)Activator.CreateInstance(typeof(WebBasedEditorBrowserFactory.MouseEventHandler), editor, browser)).onMouseEvent("mouseup", 3, 4);
                    Application.DoEvents();
                }

                Assert.Equal(Keys.A, key);
                Assert.Equal(new Point(3, 4), up);
                // the page can only call host objects that COM sees
                Assert.True(typeof(WebBasedEditorBrowserFactory.KeyboardEventHandler).GetCustomAttribute<ComVisibleAttribute>()?.Value);
                Assert.True(typeof(WebBasedEditorBrowserFactory.MouseEventHandler).GetCustomAttribute<ComVisibleAttribute>()?.Value);
                Assert.True(typeof(DataProvider).GetCustomAttribute<ComVisibleAttribute>()?.Value);
            }
        }

        /// <summary>
        /// The smallest visual object the editor accepts: only its element list is set.
        /// </summary>
        public class TestVisu : TestObject, IVisualObject
        {
            public IVisualElem[] VisualElemList { get; set; }
        }

        public class TestFrameInfo : IFrameInformation
        {
            public string[] ContainedVisualizations { get; set; }
        }

        public class TestElem : IVisualElem25
        {
            public int Id { get; set; }
            public string ElementName { get; set; } = "Rectangle";
            public bool Selected { get; set; }
            public IVisualElem[] NestedElements { get; set; }
            public IVisualElem NestedElementParent { get; set; }
            public bool IsFrame { get; set; }
            public IFrameInformation FrameInformation { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Fixed values, so that every number in the data file test can be traced back to this
        /// class.
        /// </summary>
        public class TestPaint : IGeneratedPaintResult2
        {
            public Rectangle Bounds => new Rectangle(5, 6, 7, 8);
            public float Angle => 30f;
            public Point? Center => new Point(10, 11);
            public Point[] Points => new[] { new Point(12, 13) };
            public byte[][] PaintCommands => new[] { new byte[] { 1, 2 }, new byte[] { 3 } };
        }
    }
}
