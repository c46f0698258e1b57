// Stand-in for the EtherCAT device editor plug-in (not in this repository): a process data object of a slave and its mapped entries.
using System.Collections.Generic;

namespace _3S.ElreVia.DeviceEditorEthercat
{
    public interface IECATPdoItem
    {
        ECATPdoType PdoType { get; }

        uint Index { get; }

        IEnumerable<IECATPdoItemEntry> MappedItems { get; }
    }
}
