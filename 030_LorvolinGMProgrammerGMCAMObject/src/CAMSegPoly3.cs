/*
 * Describes one cam segment as a cubic in normalized position t = (x − x0)/(x1 − x0), fitted so
 * the curve passes through both end points' Y with their V as slopes. CalcParams turns the nodes
 * into four coefficients. The base class calls it from UpdateParams, then calls CalcMinMax, and
 * later maps x to t when GetY, GetV, GetA and GetJ call the Standard evaluators here. Coefficients
 * are held in t-units, so slopes are scaled by the segment length going in and divided by it
 * coming out.
 */
using System;
using System.Xml.Serialization;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.CAMObject;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
	/// <summary>
	/// Summary description for CAMSegPoly3.
	/// </summary>
	[TypeGuid("{24463A10-91D3-4381-8D86-F2C933BCD657}")]
	[StorageVersion("1.0.0.0")]
	public class CAMSegPoly3 : CAMStandardSegment
	{
		/// <summary>
		/// Coefficients p0..p3 of y(t) = p0 + p1·t + p2·t² + p3·t³, in t-units. Each is serialized
		/// and value-copied on duplication.
		/// </summary>
		[DefaultSerialization("p0")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.ValueCopy)]

		protected double _p0;

		[DefaultSerialization("p1")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.ValueCopy)]

		protected double _p1;

		[DefaultSerialization("p2")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.ValueCopy)]

		protected double _p2;

		[DefaultSerialization("p3")]
		[StorageVersion("1.0.0.0")]
		[DefaultDuplication(DuplicationMethod.ValueCopy)]

		protected double _p3;

		public CAMSegPoly3()
		{
		}

		public CAMSegPoly3( CAMSegPoly3 c ) : base ( c )
		{
			this._p0 = c._p0;
			this._p1 = c._p1;
			this._p2 = c._p2;
			this._p3 = c._p3;
		}

		/// <summary>
		/// SetPoints casts both points, so they must be CAMPoint instances. Coefficients and
		/// extremes are computed here through UpdateParams.
		/// </summary>
		public CAMSegPoly3( ICAMPoint cp0, ICAMPoint cp1 )
		{
			this.SetPoints( cp0, cp1 );
		}

		public override CAMSegmentType Type
		{
			get
			{
				return CAMSegmentType.Poly3;
			}
		}

		public override string SegmentType
		{
			get
			{
				return "Poly3";
			}
		}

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
				return true;
			}
		}
		public override bool DeterminesJ
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Hermite fit with y(0)=y0, y'(0)=v0, y(1)=y1 and y'(1)=v1, where v is the slope times the
		/// length. Example: y0=0, y1=1 and zero slopes give p2=3 and p3=−2, so y = 3t² − 2t³. The
		/// false result is ANDed into the result of UpdateParams.
		/// </summary>
		public override bool CalcParams()
		{
			double deltaX = cp1.X - cp0.X;
			double y0 = cp0.Y;
			double y1 = cp1.Y;
			// Slope per x times Δx gives slope per t, since dy/dt = dy/dx · Δx.
			double v0 = cp0.V * deltaX;
			double v1 = cp1.V * deltaX;

			_p0 = y0;
			_p1 = v0;
			_p2 = 3 * (y1 - y0) - 2 * v0 - v1;
			_p3 = 2 * (y0 - y1) + v0 + v1;
			return false;
		}

		public override bool CalcMinMax()
		{
			double deltaX = cp1.X - cp0.X;
			// Jerk is constant: 6·p3 per t³, divided by Δx³ to give per-x units.
			dMinJ = 6 * _p3 / (deltaX * deltaX * deltaX);
			dMaxJ = 6 * _p3 / (deltaX * deltaX * deltaX);

			// Acceleration is linear in t, so its extremes are the node values. A positive p3
			// means it rises from start to end.
			dMinA = _p3 > 0 ? cp0.A : cp1.A;
			dMaxA = _p3 > 0 ? cp1.A : cp0.A;

			dMinV = double.PositiveInfinity;
			dMinY = double.PositiveInfinity;
			dMaxV = double.NegativeInfinity;
			dMaxY = double.NegativeInfinity;
			// Zeros of A between 0 and 1 bracket the V extremes. Those points then bracket the
			// zeros of V, which give the Y extremes.
			double[] arr = { 0.0, 1.0 };
			arr = CalcPolyCritical( 1, arr );	// SEEK V
			SeekMinMax( arr, 1, ref dMinV, ref dMaxV );
			arr = CalcPolyCritical( 0, arr );	// SEEK Y
			SeekMinMax( arr, 0, ref dMinY, ref dMaxY );

			// V was sought in t-units, so dividing by Δx returns per-x values. Y needs no scaling.
			dMinV = dMinV / deltaX;
			dMaxV = dMaxV / deltaX;

			return true;
		}

		public override int GetCodeEditable()
		{
			return Common.CODEPOLY3;
		}

		public override double GetYStandard(double t)
		{
			return ( ( _p3 * t + _p2 ) * t + _p1 ) * t + _p0;
		} 

		public override double GetVStandard(double t)
		{
			return  ( 3 * _p3 * t + 2 * _p2 ) * t + _p1;
		} 

		public override double GetAStandard(double t)
		{
			return 6 * _p3 * t + 2 * _p2;
		}

		public override double GetJStandard( double t )
        {
			return 6 * _p3;
        }


        public override double GetSStandard(double t)
        {
            return 0;
        }

        /// <summary>
        /// Equal only when the other object is a CAMSegPoly3 with equal end points and all four
        /// coefficients exactly equal.
        /// </summary>
        public override bool Equals(object obj)
		{
			if(!(obj is CAMSegPoly3))
				return false;

			CAMSegPoly3 s = ((CAMSegPoly3) obj);
			if(base.Equals ( obj ) && _p0 == s._p0
				&& _p1 == s._p1 && _p2 == s._p2 && 
				_p3 == s._p3 )
			{
				return true;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

        /// <summary>
        /// Copies through the copy constructor, which clones both points, then runs AfterClone on
        /// the copy.
        /// </summary>
        public override object Clone()
        {
            CAMSegPoly3 cs = new CAMSegPoly3( this );
            cs.AfterClone();
            return cs;
        }
    }//Class
}//NameSpace
