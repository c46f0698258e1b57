// Stand-in for the host IDE platform: the header of an online service reply.

namespace _3S.ElreVia.Core.Online
{
    public interface IServiceHeader
    {
        ushort CommandGroup { get; }

        ushort Command { get; }
    }
}
