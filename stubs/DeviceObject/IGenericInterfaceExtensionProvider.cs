// Stand-in for the host IDE platform: calls named functions of a device's generic interface.

namespace _3S.ElreVia.DeviceObject
{
    public interface IGenericInterfaceExtensionProvider
    {
        bool IsFunctionAvailable(string stFunctionName);

        System.Xml.XmlDocument CallFunction(string stFunctionName, System.Xml.XmlDocument xmlDocument);
    }
}
