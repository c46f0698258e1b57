/*
 * Describes one cam segment as a quintic in normalized position t, fitted to Y, V and A at both
 * end points. CalcParams builds six coefficients from the nodes. The base class evaluates them
 * through the Standard methods and divides each derivative by the matching power of the segment
 * length. CalcMinMax finds extremes from the highest derivative down, and each pass uses the
 * previous pass's critical points as brackets.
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
	/// Summary description for CAMSegPoly5.
	/// </summary>
	[TypeGuid("{BCCD284A-9656-40EC-A48E-F7B24B25EC89}")]
	[StorageVersion("1.0.0.0")]
	public class CAMSegPoly5 : CAMStandardSegment
	{
		/// <summary>
		/// Coefficients p0..p5 of y(t) = Σ pk·t^k, in t-units. Each is serialized and value-copied
		/// on duplication.
		/// </summary>
		[DefaultSerialization( "p0" )]
		[StorageVersion( "1.0.0.0" )]
		[DefaultDuplication( DuplicationMethod.ValueCopy )]
		protected double _p0;

		[DefaultSerialization( "p1" )]
		[StorageVersion( "1.0.0.0" )]
		[DefaultDuplication( DuplicationMethod.ValueCopy )]
		protected double _p1;

		[DefaultSerialization( "p2" )]
		[StorageVersion( "1.0.0.0" )]
		[DefaultDuplication( DuplicationMethod.ValueCopy )]
		protected double _p2;

		[DefaultSerialization( "p3" )]
		[StorageVersion( "1.0.0.0" )]
		[DefaultDuplication( DuplicationMethod.ValueCopy )]
		protected double _p3;

		[DefaultSerialization( "p4" )]
		[StorageVersion( "1.0.0.0" )]
		[DefaultDuplication( DuplicationMethod.ValueCopy )]
		protected double _p4;

		[DefaultSerialization( "p5" )]
		[StorageVersion( "1.0.0.0" )]
		[DefaultDuplication( DuplicationMethod.ValueCopy )]
		protected double _p5;

		public CAMSegPoly5()
		{
		}

		public CAMSegPoly5( CAMSegPoly5 c )
			: base( c )
		{
			_p0 = c._p0;
			_p1 = c._p1;
			_p2 = c._p2;
			_p3 = c._p3;
			_p4 = c._p4;
			_p5 = c._p5;
		}

		/// <summary>
		/// SetPoints casts both points, so they must be CAMPoint instances. Coefficients and
		/// extremes are computed here through UpdateParams.
		/// </summary>
		public CAMSegPoly5( ICAMPoint cp0, ICAMPoint cp1 )
		{
			this.SetPoints( cp0, cp1 );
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
				return false;
			}
		}
		public override bool DeterminesJ
		{
			get
			{
				return true;
			}
		}

		public override CAMSegmentType Type
		{
			get
			{
				return CAMSegmentType.Poly5;
			}
		}

		public override string SegmentType
		{
			get
			{
				return "Poly5";
			}
		}

		/// <summary>
		/// Quintic Hermite fit matching y, dy/dt and d²y/dt² at t=0 and t=1. Example: y0=0, y1=1
		/// and zero slopes and accelerations give p3=10, p4=−15 and p5=6, so y = 10t³ − 15t⁴ + 6t⁵.
		/// The false result is ANDed into the result of UpdateParams.
		/// </summary>
		public override bool CalcParams()
		{
			double deltaX = cp1.X - cp0.X;
			double y0 = cp0.Y;
			double y1 = cp1.Y;
			double v0 = cp0.V * deltaX;
			double v1 = cp1.V * deltaX;
			// Acceleration per x is scaled by Δx² to become d²y/dt².
			double a0 = cp0.A * deltaX * deltaX;
			double a1 = cp1.A * deltaX * deltaX;

			_p0	= y0;			
			_p1	= v0;			
			// Since y''(0) = 2·p2, this is half the scaled start acceleration.
			_p2	= a0/2;			
			_p3	= 10*y1-10*y0-6*v0-4*v1-1.5*a0+0.5*a1;
			_p4	= 15*y0-15*y1+8*v0+7*v1+(1.5*a0-1*a1);
			_p5	= 6*y1-6*y0-3*v0-3*v1-0.5*a0+0.5*a1;

			return false;
		}

		public override bool CalcMinMax()
		{
			// Mins are seeded with +∞ and maxes with −∞, so the first evaluated value replaces
			// them.
			dMinJ = double.PositiveInfinity;
			dMinA = double.PositiveInfinity;
			dMinV = double.PositiveInfinity;
			dMinY = double.PositiveInfinity;
			dMaxJ = double.NegativeInfinity;
			dMaxA = double.NegativeInfinity;
			dMaxV = double.NegativeInfinity;
			dMaxY = double.NegativeInfinity;
			// ------ dMinJ dMaxJ ------
			double[] arr = { 0.0, 1.0 };
			// Snap is linear in t, so at most one zero splits 0..1, and jerk is sampled at the
			// ends and at that zero. Each later pass searches only between the points found so
			// far. Between them the derivative being searched is monotone, so each interval holds
			// at most one of its zeros.
			arr = CalcPolyCritical( 3, arr );    // SEEK J
			SeekMinMax( arr, 3, ref dMinJ, ref dMaxJ );

			// ------ dMinA dMaxA ------
			arr = CalcPolyCritical( 2, arr );   // SEEK A
            SeekMinMax(arr, 2, ref dMinA, ref dMaxA);

            // ------ dMinV dMaxV ------
            arr = CalcPolyCritical( 1, arr );   // SEEK V
            SeekMinMax(arr, 1, ref dMinV, ref dMaxV);

            // ------ dMinY dMaxY ------
            arr = CalcPolyCritical( 0, arr );   // SEEK Y
            SeekMinMax(arr, 0, ref dMinY, ref dMaxY);

            // Values were gathered in t-units. Dividing by Δx³, Δx² and Δx gives per-x jerk,
            // acceleration and slope. Example: with Δx=2, a jerk of 48 per t³ becomes 6.
            double deltaX = cp1.X - cp0.X;
			dMinJ = dMinJ / (deltaX * deltaX * deltaX);
			dMaxJ = dMaxJ / (deltaX * deltaX * deltaX);

			dMinA = dMinA / (deltaX * deltaX);
			dMaxA = dMaxA / (deltaX * deltaX);

			dMinV = dMinV / deltaX;
			dMaxV = dMaxV / deltaX;

			return true;
		}

		public override int GetCodeEditable()
		{
			return Common.CODEPOLY5;
		}

		public override double GetYStandard( double t )
		{
			return ((((_p5*t +_p4)*t+_p3)*t+_p2)*t+_p1)*t+_p0;
		}

		public override double GetVStandard( double t )
		{
			return (((5 * _p5 * t + 4 * _p4) * t + 3 * _p3) * t + 2 * _p2) * t + _p1;
		}

		public override double GetAStandard( double t )
		{
			return ((20 * _p5 * t + 12 * _p4) * t + 6 * _p3) * t + 2 * _p2;
		}

		public override double GetJStandard( double t )
		{
			return (60* _p5 * t + 24 * _p4) * t + 6 * _p3;
		}

		public override double GetSStandard( double t )
		{
            // Fourth derivative with respect to t, which is linear in t.
            return 120 * _p5 * t + 24 * _p4;
		}


		/// <summary>
		/// Equal only when the other object is a CAMSegPoly5 with equal end points and all six
		/// coefficients exactly equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ( !( obj is CAMSegPoly5 ) )
				return false;

			CAMSegPoly5 s = ( (CAMSegPoly5)obj );
			if ( base.Equals( obj ) && _p0 == s._p0
				&& _p1 == s._p1 && _p2 == s._p2 && _p3 == s._p3
				&& _p4 == s._p4 && _p5 == s._p5 )
			{
				return true;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}


		/// <summary>
		/// Copies through the copy constructor, which clones both points, then runs AfterClone on
		/// the copy.
		/// </summary>
		public override object Clone()
		{
			CAMSegPoly5 cs = new CAMSegPoly5( this );
			cs.AfterClone();
			return cs;
		}

	}//Class
}//NameSpace
