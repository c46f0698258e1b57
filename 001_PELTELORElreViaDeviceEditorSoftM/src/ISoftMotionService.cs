using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The mapping tables of one drive connector, for the mapping control of a drive page.
    /// </summary>
    public interface ISoftMotionService
    {
        IConnector Connector { get; }

        void RequestWritableConnector();

        int SetMappingTable(string sTableName, uint uiParamBase, DataGridView dgv);

        void UpdateMappingTable(DataGridView dgvInputs, DataGridView dgvOutputs, ref int iNumberInputs, ref int iNumberOutputs);

        void ReadParamsFromMappingTable(int iNumberParams, uint uiParamBase, DataGridView dgv);

        void ReadMappingParamsFromConfig(int iNumberParams, uint uiParamBase, DataGridView dgv);

        IEnumerable<IMessage> DoAutoMapping();
    }
}
