namespace _3S.ElreVia.AxisGroupObject
{
    /// <summary>
    /// A position inside an axis group, encoded into the 64-bit positions of messages and
    /// find/replace.
    /// </summary>
    public interface IAxisGroupPosition
    {
        AxisGroupPositionPart Part { get; }

        uint Id { get; }

        uint Column { get; }

        long PositionRegular { get; }

        long PositionLM { get; }
    }
}
