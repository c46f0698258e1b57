/*
 * Bundles an editor frame or I/O module editor helper with a connector id so that parameters of
 * that connector can be read and written by number. Reads resolve the connector through
 * ParamHelper.GetConnector, and writes go through ParamHelper.SetConfigParameter.
 */
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// helper to combine IConnectorEditor and IParameterAccess
    /// </summary>
    public class ParamAccess
    {
        private readonly IConnectorEditorFrame m_editor;
        private readonly IIoModuleEditorHelper m_editorhelper;
        private readonly int m_nConnectorId;

        public ParamAccess(IConnectorEditorFrame editor, IIoModuleEditorHelper editorhelper, int nConnectorId)
        {
            // At least one of editor or editorhelper must be given; either may be null, and both
            // are passed on to ParamHelper as they are.
            if ((editor == null) && (editorhelper == null)) throw new System.ArgumentException("editor and editorhelper both null");
            m_editor = editor;
            m_editorhelper = editorhelper;
            m_nConnectorId = nConnectorId;
        }

        /// <summary>
        /// determine a iec value
        /// </summary>
        public string Read(long lParameterId)
        {
            // Null is returned both when no connector is found and when the parameter number does
            // not exist on it.
            IConnector conCANDevice = GetConnectorToRead();
            if (conCANDevice == null) return null;
            IParameter param = conCANDevice.HostParameterSet.GetParameter(lParameterId);
            if (param == null) return null;
            return param.Value;
        }

        /// <summary>
        /// set a param, create if not existing
        /// </summary>
        public bool Write(long lParamNumber, string sValue, string sName, string sType)
        {
            // Both access rights are set to atWrite; the name and type matter when the parameter
            // has to be created.
            return ParamHelper.SetConfigParameter(m_editor, m_editorhelper, m_nConnectorId,
                lParamNumber, sValue, sName, AccessRight.atWrite, AccessRight.atWrite, sType);
        }

        public IConnector GetConnectorToRead()
        {
            return ParamHelper.GetConnector(m_editor, m_editorhelper, m_nConnectorId, false);
        }
    }
}
