/*
 * Base for cam segments between two nodes. It stores the start and end CAMPoint, maps x to
 * normalized t, and caches the extremes of y and its first three derivatives. Derived classes
 * supply the curve through CalcParams, CalcMinMax and the Standard evaluators in t-units, and this
 * class converts the results to x-units by the chain rule. SetPoints sets editing flags from the
 * segment's code; UpdateParams then computes coefficients, writes non-editable node values back
 * from the curve, and fills the extremes. The helpers locate extremes by bisecting sign changes of
 * the next higher derivative.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.CAMObject;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// Summary description for CAMStandardSegment.
    /// </summary>
    [TypeGuid( "{C4B6F980-D0DD-4097-841B-1071FD86F0CD}" )]
    [StorageVersion( "1.0.0.0" )]
    public abstract class CAMStandardSegment : GenericObject2, IGMCAMSegment
    {
        public CAMStandardSegment()
        {
        }

        /// <summary>
        /// Start and end nodes. They are deep-copied on duplication and written to by CalcFixedNode
        /// and SetNodeStatus.
        /// </summary>
        [DefaultSerialization( "cp0" )]
        [StorageVersion( "1.0.0.0" )]
        [DefaultDuplication( DuplicationMethod.DeepCopyClone )]
        protected CAMPoint cp0;

        [DefaultSerialization( "cp1" )]
        [StorageVersion( "1.0.0.0" )]
        [DefaultDuplication( DuplicationMethod.DeepCopyClone )]
        protected CAMPoint cp1;

        public static readonly double CEpsilon = 1e-6;

        /// <summary>
        /// Set true at the start of UpdateParams. SetPointNotUpdate leaves it as it is, so cached
        /// extremes stay until UpdateParams runs again.
        /// </summary>
        protected bool bParamsInit = false;

        /// <summary>
        /// After CalcMinMax these hold per-x values, already divided by the matching power of Δx.
        /// </summary>
        protected	double	dMinY	= 0.0;	// Y 最小値
        protected	double	dMaxY	= 0.0;	// Y 最大値
        protected	double	dMinV	= 0.0;	// V 最小値
        protected	double	dMaxV	= 0.0;	// V 最大値
        protected	double	dMinA	= 0.0;	// A 最小値
        protected	double	dMaxA	= 0.0;	// A 最大値
        protected	double	dMinJ	= 0.0;	// J 最小値
        protected	double	dMaxJ	= 0.0;	// J 最大値

        /// <summary>
        /// Points are cloned and extremes copied, but bParamsInit keeps its false default, so the
        /// copy's first Min/Max read reruns UpdateParams. cs must have both points set.
        /// </summary>
        public CAMStandardSegment( CAMStandardSegment cs )
        {
            cp0 = (CAMPoint)cs.cp0.Clone();
            cp1 = (CAMPoint)cs.cp1.Clone();
            dMinY = cs.dMinY;
            dMaxY = cs.dMaxY;
            dMinV = cs.dMinV;
            dMaxV = cs.dMaxV;
            dMinA = cs.dMinA;
            dMaxA = cs.dMaxA;
            dMinJ = cs.dMinJ;
            dMaxJ = cs.dMaxJ;
        }

        /// <summary>
        /// Each Min/Max getter runs UpdateParams on first read if no update has run yet, so a read
        /// can change node values through CalcFixedNode.
        /// </summary>
        public double MinY
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMinY;
            }
        }

        public double MaxY
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMaxY;
            }
        }

        public double MinV
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMinV;
            }
        }

        public double MaxV
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMaxV;
            }
        }

        public double MinA
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMinA;
            }
        }

        public double MaxA
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMaxA;
            }
        }

        public double MinJ
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMinJ;
            }
        }

        public double MaxJ
        {
            get
            {
                if ( !bParamsInit ) {
                    this.UpdateParams();
                }
                return dMaxJ;
            }
        }

        public ICAMPoint StartPoint
        {
            get
            {
                return cp0;
            }
        }

        public ICAMPoint EndPoint
        {
            get
            {
                return cp1;
            }
        }

        public abstract CAMSegmentType Type
        {
            get;
        }

        public virtual string SegmentType
        {
            get
            {
                return "unknown";
            }
        }

        /// <summary>
        /// Completion is judged only from the end point's X and Y flags.
        /// </summary>
        public virtual bool IsCompeleted
        {
            get
            {
                return cp1.IsXCompleted && cp1.IsYCompleted;
            }
        }

        public int CodeEditable
        {
            get
            {
                return this.GetCodeEditable();
            }
        }

        /// <summary>
        /// SetNodeStatus must run before UpdateParams, because CalcFixedNode uses the editable
        /// flags it sets. The casts need CAMPoint instances.
        /// </summary>
        public virtual bool SetPoints( ICAMPoint start, ICAMPoint end )
        {
            cp0 = (CAMPoint)start;
            cp1 = (CAMPoint)end;
            this.SetNodeStatus();
            bool b = this.UpdateParams();

            return b == true;
        }

        /// <summary>
        /// Overwrites each non-editable node quantity with the curve's value at that node, so fixed
        /// values follow the fitted curve. Y comes back unchanged, because GetY returns the stored
        /// value on an exact endpoint match.
        /// </summary>
        public virtual void CalcFixedNode()
        {
            if ( !cp0.IsYEditable )
                cp0.Y = this.GetY( cp0.X );
            if ( !cp0.IsVEditable )
                cp0.V = this.GetV( cp0.X );
            if ( !cp0.IsAEditable )
                cp0.A = this.GetA( cp0.X );
            if ( !cp0.IsJEditable )
                cp0.J = this.GetJ( cp0.X );
            if ( !cp1.IsYEditable )
                cp1.Y = this.GetY( cp1.X );
            if ( !cp1.IsVEditable )
                cp1.V = this.GetV( cp1.X );
            if ( !cp1.IsAEditable )
                cp1.A = this.GetA( cp1.X );
            if ( !cp1.IsJEditable )
                cp1.J = this.GetJ( cp1.X );
        }

        /// <summary>
        /// Sets up points and flags as SetPoints does but leaves coefficients and extremes as they
        /// were. UpdateParams must run afterwards for them to match the new points.
        /// </summary>
        public bool SetPointNotUpdate( ICAMPoint start, ICAMPoint end )
        {
            cp0 = (CAMPoint)start;
            cp1 = (CAMPoint)end;
            this.SetNodeStatus();
            return true;
        }
              
        /// <summary>
        /// Inclusive at both ends, and assumes cp0.X ≤ cp1.X.
        /// </summary>
        public bool IsInside( double x )
        {
            return ( x >= cp0.X && x <= cp1.X );
        }

        /// <summary>
        /// Order matters. CalcParams must run before CalcFixedNode evaluates the curve, and
        /// CalcFixedNode before CalcMinMax, which reads node values at the ends. The flag is set
        /// first, so a getter read during the update does not start another one.
        /// </summary>
        public virtual bool UpdateParams()
        {
            bParamsInit = true;

            bool ok = this.CalcParams();

            if ( this.IsCompeleted ) {
                this.CalcFixedNode();
            }
            else {
                // Reassigns each property its current value, which runs every setter on both
                // points without changing any value.
                cp0.Y = cp0.Y;
                cp0.V = cp0.V;
                cp0.A = cp0.A;
                cp0.J = cp0.J;
                cp1.Y = cp1.Y;
                cp1.V = cp1.V;
                cp1.A = cp1.A;
                cp1.J = cp1.J;
            }

            // The result is true only when both CalcParams and CalcMinMax report true.
            ok &= this.CalcMinMax();

            return ok;
        }

        /// <summary>
        /// y at x.
        /// </summary>
        public double GetY( double x )
        {
            // Exact endpoint matches return the stored node values. Otherwise t = (x − x0)/(x1 −
            // x0); for example x0=10, x1=20 and x=15 give t=0.5.
            if ( x == cp0.X ) {
                return cp0.Y;
            }
            else if ( x == cp1.X ) {
                return cp1.Y;
            }
            else {
                return this.GetYStandard( ( x - cp0.X ) / ( cp1.X - cp0.X ) );
            }
        }

        /// <summary>
        /// dy/dx at x.
        /// </summary>
        public double GetV( double x )
        {
            // Chain rule: dy/dx = (dy/dt)/Δx. A zero-length segment divides by zero, which gives
            // infinity or NaN rather than an exception.
            return this.GetVStandard( ( x - cp0.X ) / ( cp1.X - cp0.X ) ) / ( cp1.X - cp0.X );
        }

        /// <summary>
        /// d^2y/dx^2 at x.
        /// </summary>
        public double GetA( double x )
        {
            // The second derivative scales by Δx². Example: Δx=2 and d²y/dt²=8 give 2.
            return this.GetAStandard( ( x - cp0.X ) / ( cp1.X - cp0.X ) ) / Math.Pow( cp1.X - cp0.X, 2 );
        }

        public double GetJ( double x )
        {
            // Jerk divides by Δx³ in the same way, and GetS below divides by Δx⁴.
            return this.GetJStandard( ( x - cp0.X ) / ( cp1.X - cp0.X ) ) / Math.Pow( cp1.X - cp0.X, 3 );
        }

        public double GetS( double x )
        {
            return GetSStandard( ( x - cp0.X ) / ( cp1.X - cp0.X ) ) / Math.Pow( cp1.X - cp0.X, 4 );
        }


        #region 基底抽象関数（派生クラスで定義）
        public abstract bool DeterminesY
        {
            get;
        }

        public abstract bool DeterminesV
        {
            get;
        }

        public abstract bool DeterminesA
        {
            get;
        }

        public abstract bool DeterminesJ
        {
            get;
        }

        /// <summary>
        /// CalcParams sets coefficients from the nodes, and CalcMinMax fills dMin/dMax in per-x
        /// units. UpdateParams combines both results.
        /// </summary>
        public abstract bool CalcParams();

        public abstract bool CalcMinMax();

        /// <summary>
        /// These take t in 0..1 and return y or its derivatives with respect to t, not x.
        /// </summary>
        public abstract double GetYStandard( double t );
        public abstract double GetVStandard( double t );
        public abstract double GetAStandard( double t );
        public abstract double GetJStandard( double t );
        public abstract double GetSStandard( double t );
        /// <summary>
        /// Returns the bit mask that SetNodeStatus decodes.
        /// </summary>
        public abstract int GetCodeEditable();
		#endregion

        /// <summary>
        /// Tests if other is deep equals to this.
        /// </summary>
        public override bool Equals( System.Object obj )
        {
            // Compares only the two end points. The derived classes add their coefficients to the
            // comparison.
            CAMStandardSegment segment = (CAMStandardSegment)obj;
            return this.cp0.Equals( segment.cp0 )
            && this.cp1.Equals( segment.cp1 );
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public void SetNodeStatus()
        {
            // Bits of the code: 8 is start V, 4 is end V, 2 is start A and 1 is end A. Example: a
            // code of 10 (8+2) makes V and A editable at the start only.
            cp0.IsVEditable = ( (CodeEditable & 8) != 0 );
            cp1.IsVEditable = ( (CodeEditable & 4) != 0 );
            cp0.IsAEditable = ( (CodeEditable & 2) != 0 );
            cp1.IsAEditable = ( (CodeEditable & 1) != 0 );

            // For a named segment type, each quantity that is not editable becomes automatic, and
            // one already marked automatic stays so.
            if ( !SegmentType.Equals( "unknown" ) ) {
                cp0.IsVautomatic = !cp0.IsVEditable || cp0.IsVautomatic;
                cp0.IsAautomatic = !cp0.IsAEditable || cp0.IsAautomatic;
                cp1.IsVautomatic = !cp1.IsVEditable || cp1.IsVautomatic;
                cp1.IsAautomatic = !cp1.IsAEditable || cp1.IsAautomatic;
            }
            // Start and end roles are assigned only once the end node is complete; otherwise both
            // points are Unknown.
            if ( IsCompeleted ) {
                cp0.PointTypeOfSegment = PointTypeOfSegment.Start;
                cp1.PointTypeOfSegment = PointTypeOfSegment.End;
            }
            else {
                cp0.PointTypeOfSegment = PointTypeOfSegment.Unknown;
                cp1.PointTypeOfSegment = PointTypeOfSegment.Unknown;
            }
        }

        #region 計算補助メソッド
        /// <summary>
        /// Folds the chosen derivative, in t-units, at each t in arr into the running min and max.
        /// Callers seed these with ±∞.
        /// </summary>
        public void SeekMinMax( double[] arr, int derivOdr, ref double dMinVal, ref double dMaxVal )
        {
            int len = arr.Length;
            for ( int i = 0; i <= len - 1; ++i ) {
                double slaveVal = this.GetSlaveValue( derivOdr, arr[i] );
                dMinVal = Math.Min( dMinVal, slaveVal );
                dMaxVal = Math.Max( dMaxVal, slaveVal );
            }
        }

        /// <summary>
        /// Returns the derivative of the given order with respect to t. For orders 0 to 2, t at or
        /// below Double.Epsilon or at or above 1 reads the node's stored value scaled by Δx to that
        /// order's power, so extremes at the ends match the nodes exactly. Orders 3 and 4 always
        /// use the polynomial, and any other order gives 0.
        /// </summary>
        public double GetSlaveValue( int derivOdr, double t )
        {
            double rv = 0;
            double delta_x = cp1.X - cp0.X;

            switch ( derivOdr ) {
                case 4:
                    rv = GetSStandard( t );
                    break;
                case 3:
                    rv = GetJStandard( t );
                    break;
                case 2:
                    if ( t <= System.Double.Epsilon )
                        rv = cp0.A * delta_x * delta_x;
                    else if ( t >= 1 )
                        rv = cp1.A * delta_x * delta_x;
                    else
                        rv = GetAStandard( t );
                    break;
                case 1:
                    if ( t <= System.Double.Epsilon )
                        rv = cp0.V * delta_x;
                    else if ( t >= 1 )
                        rv = cp1.V * delta_x;
                    else
                        rv = GetVStandard( t );
                    break;
                case 0:
                    if ( t <= System.Double.Epsilon )
                        rv = cp0.Y;
                    else if ( t >= 1 )
                        rv = cp1.Y;
                    else
                        rv = GetYStandard( t );
                    break;
                default:
                    break;
            }

            return rv;
        }

        /// <summary>
        /// Takes ascending points, keeps the first and last, and inserts in order each zero of the
        /// next higher derivative found between neighbours. Example: arr {0, 1} with that
        /// derivative equal to 6t − 2 gives {0, 1/3, 1}.
        /// </summary>
        public double[] CalcPolyCritical( int derivOdr, double[] arr )
        {
            double[] tmpArr = (double[])arr.Clone();
            int origLen = tmpArr.Length;
            int newLen = 2;
            double[] ncArr = new double[newLen];
            ncArr[0] = tmpArr[0];
            ncArr[1] = tmpArr[origLen - 1];
            // Bisection tolerance. For a 0..1 range it is far below what 51 halvings reach, so the
            // iteration cap ends the search at a width of about 2^-51.
            double dt = (Math.Max( Math.Abs( ncArr[0] ), Math.Abs( ncArr[1] ) )) * 1e-323;
            for ( int i = 1 ; i < origLen ; i++ ) {
                int sgn1, sgn2;
                sgn1 = Math.Sign( GetSlaveValue( derivOdr + 1, tmpArr[i - 1] ) );
                sgn2 = Math.Sign( GetSlaveValue( derivOdr + 1, tmpArr[i] ) );
                // A zero already at the first end, or at the last end, is covered by that end
                // point, so those intervals add nothing.
                if ( i == 1 && sgn1 == 0 && sgn2 != 0 )
                    continue;
                else if ( i == origLen - 1 && sgn1 != 0 && sgn2 == 0 )
                    break;
                else if ( sgn1 != sgn2 ) {
                    // The array grows by one. The zero takes the former last slot, and the end
                    // value moves to the new last slot.
                    newLen++;
                    Array.Resize( ref ncArr, newLen );
                    ncArr[newLen - 2] = GetZeroCross( derivOdr + 1, tmpArr[i - 1], tmpArr[i], dt );
                    ncArr[newLen - 1] = tmpArr[origLen - 1];
                }
            }
            return ncArr;
        }

        /// <summary>
        /// Bisection between tl and th, which must bracket a sign change. The left bound moves to
        /// the midpoint when the midpoint has the left value's sign; otherwise the right bound
        /// does. It stops after 51 halvings or once the width is at most dt, and returns the last
        /// midpoint.
        /// </summary>
        public double GetZeroCross( int derivOdr, double tl, double th, double dt )
        {
            double valL = GetSlaveValue( derivOdr, tl );
            int cnt = 0;
            double retval = 0;
            do {
                cnt++;
                retval = ( tl + th ) / 2;

                double t = retval;

                double valC = GetSlaveValue( derivOdr, t );
                if ( Math.Abs( valC ) <= double.MinValue )
                    break;
                else if ( Math.Sign( valL ) == Math.Sign( valC ) ) {
                    tl = retval;
                    valL = valC;
                }
                else {
                    th = retval;
                }
                if ( cnt >= 51 )
                    break;

            } while ( th - tl > dt );
            return retval;
        }
        #endregion
    }
}
