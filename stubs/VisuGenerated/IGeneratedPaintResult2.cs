// Stand-in for the host IDE platform: the generated paint commands of one visualization element.
using System.Drawing;

namespace _3S.ElreVia.VisuGenerated
{
    public interface IGeneratedPaintResult2
    {
        Rectangle Bounds { get; }

        float Angle { get; }

        Point? Center { get; }

        Point[] Points { get; }

        byte[][] PaintCommands { get; }
    }
}
