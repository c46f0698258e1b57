// Stand-in for the host IDE platform: a library placeholder and the library it resolves to.

namespace _3S.ElreVia.LibManObject
{
    public interface IPlaceholderLibManItem : ILibManItem
    {
        ILibManItem EffectiveResolution { get; }
    }
}
