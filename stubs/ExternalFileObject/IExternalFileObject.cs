// Stand-in for the host IDE platform: an external file object.

namespace _3S.ElreVia.ExternalFileObject
{
    public interface IExternalFileObject
    {
    }
}
