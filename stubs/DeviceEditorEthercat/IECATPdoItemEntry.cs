// Stand-in for the EtherCAT device editor plug-in (not in this repository): one entry of a process data object, its IEC address and the variables mapped to it.
using System.Collections.Generic;

namespace _3S.ElreVia.DeviceEditorEthercat
{
    public interface IECATPdoItemEntry
    {
        uint Index { get; }

        byte SubIndex { get; }

        string DataType { get; }

        string IECAddress { get; }

        IEnumerable<KeyValuePair<string, string>> MappedVariable { get; }
    }
}
