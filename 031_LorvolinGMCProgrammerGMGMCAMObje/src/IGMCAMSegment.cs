/*
 * Adds a completion flag, an editability code and endpoint assignment to the base CAM segment
 * contract.
 */
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Objects;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    public interface IGMCAMSegment : ICAMSegment2
    {
        bool IsCompeleted { get; }
        int CodeEditable { get; }
        bool SetPointNotUpdate(ICAMPoint start, ICAMPoint end);
    }
}
