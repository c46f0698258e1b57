using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    /// <summary>
    /// Point with per-value automatic flags; a flagged value is derived from neighbours rather than
    /// set by the user.
    /// </summary>
    [ReleasedInterfaceAttribute]
    public interface IGMCAMPoint : ICAMPoint2
    {
        /// <summary>
        /// Indicates whether the y position of this point will be used to generate automatically other values
        /// </summary>
        bool IsYautomatic { get; set; }

        /// <summary>
        /// Indicates whether the v velocity of this point will be used to generate automatically other values
        /// </summary>
        bool IsVautomatic { get; set; }

        /// <summary>
        /// Indicates whether the a acceleration of this point will be used to generate automatically other values
        /// </summary>
        bool IsAautomatic { get; set; }

        /// <summary>
        /// Indicates whether the j jerk  of this point will be used to generate automatically other values
        /// </summary>
        bool IsJautomatic { get; set; }

        /// <summary>
        /// Set once the x position is fixed, so completion can skip it.
        /// </summary>
        bool IsXCompleted { get; set; }

        bool IsYCompleted { get; set; }

        /// <summary>
        /// Records which end of a segment this point is, or a change of segment type.
        /// </summary>
        PointTypeOfSegment PointTypeOfSegment { get; set; }
    }
    /// <summary>
    /// The editor names the edited start point pos or Prev (the side of the previous segment),
    /// the edited end point end or Next, and an edit of neither end None.
    /// </summary>
    public enum PointTypeOfSegment
    {
        Start = 0,
        pos = Start,
        Prev = Start,
        End = 1,
        end = End,
        Next = End,
        TypeChang = 2,
        Unknown = 3,
        None = Unknown
    }
}
