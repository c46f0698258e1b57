// Stand-in for the native cam maths library: the pieces of a floating trapezoid: their number, their
// widths and the phases where they end, as fractions of the segment.

public struct FTSubSeg
{
    public int NUM;
    public double[] W;
    public double[] X;
}
