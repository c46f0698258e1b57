// Stand-in for the host IDE platform: an online device, version 18.
using System;

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice18 : IOnlineDevice10
    {
        void GetTargetIdent(out string stDeviceTypeDescription, out string stDeviceTypeId, out string stDeviceDescription, out Version rtsVersion);
    }
}
