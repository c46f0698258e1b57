// Stand-in for the host IDE platform: named access rights of a device parameter.

namespace _3S.ElreVia.DeviceObject
{
    public static class ParameterAccessrightType
    {
        public const AccessRight Hidden = AccessRight.None;
    }
}
