using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The SoftMotion drive editor's services for other plug-ins. A mapping table of a drive
    /// connector is held in its host parameters: the table's base parameter holds the number of
    /// entries, the parameters after it one entry each (the SoftMotion signal as its name, the
    /// drive object the signal is mapped to as its value).
    /// </summary>
    [TypeGuid("{C3D82A8D-DB08-49bc-8EDB-B2381E391579}")]
    public class StaticSoftMotionEditor : IStaticSoftMotionEditor4
    {
        private static readonly int[] DriveModuleTypes =
        {
            SMConstants.SM_DRIVE_GENERAL, SMConstants.SM_DRIVE_POSCONTROL, SMConstants.SM_DRIVE_CAN, SMConstants.SM_DRIVE_ETHERCAT,
            SMConstants.SM_DRIVE_SPECIFIC, SMConstants.SM_DRIVE_SERCOSIII, SMConstants.SML_DRIVE_CAN, SMConstants.SML_DRIVE_ETHERCAT,
            SMConstants.SM_DRIVE_LOGIC, SMConstants.SML_DRIVE_CiA402_GENERIC, SMConstants.SM_DRIVE_CiA402_GENERIC
        };

        private static readonly int[] EncoderModuleTypes =
        {
            SMConstants.SM_ENCODER, SMConstants.SM_ENCODER_FIX, SMConstants.SM_ENCODER_CAN, SMConstants.SM_ENCODER_ETHERCAT
        };

        public bool IsSMDriveModuleType(int nModuleType)
        {
            return DriveModuleTypes.Contains(nModuleType);
        }

        public bool IsSMEncoderModuleType(int nModuleType)
        {
            return EncoderModuleTypes.Contains(nModuleType);
        }

        /// <summary>
        /// The ramp type of the device's SoftMotion drive connector; throws when the device has no
        /// such connector or it has no ramp type.
        /// </summary>
        public EAxisRampType GetRampType(IDeviceObject dev)
        {
            IConnector con = dev.Connectors.FirstOrDefault(c => IsSMDriveModuleType(c.ModuleType))
                ?? throw new InvalidOperationException(dev.MetaObject?.Name + " is no SoftMotion drive.");
            IParameter param = con.HostParameterSet.GetParameter(DeviceParameter.RAMPTYPE)
                ?? throw new InvalidOperationException(dev.MetaObject?.Name + " has no ramp type.");
            return (EAxisRampType)int.Parse(param.Value.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills the grid with the table's entries (signal, mapped object) and returns their number.
        /// </summary>
        public int SetMappingTable(IConnector con, string sTableName, uint uiParamBase, DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.Rows.Clear();
            dgv.Columns.Add("Signal", sTableName);
            dgv.Columns.Add("Object", Strings.Mapping_Object);
            dgv.Columns[0].ReadOnly = true;
            int nEntries = GetTableSize(con, uiParamBase);
            for (uint i = 1; i <= nEntries; i++)
            {
                IParameter entry = con.HostParameterSet.GetParameter(uiParamBase + i);
                dgv.Rows.Add(entry?.VisibleName, entry?.Value);
            }
            return nEntries;
        }

        public void UpdateMappingTable(IConnector con, DataGridView dgvInputs, DataGridView dgvOutputs, ref int iNumberInputs, ref int iNumberOutputs)
        {
            iNumberInputs = SetMappingTable(con, Strings.Mapping_Inputs, DeviceParameter.NUMBEROFINPUTSTANDARDMAPPINGS, dgvInputs);
            iNumberOutputs = SetMappingTable(con, Strings.Mapping_Outputs, DeviceParameter.NUMBEROFOUTPUTSTANDARDMAPPINGS, dgvOutputs);
        }

        /// <summary>
        /// Stores the objects of the grid's rows into the table's entries.
        /// </summary>
        public void ReadParamsFromMappingTable(IConnector con, int iNumberParams, uint uiParamBase, DataGridView dgv)
        {
            for (int i = 0; i < iNumberParams && i < dgv.Rows.Count; i++)
            {
                IParameter entry = con.HostParameterSet.GetParameter(uiParamBase + 1 + (uint)i);
                string stObject = Convert.ToString(dgv.Rows[i].Cells[1].Value) ?? "";
                if (entry != null && entry.Value != stObject)
                    entry.Value = stObject;
            }
        }

        /// <summary>
        /// Shows the table's stored objects in the grid's rows.
        /// </summary>
        public void ReadMappingParamsFromConfig(IConnector con, int iNumberParams, uint uiParamBase, DataGridView dgv)
        {
            for (int i = 0; i < iNumberParams && i < dgv.Rows.Count; i++)
                dgv.Rows[i].Cells[1].Value = con.HostParameterSet.GetParameter(uiParamBase + 1 + (uint)i)?.Value;
        }

        /// <summary>
        /// Switches the drive to automatic mapping: the flag is set and the entries of both tables
        /// are emptied, so the drive maps its standard signals itself.
        /// </summary>
        public IEnumerable<IMessage> DoAutoMapping(IConnectorEditorFrame frame, IConnector con)
        {
            IConnector conWrite = frame?.GetConnector(con.ConnectorId, true) ?? con;
            IParameterSet parameters = conWrite.HostParameterSet;
            IParameter flag = parameters.GetParameter(DeviceParameter.AUTOMATICMAPPING)
                ?? parameters.AddParameter(DeviceParameter.AUTOMATICMAPPING, "AutomaticMapping", AccessRight.Read, AccessRight.ReadWrite, ChannelType.None, "std:BOOL");
            if (flag == null)
                return new IMessage[] { new Message(Severity.Error, Strings.Mapping_AutomaticNotPossible) };
            flag.Value = "TRUE";
            int nCleared = 0;
            foreach (uint uiBase in new[] { DeviceParameter.NUMBEROFINPUTSTANDARDMAPPINGS, DeviceParameter.NUMBEROFOUTPUTSTANDARDMAPPINGS })
            {
                int nEntries = GetTableSize(conWrite, uiBase);
                for (uint i = 1; i <= nEntries; i++)
                    parameters.GetParameter(uiBase + i).Value = "";
                nCleared += nEntries;
            }
            return new IMessage[] { new Message(Severity.Information, string.Format(Strings.Mapping_AutomaticSet_1, nCleared)) };
        }

        /// <summary>
        /// The number of entries in the table's base parameter, held to the entries there are.
        /// </summary>
        private static int GetTableSize(IConnector con, uint uiParamBase)
        {
            IParameter count = con.HostParameterSet.GetParameter(uiParamBase);
            if (count == null || !int.TryParse(count.Value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int nEntries))
                return 0;
            int n = 0;
            while (n < nEntries && con.HostParameterSet.Contains(uiParamBase + 1 + (uint)n))
                n++;
            return n;
        }
    }
}
