using System.Collections.Generic;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    /// <summary>
    /// The cam segment for rotary knife  
    /// 旋转刀调用cam对象
    /// </summary>
    public interface IGMCAMSegmentRotaryknife
    {
        /// <summary>
        /// Profile values supplied as the rotary-knife curve data.
        /// </summary>
        List<double> Profiles { get; set; }
    }
}
