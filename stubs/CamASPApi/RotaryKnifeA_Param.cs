// Stand-in for the native cam maths library: the rotary knife profile: the sheet length W, the knife
// radius R, the synchronous length L (all in mm) and the number of knives N.

namespace Lorvolin.GMCProgrammer.GM.CAMObject
{
    public struct RotaryKnifeA_Param
    {
        public double W;
        public double R;
        public double L;
        public int N;
    }
}
