/*
 * Hosts one PLC parameter page as a connector editor. The page is built on the first Reload and
 * reused afterwards. Save and Dispose forward to it once it exists and do nothing before that.
 */
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMFTP.PLCParameter
{
    /// <summary>
    /// PLC parameter connector editor
    /// </summary>
    public class PLCParameterEditor : IConnectorEditor
    {
        #region Private Fields

        private PLCParameterPage page;

        #endregion Private Fields

        #region Properties

        public int ConnectorId { get; set; }

        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        public bool HideGenericEditor
        {
            get { return true; }
        }

        public IEditorPage[] Pages
        {
            get
            {
                // Until Reload has created the page, this returns an empty array rather than null.
                if (page != null)
                {
                    return new IEditorPage[] { page };
                }
                else
                {
                    return new IEditorPage[] { };
                }
            }
        }

        #endregion Properties

        #region Methods

        public HideParameterDelegate GetParameterFilter()
        {
            return null;
        }

        public void Reload()
        {
            // On the first call the page is created and linked back to this editor through
            // SetEditor. page.Reload runs only on later calls.
            if (page == null)
            {
                page = new PLCParameterPage();
                page.SetEditor(this);
            }
            else
                page.Reload();
        }

        public void Save(bool bCommit)
        {
            if (page != null)
            {
                // Passes bCommit through unchanged; a Save before the first Reload has no effect.
                page.Save(bCommit);
            }
        }

        public void Dispose()
        {
            if (page != null)
            {
                page.Dispose();
            }
        }

        #endregion Methods
    }
}
