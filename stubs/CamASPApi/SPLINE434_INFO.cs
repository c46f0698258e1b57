// Stand-in for the native cam maths library: one piece of a 4-3-4 spline chain: its kind (0 the
// first quartic, 1 a cubic, 2 the last quartic) and its two points.

namespace Lorvolin.GMCProgrammer.GM.Global
{
    public struct SPLINE434_INFO
    {
        public int SPLINETYPE;
        public CAMPOINT_INFO C0;
        public CAMPOINT_INFO C1;
    }
}
