/*
 * Provides a connector editor whose only content is one initial-configuration page, created lazily
 * by Reload and released by Dispose. Until Reload runs, and again after Dispose, Pages is an empty
 * array. Save writes nothing, GetParameterFilter returns null, and HideGenericEditor is false.
 */
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;

namespace Lorvolin.GMProgrammer.GMInitialConfiguration
{
    public class InitialConfigEditor : IConnectorEditor
    {
        public int ConnectorId
        {
            get;
            set;
        }

        public IConnectorEditorFrame ConnectorEditorFrame
        {
            get;
            set;
        }

        public HideParameterDelegate GetParameterFilter()
        {
            return null;
        }

        public bool HideGenericEditor
        {
            get { return false; }
        }

        private InitialConfigPage _InitialConfigPage = null;
        public IEditorPage[] Pages
        {
            get
            {
                // Callers get a fresh array on each read, holding the page only once Reload has
                // created it.
                if (_InitialConfigPage != null)
                {
                    return new IEditorPage[] { _InitialConfigPage };
                }
                return new IEditorPage[0];
            }
        }

        public void Reload()
        {
            if (_InitialConfigPage == null)
            {
                // Later Reload calls reuse the existing page, so one editor never holds two pages.
                _InitialConfigPage = new InitialConfigPage(this);
            }
        }

        public void Save(bool bCommit)
        {
            // Do nothing
        }

        public void Dispose()
        {
            if (_InitialConfigPage != null)
            {
                _InitialConfigPage.Dispose();
            }
            // Clearing the field lets a later Reload build a new page and makes Pages empty
            // meanwhile.
            _InitialConfigPage = null;
        }
    }
}
