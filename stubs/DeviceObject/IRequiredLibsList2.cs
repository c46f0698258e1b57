// Stand-in for the host IDE platform: the list of libraries a device requires.
using System.Collections;

namespace _3S.ElreVia.DeviceObject
{
    public interface IRequiredLibsList2 : IEnumerable
    {
        void AddRequiredLib(string stLibName, string stVendor, string stVersion, string stIdentifier, string stPlaceholderLib);
    }
}
