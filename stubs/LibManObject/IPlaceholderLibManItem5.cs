// Stand-in for the host IDE platform: a placeholder library, fifth version.

namespace _3S.ElreVia.LibManObject
{
    public interface IPlaceholderLibManItem5 : ILibManItem5
    {
        ILibraryInfo EffectiveResolution { get; }
        string ResolutionInfo { get; }
    }
}
