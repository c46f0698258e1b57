/*
 * Wraps a single lazily created PLCSetting page for the connector editor host, passing Reload and
 * Save on to it and reaching the connector and device through ConnectorEditorFrame.
 * ConnectorEditorFrame should be set before Pages, Reload or Save is first used, because the page
 * captures the frame when it is built and never sees a later value.
 */
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMFTP.PLCSetting
{
    public class PLCSettingEditor : IConnectorEditor
    {
        #region Variables
        /// <summary>
        /// Created on first use by CreatePage and reused afterwards; Dispose disposes it only if it
        /// was ever created.
        /// </summary>
        PLCSetting page;
        #endregion

        #region Properties
        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        public int ConnectorId { get; set;}
        #endregion

        public bool HideGenericEditor
        {
            get
            {
                return false;
            }
        }

        public IEditorPage[] Pages
        {
            get
            {
                /* Create Page */
                CreatePage();

                // Each call builds a new one-element array, but it always holds the same page
                // instance.
                IEditorPage[] ret = new IEditorPage[1];

                /* Add PLCSettings Page */
                ret[0] = page;

                return ret;
            }
        }

        public HideParameterDelegate GetParameterFilter()
        {
            return null;
        }

        public void Reload()
        {
            CreatePage();
            page.Reload();
        }

        public void Save(bool bCommit)
        {
            CreatePage();
            page.Save(bCommit);
        }

        public IConnector3 GetConnector(bool bToModify)
        {
            if (null == ConnectorEditorFrame)
            {
                return null;
            }
            // The as cast yields null when the connector does not implement IConnector3.
            return ConnectorEditorFrame.GetConnector(ConnectorId, bToModify) as IConnector3;
        }

        public IDeviceObject GetDevice(bool bToModify)
        {
            if (null == ConnectorEditorFrame)
            {
                return null;
            }
            return (ConnectorEditorFrame.GetAssociatedDeviceObject(bToModify));
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);

            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && null != page)
            {
                page.Dispose();
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Create PLC Setting Page
        /// </summary>
        private void CreatePage()
        {
            // Later calls keep the first page, even if ConnectorEditorFrame has changed since.
            if (null == page)
            {
                page = new PLCSetting(ConnectorEditorFrame);
            }
        }
        #endregion
    }
}
