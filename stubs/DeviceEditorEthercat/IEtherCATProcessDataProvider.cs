// Stand-in for the EtherCAT device editor plug-in (not in this repository): tells EtherCAT slaves apart and gives their process data objects.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorEthercat
{
    public interface IEtherCATProcessDataProvider
    {
        bool IsEtherCATSlave(IDeviceObject device);
    }
}
