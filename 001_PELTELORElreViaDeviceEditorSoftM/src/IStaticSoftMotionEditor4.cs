using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The SoftMotion drive editor's services for other plug-ins: which module types are SoftMotion
    /// drives and encoders, an axis' ramp type, and the I/O mapping tables of a drive connector.
    /// (Compiled into the SoftMotion plug-in, which this part references, because that plug-in
    /// uses it too.)
    /// </summary>
    public interface IStaticSoftMotionEditor4
    {
        bool IsSMDriveModuleType(int nModuleType);

        bool IsSMEncoderModuleType(int nModuleType);

        EAxisRampType GetRampType(IDeviceObject dev);

        int SetMappingTable(IConnector con, string sTableName, uint uiParamBase, DataGridView dgv);

        void UpdateMappingTable(IConnector con, DataGridView dgvInputs, DataGridView dgvOutputs, ref int iNumberInputs, ref int iNumberOutputs);

        void ReadParamsFromMappingTable(IConnector con, int iNumberParams, uint uiParamBase, DataGridView dgv);

        void ReadMappingParamsFromConfig(IConnector con, int iNumberParams, uint uiParamBase, DataGridView dgv);

        IEnumerable<IMessage> DoAutoMapping(IConnectorEditorFrame frame, IConnector con);
    }
}
