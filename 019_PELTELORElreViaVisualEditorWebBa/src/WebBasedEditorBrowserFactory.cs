/*
 * Builds and wires the WebView2 control that hosts the web-based editor. CreateBrowserOverlay
 * creates the control synchronously and extracts the page resources to disk once per process. It
 * then creates a new DataProvider, maps a virtual host name onto the extraction folder, and
 * exposes four COM-visible host objects to script before navigating to the editor page. Each
 * completed navigation refills the page through WebBasedEditor.FillBrowserOverlay. The nested
 * handler classes receive calls from page script and route mouse, keyboard and context-menu events
 * into the VisualEditor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Controls;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Utilities;

using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    public class WebBasedEditorBrowserFactory
    {
        private readonly WebBasedEditor _webBasedEditor;
        private readonly VisualEditor _parent;
        /// <summary>
        /// Null until CreateBrowserOverlay runs, and replaced on each later call.
        /// </summary>
        private DataProvider _dataProvider;
        private readonly LogHandler _logHandler = new LogHandler();

        /// <summary>
        /// Static, so extraction happens once per process across all editor instances.
        /// </summary>
        private static bool s_bExtracted;

        internal WebBasedEditorBrowserFactory(VisualEditor parent, WebBasedEditor webBasedEditor)
        {
            Guard.NotNull(parent, nameof(parent));
            Guard.NotNull(webBasedEditor, nameof(webBasedEditor));

            _parent = parent;
            _webBasedEditor = webBasedEditor;
        }

        internal DataProvider DataProvider
        {
            get { return _dataProvider; }
        }

        internal VisualEditor VisualEditor
        {
            get { return _parent; }
        }

        /// <summary>
        /// Replaces all child controls of the editor with a single WebView2, which lets
        /// WebBasedEditor find it as the first control.
        /// </summary>
        private WebView2 CreateBrowserInThis()
        {

            CoreWebView2CreationProperties properties = new CoreWebView2CreationProperties();
            properties.BrowserExecutableFolder = null;
            properties.Language = null;
            properties.UserDataFolder = @"C:\Temp\CoreWebView2\UserData1";

            VisualEditor.Controls.Clear();
            WebView2 faster = new WebView2();
            VisualEditor.Controls.Add(faster);
            faster.Dock = DockStyle.Fill;
            // CreationProperties must be set before EnsureCoreWebView2Async starts initialization,
            // because WebView2 reads them only at that point.
            faster.CreationProperties = properties;


            // A nested dispatcher frame pumps messages until initialization completes, which makes
            // this method synchronous. Without it, CoreWebView2 would still be null on the lines
            // that configure its settings.
            System.Windows.Threading.DispatcherFrame Frame = new System.Windows.Threading.DispatcherFrame();

            // The continuation ends the frame by setting Continue to false, which lets PushFrame
            // return.
            faster.EnsureCoreWebView2Async(null).ContinueWith(dummy => Frame.Continue = false);
            Frame.Continue = true;

            System.Windows.Threading.Dispatcher.PushFrame(Frame);

            faster.CoreWebView2.Settings.IsScriptEnabled = true;
            faster.CoreWebView2.Settings.AreDefaultContextMenusEnabled = true;
            faster.CoreWebView2.Settings.AreDevToolsEnabled = true;
            faster.CoreWebView2.Settings.IsStatusBarEnabled = true;
            faster.CoreWebView2.Settings.IsZoomControlEnabled = true;

            faster.DefaultBackgroundColor = System.Drawing.Color.White;
            faster.Name = "browser";
            faster.TabIndex = 1;
            faster.ZoomFactor = 1;
            faster.Size = VisualEditor.Size;

            return faster;
        }

        private static void ExtractWebBasedEditorContent()
        {
            // The directory is ensured on every call, even after extraction is done. It is also
            // where BrowserContentCreator writes VisualizationData.bin.
            Directory.CreateDirectory(CommonFileConstants.WEBVIEW_EDITOR_PATH);
            if (!s_bExtracted)
            {
                s_bExtracted = true;
                string[] filenames = new string[] { "webbaseded.html", "WebBasedEditor.js", "ArrowsOut.ico" };
                foreach (string filename in filenames)
                {
                    // Each resource name is a fixed prefix plus the file name, and its content is
                    // copied to a file of the same name in the editor folder.
                    using (Stream resultStream = Assembly.GetCallingAssembly().GetManifestResourceStream("PELTELOR.ElreVia.VisualEditor.Resources.WebBasedEditor." + filename))
                    using (AuthFileStream fileStream = AuthFile.Create(Path.Combine(CommonFileConstants.WEBVIEW_EDITOR_PATH, filename)))
                    {
                        resultStream.CopyTo(fileStream);
                    }
                }
            }
        }

        internal void CreateBrowserOverlay()
        {
            // Order matters here. The browser must exist before its CoreWebView2 is configured,
            // and the files and host mapping must be in place before setting Source starts
            // navigation.
            WebView2 browser = CreateBrowserInThis();
            ExtractWebBasedEditorContent();

            // A new DataProvider is created per overlay. It serves as the script's dataProvider
            // object and is also the one BrowserContentCreator fills with frame content.
            _dataProvider = new DataProvider(_webBasedEditor);

            // Maps the virtual host onto the extraction folder, so the Source URL below loads
            // webbaseded.html from that folder.
            browser.CoreWebView2.SetVirtualHostNameToFolderMapping("visued.editor.example", CommonFileConstants.WEBVIEW_EDITOR_PATH, CoreWebView2HostResourceAccessKind.Allow);

            // Host objects are registered before navigation, so page script can reach them under
            // these names.
            browser.CoreWebView2.AddHostObjectToScript("mouseHandler", new MouseEventHandler(_webBasedEditor.VisualEditor, browser));
            browser.CoreWebView2.AddHostObjectToScript("keyboardHandler", new KeyboardEventHandler(_webBasedEditor.VisualEditor, browser));
            browser.CoreWebView2.AddHostObjectToScript("dataProvider", _dataProvider);
            browser.CoreWebView2.AddHostObjectToScript("commonHandler", new CommonEventHandler(_webBasedEditor.VisualEditor));

            browser.Source = new Uri("https://visued.editor.example/webbaseded.html");

            // Runs on every completed navigation, so each page that loads receives freshly written
            // data.
            browser.NavigationCompleted += async (s, e) =>
            {
                await _webBasedEditor.FillBrowserOverlay();
            };

            _logHandler.Attach(browser);
        }

        #region Listener Classes
        /// <summary>
        /// Holds the editor that each script-facing handler forwards its calls to.
        /// </summary>
        public abstract class EventHandlerBase
        {
            protected readonly VisualEditor _ed;

            protected EventHandlerBase(VisualEditor ed)
            {
                Guard.NotNull(ed, nameof(ed));
                _ed = ed;
            }
        }

        /// <summary>
        /// ComVisible with an AutoDual class interface lets WebView2 expose the public methods of
        /// these handlers to script as host objects.
        /// </summary>
        [ComVisible(true)]
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class CommonEventHandler : EventHandlerBase
        {
            public CommonEventHandler(VisualEditor ed) : base(ed)
            {
            }

            /// <summary>
            /// Focuses the browser first, then shows the application's context menu at the cursor
            /// position converted to editor client coordinates.
            /// </summary>
            public void onContextMenu()
            {
                _ed.WebBasedEditorIf.GetBrowserAsControl().Focus();
                APEnvironment.Engine.Frame.DisplayContextMenu(Guid.Empty, null, null, _ed, _ed.PointToClient(Cursor.Position));
            }
        }

        [ComVisible(true)]
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class MouseEventHandler : EventHandlerBase
        {
            public MouseEventHandler(VisualEditor ed, WebView2 browser) : base(ed)
            {
                Guard.NotNull(browser, nameof(browser));
            }

            /// <summary>
            /// Uses an Action supplied through the OEM customization key when one is present.
            /// Otherwise it passes a synthetic message through the application's message filters.
            /// </summary>
            private void UglyHackToClosePotentialContextMenu()
            {
                Action hackAction = null;
                if (APEnvironment.Engine.OEMCustomization.HasValue("VisualEditor", "ContextMenuCloseWorkaround"))
                {
                    hackAction = APEnvironment.Engine.OEMCustomization.GetValue("VisualEditor", "ContextMenuCloseWorkaround") as Action;
                }

                if (hackAction == null)
                {
                    Message msg = new Message();
                    msg.Msg = 0x0201; // WM_LBUTTONDOWN

                    Application.FilterMessage(ref msg);
                }
                else
                {
                    hackAction();
                }
            }

            public void onMouseEvent(string type, int x, int y)
            {
                // Only mousedown and mouseup carry the left button. Mousemove and any other type
                // use None, and every event gets a click count of 1 and a wheel delta of 0.
                MouseButtons mouseButtons = MouseButtons.None;

                if (type == "mousedown" || type == "mouseup")
                {
                    mouseButtons = MouseButtons.Left;
                }

                MouseEventArgs mouseEventArgs = new MouseEventArgs(mouseButtons, 1, x, y, 0);

                // The event is posted to the synchronization context that is current at call time,
                // so the script call returns at once and the editor handles the event later.
                // Unknown types are dropped inside the posted callback.
                System.Threading.SynchronizationContext.Current.Post(_ =>
                    {
                        switch (type)
                        {
                            case "mousedown":
                                {
                                    // Before a mouse down reaches the editor, the context-menu
                                    // closing step runs first.
                                    UglyHackToClosePotentialContextMenu();

                                    _ed.PostMouse(MessageType.MouseDown, mouseEventArgs);
                                    break;
                                }
                            case "mouseup":
                                {
                                    _ed.PostMouse(MessageType.MouseUp, mouseEventArgs);
                                    break;
                                }
                            case "mousemove":
                                {
                                    _ed.PostMouse(MessageType.MouseMove, mouseEventArgs);
                                    break;
                                }
                            default:
                                break;
                        }
                    }, null);
            }

        }

        [ComVisible(true)]
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class KeyboardEventHandler : EventHandlerBase
        {
            public KeyboardEventHandler(VisualEditor ed, WebView2 browser) : base(ed)
            {
                Guard.NotNull(browser, nameof(browser));
            }

            public void onKeyboardEvent(string type, int keyvalue)
            {
                // The script's key value is cast directly to Keys, and type is passed through
                // unchanged for PostKey to interpret.
                KeyEventArgs events = new KeyEventArgs((Keys)keyvalue);
                _ed.PostKey(type, events);
            }
        }
        #endregion
    }
}
