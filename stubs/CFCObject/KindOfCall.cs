// Stand-in for the host IDE platform: how a CFC box calls its POU.

namespace _3S.ElreVia.CFCObject
{
    public enum KindOfCall
    {
        CallFBInstance,
    }
}
