// Stand-in for the host IDE platform: the device repository, seventh version (import and removal).
using System;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceRepository7 : IDeviceRepository
    {
        event EventHandler<DeviceRepositoryEventArgs> DescriptionInstalled;
        event EventHandler<DeviceRepositoryEventArgs> DescriptionUpdated;

        IDeviceIdentification ImportDevice(string stFile, IRepositorySource source, Guid converterFactoryGuid, bool bOverwrite);
    }
}
