using System.Collections.Generic;
using System.Windows.Forms;

using _3S.ElreVia.Core.Controls;
using _3S.ElreVia.VisualEditor.OfflinePainting;
using _3S.ElreVia.VisualEditor.WebBased;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualObject;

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
