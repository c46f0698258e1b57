using System;
using System.Collections.Generic;
using System.Windows.Forms;

using _3S.ElreVia.Core.Controls;
using _3S.ElreVia.VisualEditor.OfflinePainting;
using _3S.ElreVia.VisualEditor.WebBased;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualObject;
using Microsoft.Web.WebView2.Core;

namespace _3S.ElreVia.VisualEditor
{
    /// <summary>
    /// The editor surface of one visualization; with the web-based editor active its controls are
    /// replaced by the browser.
    /// </summary>
    public class VisualEditor : UserControl
    {
        private readonly IVisualObject _visu;
        private readonly OfflineRenderer _offlineRenderer = new OfflineRenderer();
        private readonly WebBasedEditor _webBasedEditor;

        internal VisualEditor(IVisualObject visu)
        {
            _visu = visu;
            _webBasedEditor = new WebBasedEditor(this);
            Controls.Add(new Panel { Dock = DockStyle.Fill });
        }

        /// <summary>
        /// Puts the browser in place of the editor surface. Where the browser cannot start (it
        /// needs Windows and the WebView2 runtime), the surface comes back and the message service
        /// tells why.
        /// </summary>
        internal void ShowWebBasedEditor()
        {
            try
            {
                // Without the runtime the browser's start would wait for ever in its nested
                // message loop, so the runtime is looked up first.
                CoreWebView2Environment.GetAvailableBrowserVersionString();
                _webBasedEditor.CreateBrowserOverlay();
            }
            catch (Exception exception)
            {
                Controls.Clear();
                Controls.Add(new Panel { Dock = DockStyle.Fill });
                APEnvironment.Engine.MessageService.Error("The web-based editor cannot start: " + exception.Message);
            }
        }

        internal List<IVisualElem> CurrentVisualElemList
        {
            get { return new List<IVisualElem>(_visu.VisualElemList); }
        }

        internal OfflineRenderer OfflineRenderer
        {
            get { return _offlineRenderer; }
        }

        internal WebBasedEditor WebBasedEditorIf
        {
            get { return _webBasedEditor; }
        }

        internal void PostMouse(MessageType type, MouseEventArgs e)
        {
            switch (type)
            {
                case MessageType.MouseDown:
                    OnMouseDown(e);
                    break;
                case MessageType.MouseUp:
                    OnMouseUp(e);
                    break;
                case MessageType.MouseMove:
                    OnMouseMove(e);
                    break;
            }
        }

        internal void PostKey(string type, KeyEventArgs e)
        {
            if (type == "keydown")
            {
                OnKeyDown(e);
            }
            else if (type == "keyup")
            {
                OnKeyUp(e);
            }
        }
    }
}
