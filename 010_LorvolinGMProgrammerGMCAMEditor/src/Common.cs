using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Segment type names the editor tests for, the tappet drawing sizes in pixels, and the
    /// continuity requirement of a cam as one byte (bit 0 position, 1 velocity, 2 acceleration,
    /// 3 jerk), the form the .gmcam file keeps it in.
    /// </summary>
    internal static class Common
    {
        public const string SEGMENTTYPEOFUNKNOWN = "unknown";
        public const string SEGMENTTYPEOFSPLINE = "Spline 4-3-4";

        /// <summary>
        /// Half the size of a tappet's cross.
        /// </summary>
        public const int TAPPETSIZE = 10;
        public const int TAPPETARROWSIZE = 4;
        public const int TAPPETTRACKHEIGHT = 50;
        /// <summary>
        /// Width of the strip left of a track that holds its ID box.
        /// </summary>
        public const int TAPPETTEXTWIDTH = 60;

        public static byte GetContinuityReq(IGMCAMObject co)
        {
            byte b = 0;
            for (int i = 0; i < 4; i++)
            {
                if (co.GetContinuityRequirement(i))
                    b |= (byte)(1 << i);
            }
            return b;
        }

        public static void SetContinuityReq(IGMCAMObject co, byte b)
        {
            for (int i = 0; i < 4; i++)
                co.SetContinuityRequirement(i, (b & (1 << i)) != 0);
        }
    }
}
