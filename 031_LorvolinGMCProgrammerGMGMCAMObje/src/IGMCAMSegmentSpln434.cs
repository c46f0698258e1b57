/*
 * Adds a settable ArrayList of spline members to the segment contract, so element types go
 * unchecked.
 */
using _3S.ElreVia.Core.Objects;
using System.Collections;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    /// <summary>
    /// 样条表达式434扩展特性
    /// </summary>
    public interface IGMCAMSegmentSpln434 : IGMCAMSegment
    {
        ArrayList SplineMembers { get; set; }
    }
}
