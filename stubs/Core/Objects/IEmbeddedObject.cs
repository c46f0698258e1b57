// Stand-in for the host IDE platform: an object embedded in a project object.

namespace _3S.ElreVia.Core.Objects
{
    public interface IEmbeddedObject
    {
    }
}
