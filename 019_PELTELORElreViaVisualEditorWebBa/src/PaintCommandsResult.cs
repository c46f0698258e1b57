using System.IO;
using System.Linq;

using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisuGenerated;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    /// <summary>
    /// The generated paint result of one element in the form the data file carries it.
    /// </summary>
    internal class PaintCommandsResult
    {
        internal PaintCommandsResult(IGeneratedPaintResult2 paintResult, IVisualElem elem)
        {
            Location = new ElemLocation(paintResult.Bounds.X, paintResult.Bounds.Y, paintResult.Bounds.Width, paintResult.Bounds.Height, paintResult.Angle);
            SelectionInfo = new ElemSelectionInfo(paintResult);
            // Null commands count as none: CommandCount 0 and empty Data.
            byte[][] commands = paintResult.PaintCommands ?? new byte[0][];
            CommandCount = commands.Length;
            // Data holds the commands back to back with nothing between them. Commands of 3 and 5
            // bytes give 8 bytes of Data and a CommandCount of 2.
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (byte[] command in commands)
                {
                    stream.Write(command, 0, command.Length);
                }
                Data = stream.ToArray();
            }
        }

        internal ElemLocation Location { get; }

        internal ElemSelectionInfo SelectionInfo { get; }

        internal int CommandCount { get; }

        internal byte[] Data { get; }

        internal class ElemLocation
        {
            internal ElemLocation(int x, int y, int w, int h, float angle)
            {
                X = x;
                Y = y;
                W = w;
                H = h;
                Angle = angle;
            }

            internal int X { get; }
            internal int Y { get; }
            internal int W { get; }
            internal int H { get; }
            internal float Angle { get; }
        }

        internal class ElemSelectionInfo
        {
            internal ElemSelectionInfo(IGeneratedPaintResult2 paintResult)
            {
                HasCenter = paintResult.Center.HasValue;
                if (HasCenter)
                {
                    // CenterData stays null when there is no center.
                    CenterData = new int[] { paintResult.Center.Value.X, paintResult.Center.Value.Y };
                }
                // The points are flattened as x, y pairs, so two points give 4 ints. Without
                // points, PointData is null and PointCount is 0.
                PointData = paintResult.Points?.SelectMany(p => new int[] { p.X, p.Y }).ToArray();
                PointCount = paintResult.Points?.Length ?? 0;
            }

            internal bool HasCenter { get; }
            internal int[] CenterData { get; }
            internal int PointCount { get; }
            internal int[] PointData { get; }
        }
    }
}
