using System.Collections.Generic;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    /// <summary>
    /// 台形処理(ft)扩展特性
    /// </summary>
    public interface IGMCAMSegmentFT : IGMCAMSegment
    {
        /// <summary>
        /// 台形処理用數據(ft)
        /// </summary>
        List<double> TrapezoidData { get; set; }

    }
}
