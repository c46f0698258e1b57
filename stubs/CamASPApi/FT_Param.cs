// Stand-in for the native cam maths library: the seven cubic pieces of a floating trapezoid (the
// five-piece form leaves P6X and P7X unused).

public struct FT_Param
{
    public FT_Poly P1X;
    public FT_Poly P2X;
    public FT_Poly P3X;
    public FT_Poly P4X;
    public FT_Poly P5X;
    public FT_Poly P6X;
    public FT_Poly P7X;
}
