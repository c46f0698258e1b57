// Stand-in for the host IDE platform: hands out the one shared instance of a plug-in type.

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface ISharedSingleInstanceProvider<T>
    {
        T Value { get; }
    }
}
