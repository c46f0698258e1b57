// Stand-in for the host IDE platform: a host parameter of a connector, as its device description gives it; its elements are HostDataElements.
using System.Xml.Linq;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostParameter : HostDataElement, IParameter
    {
        public HostParameter(XElement description) : base(description)
        {
        }

        /// <summary>A parameter added to a connector after its description: no value, no sub-elements.</summary>
        public HostParameter(long lId, string stName, AccessRight onlineAccess, AccessRight offlineAccess, string stType) : base(lId, stName, onlineAccess, offlineAccess, stType)
        {
        }
    }
}
