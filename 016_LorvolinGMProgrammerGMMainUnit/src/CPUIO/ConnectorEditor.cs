using _3S.ElreVia.DeviceEditor;

namespace Lorvolin.GMProgrammer.GMMainUnit.CPUIO
{
    /// <summary>
    /// CPUIO Editor
    /// </summary>
    internal class ConnectorEditor : IConnectorEditor
    {
        #region Public Members
        /// <summary>Gets the property sheet pages of this editor.</summary>
        public IEditorPage[] Pages
        {
            get
            {
                // Empty until Reload has created the page, so no page is shown before the first
                // Reload.
                if (this.cpuIOPage != null)
                {
                    return new IEditorPage[] { this.cpuIOPage };
                }
                else
                {
                    return new IEditorPage[0];
                }
            }
        }

        /// <summary>
        /// Gets the entry ID this editor displays
        /// </summary>
        public int ConnectorId { get; set; }

        /// <summary>
        /// Gets the connector editor frame. 
        /// Provides a back link to the editor frame. 
        /// </summary>
        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        /// <summary>
        /// Gets HideGenericEditor
        /// </summary>
        public bool HideGenericEditor => true;

        /// <summary>Gets the parameter filter</summary>
        public HideParameterDelegate GetParameterFilter()
        {
           // No filter; with the generic editor hidden, this page is the only view of the
           // parameters.
           return null;
        }

        /// <summary>Reload endpoint data.</summary>
        public void Reload()
        {
            // The first call only creates the page and links it to this editor. The page reads the
            // parameters in its own Load event, so refreshing is needed only on later calls.
            if (cpuIOPage == null)
            {
                cpuIOPage = new CPUIOPage();
                cpuIOPage.SetEditor(this);
            }
            else
            {
                cpuIOPage.Reload();
            }
        }

        /// <summary>
        /// Save endpoint data
        /// </summary>
        /// <param name="bCommit">Indicates whether the user validates their changes.</param>
        public void Save(bool bCommit)
        {
            // Nothing is saved if Reload has never run.
            if(cpuIOPage != null)
            {
                cpuIOPage.Save(bCommit);
            }
        }

        #endregion Public Members


        #region Private Members
        /// <summary>CPU I/O setting page</summary>
        private CPUIOPage cpuIOPage;

        /// <summary>Dispose()
        /// Performs final cleanup
        /// </summary>
        public void Dispose()
        {
            this.cpuIOPage?.Dispose();
        }
        #endregion Private Members
    }
}
