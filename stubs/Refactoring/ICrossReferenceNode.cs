// Stand-in for the host IDE platform: one reference to a name: where it stands in an object and how long it is.

namespace _3S.ElreVia.Refactoring
{
    public interface ICrossReferenceNode
    {
        long Position { get; }

        short PositionOffset { get; }

        int Length { get; }
    }
}
