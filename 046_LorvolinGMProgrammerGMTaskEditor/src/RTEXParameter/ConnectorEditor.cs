/*
 * Connector editor that contributes a single RTEX parameter page and hides the generic editor. The
 * page is built lazily on the first Reload, so until then Pages is empty and Save and Dispose do
 * nothing.
 */
using System.Windows.Forms;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMTaskEditor.RTEXParameter
{
    internal class ConnectorEditor : IConnectorEditor
    {
        #region Implementation of IConnectorEditor

        public int ConnectorId { get; set; }
        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        #endregion

        #region Implementation of IBaseDeviceEditor

        public bool HideGenericEditor
        {
            get { return true; }
        }


        public IEditorPage[] Pages
        {
            get
            {
                // Before Reload has run there is no page, so an empty array is returned rather
                // than null.
                if (rtexMasterPage != null)
                {
                    return new IEditorPage[] { rtexMasterPage };
                }
				else
				{
                    return new IEditorPage[] { };
                }
            }
        }

        public void Reload()
        {
            // Only the first call creates and loads the page. Later calls leave the existing page
            // as it is and do not reload it.
            if (rtexMasterPage == null)
            {
                rtexMasterPage = new RTEXParameterPage(this);
				rtexMasterPage.Reload();
            }
        }

        public void Save(bool bCommit)
        {
			if (rtexMasterPage != null)
			{
                rtexMasterPage.Save(bCommit);
			}
        }

        #endregion

        #region TMP

        RTEXParameterPage rtexMasterPage;

        public HideParameterDelegate GetParameterFilter()
        {
            return null;
        }

        public void Dispose()
        {
            if (rtexMasterPage != null)
            {
                rtexMasterPage.Dispose();
            }
        }
        #endregion
    }
}
