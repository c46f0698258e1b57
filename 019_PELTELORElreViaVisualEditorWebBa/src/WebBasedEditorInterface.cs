using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

using _3S.ElreVia.VisualEditor.OfflinePainting;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    /// <summary>
    /// Single-element edits, each passed to the page as one call of VisuEdAccessItf.
    /// </summary>
    internal class WebBasedEditorInterface
    {
        private readonly WebBasedEditor _editor;

        internal WebBasedEditorInterface(WebBasedEditor editor)
        {
            _editor = editor;
        }

        /// <summary>
        /// Sends one statement to VisuEdAccessItf without waiting for it; if no browser exists yet,
        /// the call is dropped.
        /// </summary>
        private void Execute(string stScript)
        {
            var browser = _editor.GetBrowser();
            if (browser != null)
            {
                TaskHandling.CallAsyncTask(browser.ExecuteScriptAsync("VisuEdAccessItf." + stScript + ";"));
            }
        }

        private static string Ids(IVisualElem elem)
        {
            return WebBasedUtilities.GetIdArrayAsJSString(elem);
        }

        private static string Color(Color col)
        {
            // Alpha is dropped: R=255, G=128, B=0 gives '#FF8000', already quoted as a script
            // string.
            return "'#" + col.R.ToString("X2") + col.G.ToString("X2") + col.B.ToString("X2") + "'";
        }

        internal void RemoveElement(IVisualElem elem)
        {
            Execute($"removeElement({Ids(elem)})");
        }

        internal void SetMouseDragInformation(int flags)
        {
            Execute($"setMouseDragInformation({flags})");
        }

        internal void AddElementToGroup(IVisualElem elemChild, IVisualElem elemGroup)
        {
            Execute($"addElementToGroup({Ids(elemChild)}, {Ids(elemGroup)})");
        }

        internal void RemoveElementFromGroup(IVisualElem elemChild, IVisualElem elemGroup)
        {
            Execute($"removeElementFromGroup({Ids(elemChild)}, {Ids(elemGroup)})");
        }

        internal void UpdateGroupScale(IVisualElem elem, ScaledElementProperties prop, TransformationHelper transfer)
        {
            // InvariantCulture writes the scale factors as 1.5, never 1,5, which the script would
            // read as two arguments.
            Execute(string.Format(CultureInfo.InvariantCulture, "updateGroupScale({0}, {1}, {2}, {3})", Ids(elem), WebBasedUtilities.GetScalingFlags(elem, prop), transfer.HorizontalScaleFactor, transfer.VerticalScaleFactor));
        }

        internal void UpdateElement(IVisualElem elem)
        {
            Execute($"updateElement({Ids(elem)})");
        }

        internal void MoveElement(IVisualElem elem, int offsetX, int offsetY)
        {
            Execute($"moveElement({Ids(elem)}, {offsetX}, {offsetY})");
        }

        internal void SnapLinesRender(List<ISnapLine> lines, Color colFirst, Color colSecond, SnapLineDrawType type)
        {
            // Each line becomes [x1,y1,x2,y2]; two lines give [[0,0,10,0],[0,5,10,5]], and an
            // empty list gives [].
            string stLines = "[" + string.Join(",", lines.Select(l => $"[{l.Start.X},{l.Start.Y},{l.End.X},{l.End.Y}]")) + "]";
            // The draw type is passed as its integer value.
            Execute($"snapLinesRender({stLines}, {Color(colFirst)}, {Color(colSecond)}, {(int)type})");
        }

        internal void SnapLinesRemove()
        {
            Execute("snapLinesRemove()");
        }

        internal void RemoveAllSelections()
        {
            Execute("removeAllSelections()");
        }

        internal void PaintElementSelection(IVisualElem elem)
        {
            Execute($"paintElementSelection({Ids(elem)})");
        }
    }
}
