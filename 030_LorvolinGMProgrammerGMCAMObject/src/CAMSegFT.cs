/*
 * Models a cam segment whose motion law is built from cubic pieces, five or seven of them, set by
 * a list of piece widths given in percent. CalcParams turns that list into fractional widths W and
 * cumulative knots X, then passes W, the piece count and the two end points to a wrapper call that
 * writes the cubic coefficients into param. The Get*Standard methods pick a piece from the knots
 * and evaluate its coefficients over phase 0 to 1. CalcMinMax uses the same knots and coefficients
 * to find the ranges of jerk, acceleration, velocity and displacement, then scales them by the
 * segment's X span. Both evaluation and CalcMinMax read param and _subseg, so CalcParams has to
 * run first.
 */
using System;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using _3S.ElreVia.CAMObject;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;
    using Lorvolin.GMCProgrammer.GM.GMCAMObject;

    /// <summary>
    /// Every piece is a cubic, so jerk is constant within a piece, acceleration is linear, and snap
    /// is zero.
    /// </summary>
    [TypeGuid("{83768ACB-2295-4458-B87D-84D8A60E7751}"), StorageVersion("1.0.0.0")]
    public class CAMSegFT : CAMStandardSegment, IGMCAMSegmentFT
    {
        /// <summary>
        /// Parameter for Float Trapezoid specification.
        /// </summary>
        private FT_Param param;

        /// <summary>Trapezoid Data</summary>
        [DefaultSerialization("TrapezoidData"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        private List<double> trapezoidData = new List<double>() { 15, 20, 30, 20, 15 };
        /// <summary>
        /// NUM is the piece count, W has room for seven fractional widths and X for six interior
        /// knots; CalcParams rebuilds W and X on every call, so these initial values only matter
        /// before it first runs.
        /// </summary>
        private FTSubSeg _subseg = new FTSubSeg() { NUM = 5, W = new double[7], X = new double[] { 1, 1, 1, 1, 1, 1 } };

        #region コンストラクタ
        public CAMSegFT()
        {
        }

        /// <summary>
        /// The width list is a reference type, so the copy and the source share one trapezoidData
        /// list: changing its entries through either affects both, while assigning a new list
        /// through the setter does not.
        /// </summary>
        public CAMSegFT(CAMSegFT c) : base(c)
        {
            _subseg = c._subseg;
            param = c.param;
            trapezoidData = c.trapezoidData;
        }

        /// <summary>
        /// Keeps the default widths 15, 20, 30, 20, 15 and hands the two end points to SetPoints.
        /// </summary>
        public CAMSegFT(ICAMPoint cp0, ICAMPoint cp1)
        {
            this.SetPoints(cp0, cp1);
        }
        #endregion

        #region プロパティ
        public override bool DeterminesY
        {
            get
            {
                return false;
            }
        }

        public override bool DeterminesV
        {
            get
            {
                return false;
            }
        }

        public override bool DeterminesA
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Of the Determines flags, only this one returns true; Y, V and A all return false above.
        /// </summary>
        public override bool DeterminesJ
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The setter stores the given list itself, not a copy, and recalculates nothing, so
        /// CalcParams must be called again for new widths to take effect.
        /// </summary>
        public List<double> TrapezoidData
        {
            get
            {
                return trapezoidData;
            }

            set
            {
                trapezoidData = value;
            }
        }

        public override CAMSegmentType Type
        {
            get
            {
                return CAMSegmentType.Other;
            }
        }

        public override string SegmentType
        {
            get
            {
                return "Floating Trapezoid";
            }
        }
        #endregion

        /// <summary>
        /// パラメータを計算し, param メンバに反映します。
        /// </summary>
        /// <returns>常にfalse</returns>
        public override bool CalcParams()
        {
            int idx = 0;
            // Widths are percentages: dividing by 100 gives fractions, and their running sums
            // become the knots. With the default 15, 20, 30, 20, 15, W is 0.15, 0.20, 0.30, 0.20,
            // 0.15 and X becomes 0.15, 0.35, 0.65, 0.85, with X[4] and X[5] left at 1.
            double[] wp = trapezoidData.ToArray();
            // A fresh array sets every W slot to zero, so the six-term sum below only counts
            // widths already stored and acts as a cumulative sum. W has seven slots, so an eighth
            // width would throw IndexOutOfRangeException.
            _subseg.W = new double[7];
            _subseg.X = new double[] { 1, 1, 1, 1, 1, 1 };
            _subseg.NUM = wp.Count();

            foreach (double item in wp)
            {
                _subseg.W[idx] = item / 100;
                // The last width gets no knot, because its piece ends at the segment end, 1.
                if (idx < wp.Count() - 1)
                {
                    _subseg.X[idx] = _subseg.W[0] + _subseg.W[1] + _subseg.W[2] + _subseg.W[3] + _subseg.W[4] + _subseg.W[5];
                }

                idx++;
            }

            // The end points are copied into the wrapper's point structs, and the wrapper call
            // then writes the per-piece cubic coefficients into param by reference.
            CAMPOINT_INFO p0 = new CAMPOINT_INFO(), p1 = new CAMPOINT_INFO();
            CamASPApiWrapper.CopyCAMPoint(cp0, ref p0);
            CamASPApiWrapper.CopyCAMPoint(cp1, ref p1);
            CamASPApiWrapper.CalcParamFTWrapper(_subseg.NUM, _subseg.W, p0, p1, ref param);

            return false;
        }

        /// <summary>
        /// min, max を計算し,dMinV, dMaxV, dMinY, dMaxY, dMinJ, dMaxJを設定します.(単位: mm, ms)
        /// </summary>
        /// <returns>常にtrue</returns>
        public override bool CalcMinMax()
        {
            double[] xcrit;
            double dT;

            // SeekMinMax only widens the range it is given, so it starts empty.
            dMinA = double.PositiveInfinity;
            dMaxA = double.NegativeInfinity;

            // A count of five uses P1X to P5X, and any other count is handled as seven pieces.
            // Jerk in a piece is the constant 6·P3, so its extremes are six times the smallest and
            // largest P3.
            if (_subseg.NUM == 5)
            {
                List<double> list = new List<double>() { param.P1X.P3, param.P2X.P3, param.P3X.P3, param.P4X.P3, param.P5X.P3 };
                dMinJ = 6 * list.Min();
                dMaxJ = 6 * list.Max();

                // Acceleration is linear within each piece, so its extremes lie at the piece ends.
                // This list holds phase 0, the interior knots and 1, and is searched with order 2
                // into dMinA and dMaxA.
                double[] xcrit5 = new double[] { 0.0, _subseg.X[0], _subseg.X[1], _subseg.X[2], _subseg.X[3], 1 };
                SeekMinMax(xcrit5, 2, ref dMinA, ref dMaxA);
            }
            else
            {
                List<double> list = new List<double>() { param.P1X.P3, param.P2X.P3, param.P3X.P3, param.P4X.P3, param.P5X.P3, param.P6X.P3, param.P7X.P3 };
                dMinJ = 6 * list.Min();
                dMaxJ = 6 * list.Max();

                double[] xcrit7 = new double[] { 0.0, _subseg.X[0], _subseg.X[1], _subseg.X[2], _subseg.X[3], _subseg.X[4], _subseg.X[5], 1 };
                SeekMinMax(xcrit7, 2, ref dMinA, ref dMaxA);
            }

            // 初期値を 特異値 で代入
            dMinV = double.PositiveInfinity;
            dMinY = double.PositiveInfinity;
            dMaxV = double.NegativeInfinity;
            dMaxY = double.NegativeInfinity;

            // Each pass covers one piece. xcrit starts as that piece's start and end, using 0 for
            // the first piece and 1 for the last.
            xcrit = new double[2];
            for (int i = 0; i < _subseg.NUM; i++)
            {
                if (i > 0)
                {
                    // After the previous pass, xcrit holds the array returned by CalcPolyCritical,
                    // so it is cut back to two slots before the next piece's bounds are written.
                    Array.Resize(ref xcrit, 2);
                    xcrit[0] = _subseg.X[i - 1];
                }
                else
                {
                    xcrit[0] = 0;
                }

                if (i < _subseg.NUM - 1)
                {
                    xcrit[1] = _subseg.X[i];
                }
                else
                {
                    xcrit[1] = 1;
                }

                // The points returned for velocity, searched with order 1, are passed on as the
                // input for displacement, searched with order 0.
                xcrit = CalcPolyCritical(1, xcrit);
                SeekMinMax(xcrit, 1, ref dMinV, ref dMaxV);

                xcrit = CalcPolyCritical(0, xcrit);
                SeekMinMax(xcrit, 0, ref dMinY, ref dMaxY);
            }

            // The standard curve runs over phase 0 to 1, so each derivative is divided by the span
            // raised to its order. With cp1.X - cp0.X = 2, jerk is divided by 8, acceleration by 4
            // and velocity by 2, while Y stays unscaled. A zero span gives infinite or NaN
            // results.
            dT = cp1.X - cp0.X;
            this.dMinJ = this.dMinJ / (dT * dT * dT);
            this.dMaxJ = this.dMaxJ / (dT * dT * dT);
            this.dMinA = this.dMinA / (dT * dT);
            this.dMaxA = this.dMaxA / (dT * dT);
            this.dMinV = this.dMinV / dT;
            this.dMaxV = this.dMaxV / dT;

            return true;
        }

        #region CAMSegment インターフェース
        public override int GetCodeEditable()
        {
            return Common.CODEFLOAT;
        }
        #endregion

        #region ICAMSegmentStandard インターフェース
        /// <summary>
        /// Calculate Y of t.
        /// </summary>
        /// <param name="t">Cam phase (cp0.X <= t <= cp1.X)</param>
        /// <returns>Cam phase displacement.</returns>
        public override double GetYStandard(double t)
        {
            double wt = 0.0;
            // The piece is chosen by the first knot at or above t, so a t that falls exactly on a
            // knot uses the earlier piece. wt is the distance from that piece's start, and the
            // cubic is evaluated in Horner form.
            if (t <= _subseg.X[0])
            {
                wt = t;
                return ((this.param.P1X.P3 * wt + this.param.P1X.P2) * wt + this.param.P1X.P1) * wt + this.param.P1X.P0;
            }
            else if (t <= _subseg.X[1])
            {
                wt = t - _subseg.X[0];
                return ((this.param.P2X.P3 * wt + this.param.P2X.P2) * wt + this.param.P2X.P1) * wt + this.param.P2X.P0;
            }
            else if (t <= _subseg.X[2])
            {
                wt = t - _subseg.X[1];
                return ((this.param.P3X.P3 * wt + this.param.P3X.P2) * wt + this.param.P3X.P1) * wt + this.param.P3X.P0;
            }
            else if (t <= _subseg.X[3])
            {
                wt = t - _subseg.X[2];
                return ((this.param.P4X.P3 * wt + this.param.P4X.P2) * wt + this.param.P4X.P1) * wt + this.param.P4X.P0;
            }
            else if (_subseg.NUM == 5 || t <= _subseg.X[4])
            {
                // With five pieces, every t past X[3] lands here, including t above 1, so P6X and
                // P7X are never read.
                wt = t - _subseg.X[3];
                return ((this.param.P5X.P3 * wt + this.param.P5X.P2) * wt + this.param.P5X.P1) * wt + this.param.P5X.P0;
            }
            else if (t <= _subseg.X[5])
            {
                wt = t - _subseg.X[4];
                return ((this.param.P6X.P3 * wt + this.param.P6X.P2) * wt + this.param.P6X.P1) * wt + this.param.P6X.P0;
            }
            else
            {
                // This is reached only with seven pieces, for t beyond X[5].
                wt = t - _subseg.X[5];
                return ((this.param.P7X.P3 * wt + this.param.P7X.P2) * wt + this.param.P7X.P1) * wt + this.param.P7X.P0;
            }
        }

        /// <summary>
        /// Calculate V(1st derivative of Y) of t.
        /// </summary>
        /// <param name="t">Cam phase (cp0.X <= t <= cp1.X)</param>
        /// <returns>Cam phase velocity.</returns>
        public override double GetVStandard(double t)
        {
            double wt = 0.0;
            if (t <= _subseg.X[0])
            {
                wt = t;
                // This is the cubic's first derivative, 3·P3·wt² + 2·P2·wt + P1, in Horner form,
                // using the same piece choice as GetYStandard.
                return ((3.0 * this.param.P1X.P3) * wt + 2.0 * this.param.P1X.P2) * wt + this.param.P1X.P1;
            }
            else if (t <= _subseg.X[1])
            {
                wt = t - _subseg.X[0];
                return ((3.0 * this.param.P2X.P3) * wt + 2.0 * this.param.P2X.P2) * wt + this.param.P2X.P1;
            }
            else if (t <= _subseg.X[2])
            {
                wt = t - _subseg.X[1];
                return ((3.0 * this.param.P3X.P3) * wt + 2.0 * this.param.P3X.P2) * wt + this.param.P3X.P1;
            }
            else if (t <= _subseg.X[3])
            {
                wt = t - _subseg.X[2];
                return ((3.0 * this.param.P4X.P3) * wt + 2.0 * this.param.P4X.P2) * wt + this.param.P4X.P1;
            }
            else if (_subseg.NUM == 5 || t <= _subseg.X[4])
            {
                wt = t - _subseg.X[3];
                return ((3.0 * this.param.P5X.P3) * wt + 2.0 * this.param.P5X.P2) * wt + this.param.P5X.P1;
            }
            else if (t <= _subseg.X[5])
            {
                wt = t - _subseg.X[4];
                return ((3.0 * this.param.P6X.P3) * wt + 2.0 * this.param.P6X.P2) * wt + this.param.P6X.P1;
            }
            else
            {
                wt = t - _subseg.X[5];
                return ((3.0 * this.param.P7X.P3) * wt + 2.0 * this.param.P7X.P2) * wt + this.param.P7X.P1;
            }
        }

        /// <summary>
        /// Calculate A(2nd derivative of Y) of t.
        /// </summary>
        /// <param name="t">Cam phase (cp0.X <= t <= cp1.X)</param>
        /// <returns>Cam phase acceleration.</returns>
        public override double GetAStandard(double t)
        {
            double wt = 0.0;
            if (t <= _subseg.X[0])
            {
                wt = t;
                // This is the second derivative, 6·P3·wt + 2·P2, which is linear in wt within the
                // piece.
                return (6.0 * this.param.P1X.P3) * wt + 2.0 * this.param.P1X.P2;
            }
            else if (t <= _subseg.X[1])
            {
                wt = t - _subseg.X[0];
                return (6.0 * this.param.P2X.P3) * wt + 2.0 * this.param.P2X.P2;
            }
            else if (t <= _subseg.X[2])
            {
                wt = t - _subseg.X[1];
                return (6.0 * this.param.P3X.P3) * wt + 2.0 * this.param.P3X.P2;
            }
            else if (t <= _subseg.X[3])
            {
                wt = t - _subseg.X[2];
                return (6.0 * this.param.P4X.P3) * wt + 2.0 * this.param.P4X.P2;
            }
            else if (_subseg.NUM == 5 || t <= _subseg.X[4])
            {
                wt = t - _subseg.X[3];
                return (6.0 * this.param.P5X.P3) * wt + 2.0 * this.param.P5X.P2;
            }
            else if (t <= _subseg.X[5])
            {
                wt = t - _subseg.X[4];
                return (6.0 * this.param.P6X.P3) * wt + 2.0 * this.param.P6X.P2;
            }
            else
            {
                wt = t - _subseg.X[5];
                return (6.0 * this.param.P7X.P3) * wt + 2.0 * this.param.P7X.P2;
            }
        }

        /// <summary>
        /// Calculate J(3rd derivative of Y) of t.
        /// </summary>
        /// <param name="t">Cam phase (cp0.X <= t <= cp1.X)</param>
        /// <returns>Cam phase jerk.</returns>
        public override double GetJStandard(double t)
        {
            if (t <= _subseg.X[0])
            {
                // Jerk depends on t only through the piece choice, so it steps from one value to
                // the next at each knot.
                return 6.0 * this.param.P1X.P3;
            }
            else if (t <= _subseg.X[1])
            {
                return 6.0 * this.param.P2X.P3;
            }
            else if (t <= _subseg.X[2])
            {
                return 6.0 * this.param.P3X.P3;
            }
            else if (t <= _subseg.X[3])
            {
                return 6.0 * this.param.P4X.P3;
            }
            else if (_subseg.NUM == 5 || t <= _subseg.X[4])
            {
                return 6.0 * this.param.P5X.P3;
            }
            else if (t <= _subseg.X[5])
            {
                return 6.0 * this.param.P6X.P3;
            }
            else
            {
                return 6.0 * this.param.P7X.P3;
            }
        }

        /// <summary>
        /// Calculate S(4th derivative of Y) of t.
        /// </summary>
        /// <param name="t">Cam phase (cp0.X <= t <= cp1.X)</param>
        /// <returns>Cam phase snap.</returns>
        public override double GetSStandard(double t)
        {
            // Each piece is a cubic, so its fourth derivative is zero everywhere.
            return 0.0;
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (!(obj is CAMSegFT))
            {
                return false;
            }

            CAMSegFT seg = (CAMSegFT)obj;

            // Two segments are equal only when their width lists match entry by entry in order and
            // base.Equals also agrees; the knots and param are not compared.
            if (seg.trapezoidData.Count != trapezoidData.Count) { return false; }
            for (int idx = 0; idx < seg.trapezoidData.Count; idx++)
            {
                if (seg.trapezoidData[idx] != trapezoidData[idx])
                {
                    return false;
                }
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Only base data feeds the hash, so segments that differ only in widths can share a
            // hash value, and Equals still tells them apart.
            return base.GetHashCode();
        }
        public override object Clone()
        {
            // The copy constructor shares the width list with this segment, and AfterClone then
            // runs on the new one.
            CAMSegFT segFT = new CAMSegFT(this);
            segFT.AfterClone();
            return segFT;
        }

        /// <summary>
        /// Make the numbers in the list less than the decimal point into integers.
        /// list内の小数点以下の数値を整数にする
        /// </summary>
        /// <param name="list"></param>
        private List<double> Getfomd(List<double> list)
        {
            // Truncates toward zero in place, so 15.7 becomes 15 and -2.5 becomes -2. The caller's
            // list is changed and is also the list returned.
            for (int idx = 0; idx < list.Count; idx++)
            {
                list[idx] = Math.Truncate(list[idx]);
            }
            return list;
        }
    }
}
