// Stand-in for the host IDE platform: how a stored field is duplicated when its object is copied.

namespace _3S.ElreVia.Core.Components
{
    public enum DuplicationMethod
    {
        None,
        Reference,
        Shallow,
        ShallowCopy,
        ValueCopy,
        Copy,
        Clone,
        Deep,
        DeepCopyClone
    }
}
