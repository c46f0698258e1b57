// Stand-in for the host IDE platform: a licensed software metric provider told of code and object changes.
using System;

namespace _3S.ElreVia.LicenseManagement
{
    public interface ILicensedSoftwareMetricProvider2 : ILicensedSoftwareMetricProvider
    {
        void CodeChanged(Guid applicationGuid, bool bClean);

        bool ObjectAdded(Guid objectGuid, Guid parentObjectGuid);

        bool ObjectRemoved(Guid objectGuid);

        bool ObjectRenamed(Guid objectGuid);
    }
}
