/*
 * Implements one segment of a 4-3-4 spline whose normalized position is the quartic p4 t^4 + p3
 * t^3 + p2 t^2 + p1 t + p0, with its derivatives taken from the same coefficients. A spline is
 * built from a list of these segments. The static CalcSpline first sets the boundary values at the
 * members' points, by a closed formula for one or two segments or by a native pre-calculation for
 * three or more, and then reprocesses each segment's points. CalcParams next has the native
 * library turn a segment's two points and its position code (begin, middle or end, read from the
 * segment type text) into five coefficients. CalcMinMax then derives the extremes from those
 * coefficients.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMCProgrammer.GM.Global;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    [TypeGuid("{0E6B70A7-B453-44F7-9598-63C9C7D7A62F}")]
    [StorageVersion("1.0.0.0")]
    public class CAMSegSpln434 : CAMStandardSegment, Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegmentSpln434
    {
        #region Members
        /// <summary>
        /// Member "p0"
        /// </summary>
        [DefaultSerialization("p0"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double p0;

        /// <summary>
        /// Member "p1"
        /// </summary>
        [DefaultSerialization("p1"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double p1;

        /// <summary>
        /// Member "p2"
        /// </summary>
        [DefaultSerialization("p2"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double p2;

        /// <summary>
        /// Member "p3"
        /// </summary>
        [DefaultSerialization("p3"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double p3;

        /// <summary>
        /// Member "p4"
        /// </summary>
        [DefaultSerialization("p4"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double p4;

        /// <summary>
        /// Member "p5"
        /// </summary>
        [DefaultSerialization("p5"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double p5;

        /// <summary>
        /// Member "SplineType"
        /// </summary>
        [DefaultSerialization("SplineType"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        private string segmentType = "Spline 4-3-4";

        /// <summary>
        /// Holds the segments of the whole spline, and IsCompeleted checks their end points; a new
        /// segment or a clone starts with an empty list.
        /// </summary>
        private ArrayList splineMembers = new ArrayList();

        #endregion

        #region Constructors Duplication
        public CAMSegSpln434() : base() { }

        public CAMSegSpln434(CAMSegSpln434 c) : base(c)
        {
            this.p0 = c.p0;
            this.p1 = c.p1;
            this.p2 = c.p2;
            this.p3 = c.p3;
            this.p4 = c.p4;
            this.p5 = c.p5;

            this.segmentType = c.segmentType;
        }
        #endregion

        /// <summary>
        /// Calls the overriding SetPoints, which only stores the two points; base point handling
        /// runs later through Update.
        /// </summary>
        public CAMSegSpln434(ICAMPoint cp0, ICAMPoint cp1)
        {
            this.SetPoints(cp0, cp1);
        }
        #region segmentType
        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.campleSegmentTypeRotatingKnife; }
        }

        public override string SegmentType
        {
            get { return this.segmentType; }
        }
        #endregion

        #region Override _ICAMSegmentLogic
        public override bool DeterminesY
        {
            get { return false; }
        }

        public override bool DeterminesV
        {
            get { return false; }
        }

        /// <summary>
        /// 讓軟體上層知道這一段spline沒有決定A
        /// </summary>
        public override bool DeterminesA
        {
            get { return false; }
        }

        public override bool DeterminesJ
        {
            get { return true; }
        }

        #endregion

        #region IGMCAMSegmentSpline
        /// <summary>
        /// 這段Spline 作為members的spline
        /// 因為只有由最後的spline統整前面的spline所有的point才會決定出來，
        /// 
        /// </summary>
        public ArrayList SplineMembers
        {
            get { return splineMembers; }
            set { splineMembers = value; }

        }

        /// <summary>
        /// 這段Spline的所有曲線段的校位存在，註：所以spline要在對應point Complete之後才可以接下來繪圖
        /// 
        /// </summary>
        public override bool IsCompeleted
        {
            get
            {
                // Completion needs at least two members, each with its end point completed in both
                // X and Y; an empty or one-member list reports false.
                if (SplineMembers.Count > 1)
                {
                    // The foreach casts each entry to CAMSegSpln434, so an entry of another type
                    // throws InvalidCastException.
                    foreach (CAMSegSpln434 segment in splineMembers)
                    {
                        if (!segment.cp1.IsXCompleted || !segment.cp1.IsYCompleted)
                        {
                            return false;
                        }
                    }

                    return true;
                }

                return false;
            }
        }

        public static bool CalcSpline(ArrayList splnList)
        {
            List<CAMSegSpln434> splnMembers = new List<CAMSegSpln434>();
            SPLINE434_INFO[] splnApiParamList = new SPLINE434_INFO[splnList.Count];   //"splnApiParamList"只是用來呼叫ASP的api function的。就是跟SOFT_MOTION_MANAGER裡面儲存spline pram info的一個總array, 只是層級不同

            // An empty list returns false before anything is changed.
            if (splnList.Count < 1)
                return false;

            #region 決定first, last nornal segment的類型

            int j = 0;
            foreach (ICAMSegment c in splnList)
            {
                CAMSegSpln434 s = c as CAMSegSpln434;//使系統型態自動轉換為spline類型
                // Any entry that is not a 4-3-4 segment also returns false; no point has been
                // modified by then, because all writes come after this loop.
                if (s == null)
                    return false;
                splnMembers.Add(s);

                //需要判斷該段是不是第一段spline if YES -> splineType = 0；NO->按照是 1 or 2型

                if (s.GetCodeEditable() == (int)Common.CODESPLINEBEGIN) //for uncommmon, first spline, and only one default spline
                    splnApiParamList[j].SPLINETYPE = 0;

                else if (s.GetCodeEditable() == (int)Common.CODESPLINEEND)  //for uncommmon last spline, and only one default spline
                    splnApiParamList[j].SPLINETYPE = 2;

                else
                    splnApiParamList[j].SPLINETYPE = 1;

                // Both end points go into the native array in list order, so entry j belongs to
                // the j-th segment when the results are copied back.
                CamASPApiWrapper.CopyCAMPoint(s.cp0, ref splnApiParamList[j].C0);  //s.cp0: 目前這段Segment的起點., splnApiParamList.C0 = s.cp0
                CamASPApiWrapper.CopyCAMPoint(s.cp1, ref splnApiParamList[j].C1);

                j++;
            }
            #endregion

            // With one or two segments, the acceleration at the junction is computed here in
            // closed form; with one segment, first and last are the same object, so both its start
            // and end acceleration receive the value.
            if (splnMembers.Count < 3)
            {
                CAMSegSpln434 firstSegment = splnMembers.First();
                CAMSegSpln434 lastSegment = splnMembers.Last();

                // kont12_1 is the X span of the first segment and knot45_1 that of the last.
                // Worked case: both spans 1, the first Y rising from 0 to 1, the last Y staying at
                // 1, end velocities and accelerations 0, gives (2*1/1 - 0 - 0 + 0 - 0 - 0) * (-6)
                // / 2 = -6.
                double knot45_1 = lastSegment.cp1.X - lastSegment.cp0.X;
                double kont12_1 = firstSegment.cp1.X - firstSegment.cp0.X;

                double nJ1 =
                    (2 * (firstSegment.cp1.Y - firstSegment.cp0.Y) / kont12_1
                        - 2 * (lastSegment.cp1.Y - lastSegment.cp0.Y) / knot45_1
                        - firstSegment.cp0.V
                        + lastSegment.cp1.V
                        - kont12_1 * firstSegment.cp0.A / 6
                        - knot45_1 * lastSegment.cp1.A / 6) * (-6) / (kont12_1 + knot45_1);
                // The result becomes the acceleration at the last segment's start and at the first
                // segment's end.
                lastSegment.cp0.A = nJ1;
                firstSegment.cp1.A = nJ1;

            }
            else
            {
                // With three or more segments, the native call works over the whole array at once,
                // and each entry's updated C0 and C1 are copied back onto that segment's points.
                CamASPApiWrapper.CalcPreParamsSpln434Wrapper(splnList.Count, ref splnApiParamList);

                for (int k = 0; k < splnList.Count; ++k)
                {
                    CamASPApiWrapper.CopyCAMPoint(splnApiParamList[k].C0, splnMembers[k].cp0);
                    CamASPApiWrapper.CopyCAMPoint(splnApiParamList[k].C1, splnMembers[k].cp1);
                }
            }

            // Every member then runs Update, so the base SetPoints processes points that now hold
            // the new values.
            foreach (CAMSegSpln434 splnSegment in splnMembers)
            {
                splnSegment.Update();
            }

            return true;
        }
        #endregion

        #region GetCodeEditable - Override CAMSegment
        public override int GetCodeEditable()
        {

            // The position code is read from the type text, case-sensitively, with begin tested
            // before end; the default text Spline 4-3-4 contains neither and yields CODESPLINE.
            if (segmentType.Contains("begin"))
            {
                return Common.CODESPLINEBEGIN;
            }
            else if (segmentType.Contains("end"))
            {
                return Common.CODESPLINEEND;
            }

            return Common.CODESPLINE;
        }
        #endregion

        #region Method - Override
        /// <summary>
        /// Stores the points without base processing; the cast throws InvalidCastException for a
        /// point that is not a CAMPoint.
        /// </summary>
        public override bool SetPoints(ICAMPoint start, ICAMPoint end)
        {
            cp0 = (CAMPoint)start;//固定轉換為spline類型
            cp1 = (CAMPoint)end;

            return true;
        }

        /// <summary>
        /// Runs the base SetPoints on the current points; CalcSpline calls this after rewriting
        /// them.
        /// </summary>
        virtual public bool Update()
        {
            return base.SetPoints(cp0, cp1);
        }
        #endregion

        #region CalcParams - Override CAMSegment
        /// <summary>
        /// Each branch fills two zeroed point structs from cp0 and cp1 and differs only in the type
        /// code sent to the native calculation: 0 for begin, 2 for end, 1 for a middle segment, the
        /// same codes CalcSpline uses.
        /// </summary>
        public override bool CalcParams()
        {
            bool bRet = false;
            double[] aDbParam = new double[5];
            if (this.GetCodeEditable() == (int)Common.CODESPLINEBEGIN)
            {
                CAMPOINT_INFO c0, c1;
                c0.X = c0.Y = c0.V = c0.A = c0.J = 0;
                c1.X = c1.Y = c1.V = c1.A = c1.J = 0;
                CamASPApiWrapper.CopyCAMPoint(cp0, ref c0);
                CamASPApiWrapper.CopyCAMPoint(cp1, ref c1);
                bRet = CamASPApiWrapper.CalacParamsSpline434Wrapper(0, c0, c1, ref aDbParam);
            }
            else if (this.GetCodeEditable() == (int)Common.CODESPLINEEND)
            {
                CAMPOINT_INFO c0, c1;
                c0.X = c0.Y = c0.V = c0.A = c0.J = 0;
                c1.X = c1.Y = c1.V = c1.A = c1.J = 0;
                CamASPApiWrapper.CopyCAMPoint(cp0, ref c0);
                CamASPApiWrapper.CopyCAMPoint(cp1, ref c1);
                bRet = CamASPApiWrapper.CalacParamsSpline434Wrapper(2, c0, c1, ref aDbParam);
            }
            else
            {
                CAMPOINT_INFO c0, c1;
                c0.X = c0.Y = c0.V = c0.A = c0.J = 0;
                c1.X = c1.Y = c1.V = c1.A = c1.J = 0;
                CamASPApiWrapper.CopyCAMPoint(cp0, ref c0);
                CamASPApiWrapper.CopyCAMPoint(cp1, ref c1);
                bRet = CamASPApiWrapper.CalacParamsSpline434Wrapper(1, c0, c1, ref aDbParam);
            }
            // The five coefficients are stored even when the native call reports failure, and that
            // call's result is what this method returns; p5 is not set here.
            p0 = aDbParam[0];
            p1 = aDbParam[1];
            p2 = aDbParam[2];
            p3 = aDbParam[3];
            p4 = aDbParam[4];
            return bRet;
        }
        #endregion

        #region CalcMinMax -Override CAMSegment
        public override bool CalcMinMax()
        {
            // All extremes are computed over normalized t in [0, 1] and then scaled by the X span;
            // Y is not scaled.
            double dDeltaX = cp1.X - cp0.X;
            double[] dSub = new double[2];
            dSub[0] = 0;
            dSub[1] = 1;

            // A middle segment is treated as cubic. Jerk is the constant 6*p3 divided by the cubed
            // span, so p3 = 2 with a span of 2 gives 12/8 = 1.5. Acceleration is linear, so its
            // extremes are the end point accelerations, ordered by the sign of p3.
            if (GetCodeEditable() == Common.CODESPLINE)
            {
                dMinJ = 6 * p3 / (dDeltaX * dDeltaX * dDeltaX);
                dMaxJ = 6 * p3 / (dDeltaX * dDeltaX * dDeltaX);
                dMinA = (p3 > 0) ? cp0.A : cp1.A;
                dMaxA = (p3 > 0) ? cp1.A : cp0.A;
                dMinV = double.PositiveInfinity;
                dMinY = double.PositiveInfinity;
                dMaxV = double.NegativeInfinity;
                dMaxY = double.NegativeInfinity;

                // Velocity and position extremes come from critical points over [0, 1].
                dSub = CalcPolyCritical(1, dSub);
                SeekMinMax(dSub, 1, ref dMinV, ref dMaxV);
                dSub = CalcPolyCritical(0, dSub);
                SeekMinMax(dSub, 0, ref dMinY, ref dMaxY);
                dMinV /= (dDeltaX);
                dMaxV /= (dDeltaX);

            }
            else
            {
                // For a begin or end segment, jerk is linear in t, so its extremes are the end
                // point jerks ordered by the sign of p4. Acceleration, velocity and position are
                // searched through critical points, then scaled by the span squared, by the span,
                // and not at all, in that order.
                dMinJ = (p4 > 0) ? cp0.J : cp1.J;
                dMaxJ = (p4 > 0) ? cp1.J : cp0.J;
                dMinA = double.PositiveInfinity;
                dMinV = double.PositiveInfinity;
                dMinY = double.PositiveInfinity;
                dMaxA = double.NegativeInfinity;
                dMaxV = double.NegativeInfinity;
                dMaxY = double.NegativeInfinity;

                dSub = CalcPolyCritical(2, dSub);
                SeekMinMax(dSub, 2, ref dMinA, ref dMaxA);
                dSub = CalcPolyCritical(1, dSub);
                SeekMinMax(dSub, 1, ref dMinV, ref dMaxV);
                dSub = CalcPolyCritical(0, dSub);
                SeekMinMax(dSub, 0, ref dMinY, ref dMaxY);

                dMinA /= (dDeltaX * dDeltaX);
                dMaxA /= (dDeltaX * dDeltaX);
                dMinV /= (dDeltaX);
                dMaxV /= (dDeltaX);
            }

            return true;
        }
        #endregion

        #region GetYStandard - Override CAMSegment
        /// <summary>
        /// Horner form of the quartic in normalized t; the methods after it are its first to fourth
        /// derivatives, so S is the constant 24*p4.
        /// </summary>
        public override double GetYStandard(double t)
        {
            return ((((p4 * t + p3) * t + p2) * t + p1) * t + p0);
        }

        public override double GetVStandard(double t)
        {
            return ((4 * p4 * t + 3 * p3) * t + 2 * p2) * t + p1;
        }

        public override double GetAStandard(double t)
        {
            return (12 * p4 * t + 6 * p3) * t + 2 * p2;
        }

        public override double GetJStandard(double t)
        {
            return 24 * p4 * t + 6 * p3;
        }

        public override double GetSStandard(double t)
        {
            return 24 * p4;
        }
        #endregion

        #region OVERRIDE - Objects
        /// <summary>
        /// Für gleichheit von Segmenten.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equal segments must pass the base comparison and match all six coefficients exactly,
            // with no tolerance.
            if (false == (obj is CAMSegSpln434))
                return false;
            CAMSegSpln434 cl = (CAMSegSpln434)obj;
			return base.Equals(obj)
                && (this.p0 == cl.p0) && (this.p1 == cl.p1) && (this.p2 == cl.p2) && (this.p3 == cl.p3) && (this.p4 == cl.p4) && (this.p5 == cl.p5);
		   
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The copy gets p0 to p5 and the type text but starts with an empty SplineMembers list.
        /// </summary>
        public override object Clone()
        {
            CAMSegSpln434 oNeu = new CAMSegSpln434(this);
            oNeu.AfterClone();
            return oNeu;
        }
        #endregion
        /// <summary>
        /// Changing the text changes GetCodeEditable, and with it the branch taken in CalcParams,
        /// CalcMinMax and CalcSpline.
        /// </summary>
        public void SetSegmentType(string s)
        {
            segmentType = s;
        }
    }
}
