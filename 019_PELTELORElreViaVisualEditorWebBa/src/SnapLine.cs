using System.Drawing;

namespace _3S.ElreVia.VisualEditor
{
    internal interface ISnapLine
    {
        Point Start { get; }

        Point End { get; }
    }

    /// <summary>
    /// How a snap line is drawn.
    /// </summary>
    internal enum SnapLineDrawType
    {
        Solid,
        Dashed
    }
}
