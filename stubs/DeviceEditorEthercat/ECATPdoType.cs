// Stand-in for the EtherCAT device editor plug-in (not in this repository): the direction of a process data object.

namespace _3S.ElreVia.DeviceEditorEthercat
{
    public enum ECATPdoType
    {
        Input,
        Output
    }
}
