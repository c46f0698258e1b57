// Stand-in for the native cam maths library: one cubic piece of a floating trapezoid,
// y = P0 + P1 w + P2 w^2 + P3 w^3 in the phase w from the piece's start.

public struct FT_Poly
{
    public double P0;
    public double P1;
    public double P2;
    public double P3;
}
