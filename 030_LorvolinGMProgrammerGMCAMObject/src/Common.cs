namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// Which end values of a segment the user may set (CAMStandardSegment.SetNodeStatus reads the
    /// bits: 8 start V, 4 end V, 2 start A, 1 end A); a value not set by the user follows from the
    /// segment's curve.
    /// </summary>
    public static class Common
    {
        /// <summary>The cubic fixes the accelerations from the velocities.</summary>
        public const int CODEPOLY3 = 12;
        public const int CODEPOLY5 = 15;
        public const int CODEFLOAT = 15;
        /// <summary>The knife cycle fixes all its end values.</summary>
        public const int CODEROTARYKNIFE = 0;
        /// <summary>Inner spline pieces take their end values from the spline chain.</summary>
        public const int CODESPLINE = 0;
        /// <summary>The first spline piece starts from given values.</summary>
        public const int CODESPLINEBEGIN = 10;
        /// <summary>The last spline piece ends at given values.</summary>
        public const int CODESPLINEEND = 5;
    }
}
