/*
 * Connector editor that shows a single DGIOPage, created on the first Reload and reloaded on later
 * calls. Until then Pages is empty, and Save and Dispose do nothing, since they act only on an
 * existing page.
 */
using System;
using _3S.ElreVia.DeviceEditor;

namespace Lorvolin.GMProgrammer.GMDigitalIO.DigitalIO
{
    internal class ConnectorEditor : IConnectorEditor, IBaseDeviceEditor, IDisposable
    {
        private DGIOPage dgIOPage;

        public int ConnectorId { get; set; }
        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }
        public bool HideGenericEditor => true;
        public IEditorPage[] Pages
        {
            get
            {
                // A new array is built on each access, so callers never share one.
                if (dgIOPage != null)
                {
                    return new IEditorPage[] { dgIOPage };
                }
                return new IEditorPage[0];
            }
        }

        public HideParameterDelegate GetParameterFilter()
        {
            return null;
        }

        public void Reload()
        {
            if (dgIOPage == null)
            {
                // SetEditor is given this editor right after creation, before the page is exposed
                // through Pages.
                dgIOPage = new DGIOPage();
                dgIOPage.SetEditor(this);
            }
            else
            {
                dgIOPage.Reload();
            }
        }

        public void Save(bool bCommit)
        {
            if (dgIOPage != null)
            {
                dgIOPage.Save(bCommit);
            }
        }

        public void Dispose()
        {
            dgIOPage?.Dispose();
        }
    }
}
