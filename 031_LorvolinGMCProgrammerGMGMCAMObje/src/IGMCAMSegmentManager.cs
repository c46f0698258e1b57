using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    /// <summary>
    /// 段类管理接口
    /// </summary>
    public interface IGMCAMSegmentManager : ICAMSegmentManager
    {
        /// <summary>
        /// CAM段生成处理
        /// </summary>
        /// <param name="cst">段类型字符串</param>
        /// <param name="start">始点</param>
        /// <param name="end">终点</param>
        /// <returns>段</returns>
        IGMCAMSegment CreateGMSegment(string cst, IGMCAMPoint start, IGMCAMPoint end);
    }
}
