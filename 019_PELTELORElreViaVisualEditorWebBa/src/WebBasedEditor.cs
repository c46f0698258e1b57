/*
 * Front end of the browser-based editor. Most edit operations are null-checked and forwarded to
 * WebBasedEditorInterface, while reloading, filling and adding elements talk to the WebView2
 * control directly through script calls. The browser and its DataProvider come from
 * WebBasedEditorBrowserFactory, so CreateBrowserOverlay must run before anything that needs either
 * of them. Filling takes two steps: BrowserContentCreator writes the binary data file, then a
 * script call tells the page to load it. Adding a single element instead sends its id array by
 * script and recurses into groups and frame templates in the same order the file writer uses.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualEditor.OfflinePainting;
using _3S.ElreVia.VisualObject;
using _3S.ElreVia.VisuGenerated;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    public class WebBasedEditor
    {
        private readonly VisualEditor _parent;
        private readonly WebBasedEditorBrowserFactory _factory;
        private readonly WebBasedEditorInterface _webBasedItf;

        internal WebBasedEditor(VisualEditor parent)
        {
            Guard.NotNull(parent, nameof(parent));

            _parent = parent;
            // The factory receives this instance so that its navigation handler can call back into
            // FillBrowserOverlay.
            _factory = new WebBasedEditorBrowserFactory(_parent, this);
            _webBasedItf = new WebBasedEditorInterface(this);
        }

        internal WebBasedEditorInterface WebBasedItf
        {
            get { return _webBasedItf; }
        }

        internal bool IsShown
        {
            // Relies on the browser being the first child control, which CreateBrowserInThis
            // arranges by clearing the controls before adding it.
            get { return MaybeWebView2Control is WebView2; }
        }

        internal bool IsFocused
        {
            // True only when the browser is shown and is also the first focused WebView2 that
            // UIHelper finds.
            get { return IsShown && UIHelper.GetFirstFocusedUiElement<WebView2>() == MaybeWebView2Control; }
        }

        private Control MaybeWebView2Control
        {
            get { return VisualEditor.Controls[0]; }
        }

        internal VisualEditor VisualEditor
        {
            get { return _parent; }
        }

        internal void CreateBrowserOverlay()
        {
            _factory.CreateBrowserOverlay();
        }

        internal void RemoveElement(IVisualElem elem)
        {
            Guard.NotNull(elem, nameof(elem));
            WebBasedItf.RemoveElement(elem);
        }

        internal void SetMouseDragInformation(int flags)
        {
            WebBasedItf.SetMouseDragInformation(flags);
        }

        internal void AddElement(IVisualElem elem)
        {
            Guard.NotNull(elem, nameof(elem));

            // The async work is started but not awaited, so AddElement returns before the script
            // calls have finished.
            TaskHandling.CallAsyncTask(AddElementAsync(elem));
        }

        private async Task AddElementAsync(IVisualElem elem)
        {
            var browser = GetBrowser();
            System.Diagnostics.Debug.Assert(browser != null);

            await AddElemToBrowser(browser, (IVisualElem16)elem);
        }

        internal void AddElementToGroup(IVisualElem elemChild, IVisualElem elemGroup)
        {
            Guard.NotNull(elemChild, nameof(elemChild));
            Guard.NotNull(elemGroup, nameof(elemGroup));
            WebBasedItf.AddElementToGroup(elemChild, elemGroup);
        }

        internal void RemoveElementFromGroup(IVisualElem elemChild, IVisualElem elemGroup)
        {
            Guard.NotNull(elemChild, nameof(elemChild));
            Guard.NotNull(elemGroup, nameof(elemGroup));
            WebBasedItf.RemoveElementFromGroup(elemChild, elemGroup);
        }

        internal void UpdateGroupScale(IVisualElem elem, ScaledElementProperties prop, TransformationHelper transfer)
        {
            Guard.NotNull(elem, nameof(elem));
            Guard.NotNull(prop, nameof(prop));
            Guard.NotNull(transfer, nameof(transfer));
            WebBasedItf.UpdateGroupScale(elem, prop, transfer);
        }

        internal void UpdateElement(IVisualElem elem)
        {
            Guard.NotNull(elem, nameof(elem));
            WebBasedItf.UpdateElement(elem);
        }

        internal void MoveElement(IVisualElem elem, int offsetX, int offsetY)
        {
            Guard.NotNull(elem, nameof(elem));
            WebBasedItf.MoveElement(elem, offsetX, offsetY);
        }

        internal void SnapLinesRender(List<ISnapLine> lines, Color colFirst, Color colSecond, SnapLineDrawType type)
        {
            WebBasedItf.SnapLinesRender(lines, colFirst, colSecond, type);
        }

        internal void SnapLinesRemove()
        {
            WebBasedItf.SnapLinesRemove();
        }

        internal void RemoveAllSelections()
        {
            WebBasedItf.RemoveAllSelections();
        }

        internal void PaintElementSelection(IVisualElem elem)
        {
            WebBasedItf.PaintElementSelection(elem);
        }

        /// <summary>
        /// Draws each selection separately and does not clear existing selections first, so callers
        /// who want only these shown must call RemoveAllSelections beforehand.
        /// </summary>
        internal void PaintSelectedElements(IVisualElem[] selectedElements)
        {
            foreach (IVisualElem elem in selectedElements)
            {
                WebBasedItf.PaintElementSelection(elem);
            }
        }

        internal void Reload()
        {
            // Fire-and-forget like AddElement: the page is cleared, then the data file is
            // rewritten and reloaded.
            TaskHandling.CallAsyncTask(RefillBrowser());
        }

        private async Task RefillBrowser()
        {
            var browser = GetBrowser();
            System.Diagnostics.Debug.Assert(browser != null);

            // Awaiting clear first keeps the script's clear call ordered before
            // loadVisualizationData.
            await browser.ExecuteScriptAsync("VisuEdAccessItf.clear();");
            await FillBrowserOverlay();
        }

        /// <summary>
        /// Returns the first WebView2 among the editor's child controls, or null before
        /// CreateBrowserOverlay has created one.
        /// </summary>
        internal WebView2 GetBrowser()
        {
            foreach (var item in VisualEditor.Controls)
            {
                WebView2 web = item as WebView2;
                if (web != null)
                {
                    return web;
                }
            }

            return null;
        }

        internal Control GetBrowserAsControl()
        {
            return GetBrowser();
        }

        /// <summary>
        /// Called from the factory's NavigationCompleted handler and from Reload. The file is
        /// written and closed synchronously before the page is asked to load it.
        /// </summary>
        internal async Task FillBrowserOverlay()
        {
            var browser = GetBrowser();
            System.Diagnostics.Debug.Assert(browser != null);

            // Uses the factory's current DataProvider, which CreateBrowserOverlay replaces each
            // time it runs.
            BrowserContentCreator creator = new BrowserContentCreator(VisualEditor, _factory.DataProvider);
            creator.CreateContent();

            await LoadVisualizationData(browser);
        }

        private async Task LoadVisualizationData(WebView2 browser)
        {
            await browser.ExecuteScriptAsync("VisuEdAccessItf.loadVisualizationData();");
        }

        private async Task AddElemToBrowser(WebView2 browser, IVisualElem16 elem)
        {
            // Elements whose Text is exactly "Browser" are added with addElementHtml, and all
            // others with addElementVisu. Both script calls receive the element's id array as a
            // JavaScript literal.
            if (elem.Text == "Browser")
            {
                await browser.ExecuteScriptAsync($"VisuEdAccessItf.addElementHtml({WebBasedUtilities.GetIdArrayAsJSString(elem)});");
            }
            else
            {
                await browser.ExecuteScriptAsync($"VisuEdAccessItf.addElementVisu({WebBasedUtilities.GetIdArrayAsJSString(elem)});");
            }

            // in case of group
            if (elem != null && ((IVisualElem5)elem).NestedElements != null)
            {
                // Group children are added after their parent, one awaited call at a time, in the
                // same order BrowserContentCreator writes them.
                IVisualElem[] nestedElems = ((IVisualElem5)elem).NestedElements;
                for (int i = 0; i < nestedElems.Length; ++i)
                {
                    IVisualElem childElem = nestedElems[i];
                    await AddElemToBrowser(browser, childElem as IVisualElem16);
                }
            }

            // in case of template
            if (elem.IsFrame && elem.FrameInformation.ContainedVisualizations.Length > 0)
            {
                // As in BrowserContentCreator, only the first contained visualization of a frame
                // is used. It is registered with the DataProvider under the frame's id before its
                // elements are added.
                var algo = APEnvironment.CreateVisualizationAlgorithmHelper();
                int nHandleProject = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                Guid objGuid;
                int nContainerId;

                if (algo.FindVisualization(elem.FrameInformation.ContainedVisualizations[0], nHandleProject, out nContainerId, out objGuid))
                {
                    var visu = APEnvironment.ObjectMgr.GetObjectToRead(nContainerId, objGuid).Object as IVisualObject;

                    _factory.DataProvider.AddVisualObject(visu, elem.Id);
                    foreach (IVisualElem templElem in visu.VisualElemList)
                    {
                        ((IVisualElem13)templElem).NestedElementParent = elem;
                        // NestedElementParent points to the frame only while the template element
                        // is being added, and is cleared right after.
                        await AddElemToBrowser(browser, templElem as IVisualElem16);
                        ((IVisualElem13)templElem).NestedElementParent = null;
                    }
                }
            }
        }
    }
}
