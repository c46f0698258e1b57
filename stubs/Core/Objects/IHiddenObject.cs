// Stand-in for the host IDE platform: an object hidden from the user (such as a hidden application).

namespace _3S.ElreVia.Core.Objects
{
    public interface IHiddenObject
    {
    }
}
