// Stand-in for the host IDE platform: edits an I/O module of the device tree.

namespace _3S.ElreVia.DeviceObject
{
    public interface IIoModuleEditorHelper
    {
        IConnector GetConnector(bool bParent);

        void Save(bool bCommit, object editor);
    }
}
