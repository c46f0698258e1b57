using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The mapping tables of a drive (inputs and outputs: which drive object each SoftMotion signal
    /// is mapped to), editable, with a button that switches the drive to automatic mapping.
    /// </summary>
    internal class MappingControl : UserControl
    {
        private readonly DataGridView dgvInputs = new DataGridView { Name = "dgvInputs", Dock = DockStyle.Top, Height = 120, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly DataGridView dgvOutputs = new DataGridView { Name = "dgvOutputs", Dock = DockStyle.Top, Height = 120, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Button btnAutoMapping = new Button { Name = "btnAutoMapping", Dock = DockStyle.Top, Text = Strings.Mapping_AutomaticButton };
        private ISoftMotionService m_service;
        private int m_nInputs;
        private int m_nOutputs;
        /// <summary>
        /// True while this code fills the grids, so that CellValueChanged does not write back the
        /// values it has just read.
        /// </summary>
        private bool m_bUpdatingData;

        public MappingControl()
        {
            // With Dock set to Top, the control added last ends up topmost. The adds are therefore
            // in reverse: inputs first, then outputs, then the button at the bottom.
            Controls.Add(btnAutoMapping);
            Controls.Add(dgvOutputs);
            Controls.Add(dgvInputs);
            // The lambdas read the entry counts when the event fires, so they use the counts from
            // the latest ReadParams.
            dgvInputs.CellValueChanged += (s, e) => StoreTable(dgvInputs, m_nInputs, DeviceParameter.NUMBEROFINPUTSTANDARDMAPPINGS);
            dgvOutputs.CellValueChanged += (s, e) => StoreTable(dgvOutputs, m_nOutputs, DeviceParameter.NUMBEROFOUTPUTSTANDARDMAPPINGS);
            btnAutoMapping.Click += (s, e) => DoAutoMapping();
        }

        public void Initialize(ISoftMotionService service)
        {
            m_service = service;
        }

        /// <summary>
        /// Initialize must have been called first. The service fills both grids and sets both
        /// counts.
        /// </summary>
        public void ReadParams()
        {
            m_bUpdatingData = true;
            m_service.UpdateMappingTable(dgvInputs, dgvOutputs, ref m_nInputs, ref m_nOutputs);
            m_bUpdatingData = false;
        }

        public bool HasMappings()
        {
            // True when at least one input or output mapping was read.
            return m_nInputs + m_nOutputs > 0;
        }

        private void StoreTable(DataGridView dgv, int nEntries, uint uiParamBase)
        {
            if (m_bUpdatingData)
                return;
            // A writable connector is requested before every write.
            m_service.RequestWritableConnector();
            m_service.ReadParamsFromMappingTable(nEntries, uiParamBase, dgv);
        }

        /// <summary>
        /// Reports the outcome in the message area and shows the tables as they are now stored.
        /// </summary>
        private void DoAutoMapping()
        {
            m_service.RequestWritableConnector();
            APEnvironment.MessageStorage.ClearMessages(MessageCatMapping.Inst);
            foreach (IMessage message in m_service.DoAutoMapping())
                APEnvironment.MessageStorage.AddMessage(MessageCatMapping.Inst, message);
            // The tables are refilled using the counts from the last ReadParams. The flag keeps
            // the refill from being stored again.
            m_bUpdatingData = true;
            m_service.ReadMappingParamsFromConfig(m_nInputs, DeviceParameter.NUMBEROFINPUTSTANDARDMAPPINGS, dgvInputs);
            m_service.ReadMappingParamsFromConfig(m_nOutputs, DeviceParameter.NUMBEROFOUTPUTSTANDARDMAPPINGS, dgvOutputs);
            m_bUpdatingData = false;
        }
    }
}
