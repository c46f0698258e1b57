using System.Collections.Generic;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    /// <summary>
    /// CAM对象接口
    /// </summary>
    public interface IGMCAMObject : ICAMObject3
    {
        #region FB功能块相关接口

        /// <summary>
        /// The distance between curve points
        /// </summary>
        string Distance { get; set; }

        /// <summary>
        /// 编译版本
        /// </summary>
        string CompileVersion { get; }


        /// <summary>
        /// Whether the master area is filled in automatically, paired with IsSlaveAreaAutoSet for
        /// the slave axis.
        /// </summary>
        bool IsAutoSet { get; set; }
        /// <summary>
        /// 从动轴是否自动补完
        /// </summary>
        bool IsSlaveAreaAutoSet { get; set; }

        /// <summary>
        /// 记录从动轴上一次最大值设置
        /// </summary>
        string EditorSlaveMaxSetting { get; set; }

        /// <summary>
        /// 记录从动轴上一次最小值设置
        /// </summary>
        string EditorSlaveMinSetting { get; set; }


        /// <summary>
        /// 取得段设定的最大座標
        /// </summary>
        double MaxPostion { get; }
        /// <summary>
        /// 取得段设定的最小座標
        /// </summary>
        double MinPostion { get; }

        /// <summary>
        /// 曲線属性列表(自动编程下曲线数据列表)
        /// </summary>
        Dictionary<string, List<double>> Profiledatas { get; }
        #endregion

        #region 可以操作段
        /// <summary>
        /// Inserts a new segment before the given one; returns false when insertion is not done.
        /// </summary>
        bool InsertSegment(IGMCAMSegment beforesegment);
        /// <summary>
        /// Changes segment n from its start and end points; the point type says which end is being
        /// edited.
        /// </summary>
        bool ModifySegment(int n, ICAMPoint startpoint, ICAMPoint endpoint, PointTypeOfSegment pointTypeOfSegment);
        bool UpdateSegmentForSpline(bool type, bool needtoupdate);
        bool ClearSegmentNotCompleted();
        /// <summary>
        /// Replaces segment n with a trapezoid segment carrying its own trapezoid data.
        /// </summary>
        bool ModifySegmentFT(int n, IGMCAMSegmentFT segmentFT);
        /// <summary>
        /// True when any segment is a rotary-knife segment, whose profile data then applies.
        /// </summary>
        bool HasSegRotary();

        // 修改段，改变轮廓
        bool ModifyGMSegmentModelRotaryknife(string cst, List<double> profilesdata);

        /// <summary>
        /// 获取曲线数据列表
        /// </summary>
        /// <param name="cst">曲线类型</param>
        /// <returns>曲线数据列表</returns>
        List<double> GetProfilesdata(string cst);
        /// <summary>
        /// Finds the nearest curve point in relation to given position value
        /// </summary>
        /// <param name="x">value to find the curve point near</param>
        /// <param name="type"> type of closest point for X or Y</param>
        /// <returns>Nearest CAM point from X position</returns>
        ICAMPoint GetClosestPoint(double x, string type);
        /// <summary>
        /// Segments still flagged as not completed, which ClearSegmentNotCompleted removes and
        /// CheckPolynominal fills.
        /// </summary>
        List<IGMCAMSegment> GetnotCompeletedSegments();
        /// <summary>
        /// Checks that polynomial segments meet the object's continuity requirement.
        /// </summary>
        bool CheckContinuityForPolynomial();
        #endregion
        // must supply segment(type & start & end)
        // any point in the start and end which corresponding to a NULL in the member is non user defined
        // this function consider the continuity requirement of the object 
        bool CreateSegment(string segtype, ICAMPoint start, ICAMPoint end, List<double> trapezoidData);

        // update all segment
        void UpdateSegments();

        // clear all segment
        void ClearAllSegment();

        // 用多项式补完段
        bool CheckPolynominal(string segtype);
    }
}
