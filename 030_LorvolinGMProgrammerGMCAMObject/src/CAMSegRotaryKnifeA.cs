/*
 * Implements rotary knife type A, whose motion is computed by a native library reached through
 * CamASPApiWrapper and held behind the handle hRotaryKnifeA. The profile list supplies n, r, l and
 * w. CalcSubsegParams creates the handle when it is first needed, sends these values together with
 * the start and end Y, and receives the sub-segment boundaries X1 and X2 into subSeg. The Y, V, A,
 * J and S queries then call the native side with that handle and subSeg, so they depend on
 * CalcParams having run. Clone gives each copy its own native handle, and the finalizer releases
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMCProgrammer.GM.CAMObject;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;


namespace Lorvolin.GMProgrammer.GMCAMObject
{
    [TypeGuid("{A5E4B07E-24B5-496B-9ACF-74FA49636B4E}")]
    [StorageVersion("1.0.0.0")]
    public class CAMSegRotaryKnifeA : CAMSegRotaryKnife
    {
        #region Members
        /// <summary>
        /// R
        /// </summary>
        [DefaultSerialization("r"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double r;

        /// <summary>
        /// W
        /// </summary>
        [DefaultSerialization("w"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double w;

        /// <summary>
        /// L
        /// </summary>
        [DefaultSerialization("l"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected double l;

        /// <summary>
        /// n
        /// </summary>
        [DefaultSerialization("n"), StorageVersion("1.0.0.0")]
        [DefaultDuplication(DuplicationMethod.Shallow)]
        protected int n;

        /// <summary>
        /// x1 and x2 mirror subSeg.X1 and subSeg.X2 after each CalcSubsegParams; they carry no
        /// serialization attribute.
        /// </summary>
        protected double x1;

        protected double x2;
        /// <summary>
        /// Filled by the native calculation and passed to every native query; its X1 and X2 split
        /// normalized t into the three pieces that CalcSubsegMinMax searches.
        /// </summary>
        protected RotrayKnifeA_SubSeg subSeg;

        /// <summary>
        /// 对应ASP Opy参数
        /// </summary>
        protected IntPtr hRotaryKnifeA;
        #endregion

        #region CONSTRUCTORS       DUPLICATION
        /// <summary>
        /// Starts without a native handle; CalcSubsegParams creates it on first use.
        /// </summary>
        public CAMSegRotaryKnifeA() : base (){  hRotaryKnifeA = IntPtr.Zero; }

        /// <summary>
        /// The copy's native handle stays IntPtr.Zero here, and Clone attaches one; only X1 and X2
        /// of subSeg are set from the source.
        /// </summary>
        public CAMSegRotaryKnifeA(CAMSegRotaryKnifeA c) : base (c)
        {
            this.r = c.r;
            this.w = c.w;
            this.l = c.l;
            this.n = c.n;

            this.x1 = c.x1;
            this.x2 = c.x2;

            this.subSeg.X1 = this.x1;
            this.subSeg.X2 = this.x2;
        }
        #endregion

        public CAMSegRotaryKnifeA(ICAMPoint cp0, ICAMPoint cp1)
            : base(cp0, cp1)
        {
            this.segmentType = "Rotary knife A";
        }

        public CAMSegRotaryKnifeA(ICAMPoint cp0, ICAMPoint cp1, double r, double w, double l, int n)
            : this(cp0, cp1)
        {
            this.r = r;
            this.w = w;
            this.l = l;
            this.n = n;
            // The order is the one UpdateProifle reads: n, r, l, w.
            this.profiles = new List<double>() { n, r, l, w };
        }

        /// <summary>
        /// Releases the native object only if one was created, so a segment that was never
        /// calculated makes no native call.
        /// </summary>
        ~CAMSegRotaryKnifeA()
        {
            if (hRotaryKnifeA != IntPtr.Zero)
            {
                CamASPApiWrapper.ReleaseASPRotaryKnifeAWrapper(hRotaryKnifeA);
            }
        }

        #region OVERRIDE - CAMSegmentRotaryKnife
        public override void UpdateProifle()
        {
            // A missing list, or one with fewer than four entries, is replaced by defaults n=1,
            // r=30, l=10, w=100, and these are stored back into profiles.
            if (profiles == null || profiles.Count < 4)
            {
                profiles = new List<double>() { 1.00, 30.00, 10.00, 100.0 };
            }

            this.r = this.profiles[1];
            this.l = this.profiles[2];
            this.w = this.profiles[3];
            // n is the integer part of the first entry, taken from its invariant-culture text: 3.8
            // becomes 3.8 as text, is split at the dot and gives n=3; -2.5 gives -2; 4 gives n=4.
            string nStr = this.profiles[0].ToString(CultureInfo.InvariantCulture);
            if (nStr.Contains('.'))
            {
                this.n = Int32.Parse(nStr.Split('.')[0], CultureInfo.InvariantCulture);
            }
            else
            {
                this.n = Int32.Parse(this.profiles[0].ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
        }

        public override bool CalcSubsegParams()
        {
            // The handle is created once and then reused for every later recalculation and query.
            if (hRotaryKnifeA == IntPtr.Zero)
            {
                CamASPApiWrapper.CreateASPRotaryKnifeAWrapper(out hRotaryKnifeA);
            }

            RotaryKnifeA_Param param;
            param.W = this.w;
            param.R = this.r;
            param.L = this.l;
            param.N = this.n;
            // The native call fills subSeg from the four parameters and the start and end Y; X1
            // and X2 are then copied into the plain fields.
            CamASPApiWrapper.CalcParamsRotaryKnifeAWrapper(hRotaryKnifeA, param, ref subSeg, this.cp0.Y, this.cp1.Y);

            this.x1 = subSeg.X1;
            this.x2 = subSeg.X2;

            // Returns false in all cases.
            return false;
        }

        public override bool CalcSubsegMinMax()
        {
            // Minimums start at positive infinity and maximums at negative infinity, so the first
            // evaluated value replaces them.
            this.dMinJ = double.PositiveInfinity;
            this.dMinA = double.PositiveInfinity;
            this.dMinV = double.PositiveInfinity;
            this.dMinY = double.PositiveInfinity;
            this.dMaxJ = double.NegativeInfinity;
            this.dMaxA = double.NegativeInfinity;
            this.dMaxV = double.NegativeInfinity;
            this.dMaxY = double.NegativeInfinity;
            // The first piece runs from t = 0 to X1. Its critical points are found for jerk, then
            // acceleration, velocity and position, and each CalcPolyCritical call receives the
            // array returned by the one before.
            double[] dSub = new double[2];
            dSub[0] = 0;
            dSub[1] = subSeg.X1;

            dSub = CalcPolyCritical(3, dSub);
            SeekMinMax(dSub, 3, ref dMinJ, ref dMaxJ);
            dSub = CalcPolyCritical(2, dSub);
            SeekMinMax(dSub, 2, ref dMinA, ref dMaxA);
            dSub = CalcPolyCritical(1, dSub);
            SeekMinMax(dSub, 1, ref dMinV, ref dMaxV);
            dSub = CalcPolyCritical(0, dSub);
            SeekMinMax(dSub, 0, ref dMinY, ref dMaxY);

            // The middle piece from X1 to X2 is only sampled at X1, 0.5 and X2, with no
            // critical-point search.
            Array.Resize(ref dSub, 3);
            dSub[0] = subSeg.X1;
            dSub[1] = 0.5;
            dSub[2] = subSeg.X2;
            SeekMinMax(dSub, 3, ref dMinJ, ref dMaxJ);
            SeekMinMax(dSub, 2, ref dMinA, ref dMaxA);
            SeekMinMax(dSub, 1, ref dMinV, ref dMaxV);
            SeekMinMax(dSub, 0, ref dMinY, ref dMaxY);

            // The last piece runs from X2 to 1 and is searched the same way as the first.
            Array.Resize(ref dSub, 2);
            dSub[0] = subSeg.X2;
            dSub[1] = 1;
            dSub = CalcPolyCritical(3, dSub);
            SeekMinMax(dSub, 3, ref dMinJ, ref dMaxJ);
            dSub = CalcPolyCritical(2, dSub);
            SeekMinMax(dSub, 2, ref dMinA, ref dMaxA);
            dSub = CalcPolyCritical(1, dSub);
            SeekMinMax(dSub, 1, ref dMinV, ref dMaxV);
            dSub = CalcPolyCritical(0, dSub);
            SeekMinMax(dSub, 0, ref dMinY, ref dMaxY);

            // The extremes were found in normalized t, so each derivative is divided by the X span
            // raised to its order. With a span of 2, a normalized jerk of 8 becomes 8/8 = 1,
            // acceleration is divided by 4 and velocity by 2, while Y is left unscaled.
            double dDeltaX = cp1.X - cp0.X;

            dMinJ /= dDeltaX * dDeltaX * dDeltaX;
            dMaxJ /= dDeltaX * dDeltaX * dDeltaX;
            dMinA /= dDeltaX * dDeltaX;
            dMaxA /= dDeltaX * dDeltaX;
            dMinV /= dDeltaX;
            dMaxV /= dDeltaX;
            return true;
        }

        /// <summary>
        /// The native handle is IntPtr.Zero until CalcSubsegParams has run, so these queries belong
        /// after CalcParams.
        /// </summary>
        public override double GetYSubseg(double t)
        {
            return CamASPApiWrapper.GetYStandardRotaryKnifeAWrapper(hRotaryKnifeA, subSeg, t);
        }

        public override double GetVSubseg(double t)
        {
            return CamASPApiWrapper.GetVStandardRotaryKnifeAWrapper(hRotaryKnifeA, subSeg, t);
        }

        public override double GetASubseg(double t)
        {
            return CamASPApiWrapper.GetAStandardRotaryKnifeAWrapper(hRotaryKnifeA, subSeg, t);
        }

        public override double GetJSubseg(double t)
        {
            return CamASPApiWrapper.GetJStandardRotaryKnifeAWrapper(hRotaryKnifeA, subSeg, t);
        }

        public override double GetSSubseg(double t)
        {
            return CamASPApiWrapper.GetSStandardRotaryKnifeAWrapper(hRotaryKnifeA, subSeg, t);

        }
        #endregion

        #region OVERRIDE - Objects
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The copy is built without a handle and then receives a native clone of this segment's
        /// object, so each finalizer releases only its own handle; if this segment has no handle,
        /// the copy has none either.
        /// </summary>
        public override object Clone()
        {
            CAMSegRotaryKnifeA oNeu = new CAMSegRotaryKnifeA(this);
            oNeu.AfterClone();

            if (this.hRotaryKnifeA != System.IntPtr.Zero)
                CamASPApiWrapper.CloneRotaryKnifeAWrapper(this.hRotaryKnifeA, out oNeu.hRotaryKnifeA);
            return oNeu;
        }
        #endregion

        /// <summary>
        /// Always true, so equality of two type A knives rests on the base comparison alone, and r,
        /// w, l and n are not compared.
        /// </summary>
        public override bool EqualsSub(object obj)
        {
            return true;
        }
    }
}
