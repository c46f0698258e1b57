// Stand-in for the native cam maths library: a cam point as the library takes it.

public struct CAMPOINT_INFO
{
    public double X;
    public double Y;
    public double V;
    public double A;
    public double J;
}
