// Stand-in for the native cam maths library: the phases where the synchronous range of a rotary
// knife cycle begins (X1) and ends (X2).

namespace Lorvolin.GMCProgrammer.GM.CAMObject
{
    public struct RotrayKnifeA_SubSeg
    {
        public double X1;
        public double X2;
    }
}
