/*
 * Models a cam point as a master value X and slave values Y, V, A and J, where V, A and J are read
 * against successive derivatives of a segment function. Each value has a flag saying whether it
 * may be edited. AreClose compares two points only on the components that a SmoothnessRequirements
 * value selects, within its Epsilon. SmoothnessRequirements is built only through static factories
 * that turn a degree or an explicit selection into check flags. The extension methods return
 * changed copies of a point, either taking values from another point or setting the editable flags
 * from a degree.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Data region "Point"
	/// </summary>
	[TypeGuid("{33AF5B4B-B53E-4699-8A38-5B974F57F906}"), StorageVersion("3.3.0.0")]
	public class CAMPoint : GenericObject2, ICAMPoint2
	{
		public static readonly int MAX_NUM_DEGREES_OF_FREEDOM = 4;

		[DefaultSerialization("X"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _X;
		[DefaultSerialization("Y"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _Y;
		[DefaultSerialization("V"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _V;
		[DefaultSerialization("A"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _A;
		[DefaultSerialization("J"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private double _J;
		[DefaultSerialization("XEditable"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private bool _XEditable;
		[DefaultSerialization("YEditable"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private bool _YEditable;
		[DefaultSerialization("VEditable"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private bool _VEditable;
		[DefaultSerialization("AEditable"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private bool _AEditable;
		[DefaultSerialization("JEditable"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
		private bool _JEditable;

		/// <summary>
		/// New points have X, Y, V and A editable and J locked; the five-value constructor sets the
		/// same flags.
		/// </summary>
		public CAMPoint()
		{
			_XEditable = true;
			_YEditable = true;
			_VEditable = true;
			_AEditable = true;
			_JEditable = false;
		}

		public CAMPoint(double X, double Y, double V, double A, double J)
		{
			_X = X;
			_Y = Y;
			_V = V;
			_A = A;
			_J = J;
			_XEditable = true;
			_YEditable = true;
			_VEditable = true;
			_AEditable = true;
			_JEditable = false;
		}

		public CAMPoint(double X, double Y, double V, double A, double J, bool XE, bool YE, bool VE, bool AE, bool JE)
		{
			_X = X;
			_Y = Y;
			_V = V;
			_A = A;
			_J = J;
			_XEditable = XE;
			_YEditable = YE;
			_VEditable = VE;
			_AEditable = AE;
			_JEditable = JE;
		}

		/* ICAMPoint */

		public double X
		{
			get { return _X; }
			set { _X = value; }
		}

		public double Y
		{
			get { return _Y; }
			set { _Y = value; }
		}

		public double V
		{
			get { return _V; }
			set { _V = value; }
		}

		public double A
		{
			get { return _A; }
			set { _A = value; }
		}

		public double J
		{
			get { return _J; }
			set { _J = value; }
		}

		public bool IsXEditable
		{
			get { return _XEditable; }
			set { _XEditable = value; }
		}

		public bool IsYEditable
		{
			get { return _YEditable; }
			set { _YEditable = value; }
		}

		public bool IsVEditable
		{
			get { return _VEditable; }
			set { _VEditable = value; }
		}

		public bool IsAEditable
		{
			get { return _AEditable; }
			set { _AEditable = value; }
		}

		public bool IsJEditable
		{
			get { return _JEditable; }
			set { _JEditable = value; }
		}

		/// <summary>
		/// Compares the five values with exact == and ignores the editable flags. Only CAMPoint
		/// instances can match, so any other ICAMPoint, or null, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CAMPoint)
			{
				CAMPoint camp = (CAMPoint)obj;
				return this._X == camp._X && this._Y == camp._Y && this._V == camp._V
					&& this._A == camp._A && this._J == camp._J;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Copies the values and all five editable flags, whereas WithEditableDegree recomputes the
		/// flags.
		/// </summary>
		public override object Clone()
		{
			CAMPoint cp = new CAMPoint(_X, _Y, _V, _A, _J, _XEditable, _YEditable, _VEditable, _AEditable, _JEditable);
			cp.AfterClone();
			return cp;
		}

		/// <summary>
		/// A component counts only when its Check flag is set, so with all flags false any two
		/// points are close. For example, FromDegree(1, 0.001) compares X and Y only, so points
		/// that differ just in V still pass.
		/// </summary>
		public static bool AreClose(ICAMPoint pointA, ICAMPoint pointB, SmoothnessRequirements requirements)
		{
			return
			(
				!requirements.CheckX
				||
				Functions.Close(pointA.X, pointB.X, requirements.Epsilon)
			)
			&&
			(
				!requirements.CheckY
				||
				Functions.Close(pointA.Y, pointB.Y, requirements.Epsilon)
			)
			&&
			(
				!requirements.CheckV
				||
				Functions.Close(pointA.V, pointB.V, requirements.Epsilon)
			)
			&&
			(
				!requirements.CheckA
				||
				Functions.Close(pointA.A, pointB.A, requirements.Epsilon)
			)
			&&
			(
				!requirements.CheckJ
				||
				Functions.Close(pointA.J, pointB.J, requirements.Epsilon)
			);
		}
	}

	public struct SmoothnessRequirements
	{
		/// <summary>
		/// Chains to this() so the struct is zero-initialized before its auto-properties are
		/// assigned, as definite assignment in a struct constructor requires.
		/// </summary>
		private SmoothnessRequirements(bool checkX, bool checkY, bool checkV, bool checkA, bool checkJ, double epsilon)
			: this()
		{
			CheckX = checkX;
			CheckY = checkY;
			CheckV = checkV;
			CheckA = checkA;
			CheckJ = checkJ;
			Epsilon = epsilon;
		}

		public bool CheckX { get; }
		public bool CheckY { get; }
		public bool CheckV { get; }
		public bool CheckA { get; }
		public bool CheckJ { get; }
		public double Epsilon { get; }

		// degree: 0..4
		// epsilon: [0,inf)
		public static SmoothnessRequirements FromDegree(int degree, double epsilon)
		{
			// Each degree adds the next component. Degree 2 checks X, Y and V; a negative degree
			// checks nothing, and any degree above 4 behaves like 4.
			return new SmoothnessRequirements(
				checkX: degree >= 0,
				checkY: degree >= 1,
				checkV: degree >= 2,
				checkA: degree >= 3,
				checkJ: degree >= 4,
				epsilon: epsilon
			);
		}

		/// <summary>
		/// Each CheckOnly factory selects a single slave component and leaves X unchecked.
		/// </summary>
		public static SmoothnessRequirements CheckOnlyY(double epsilon)
		{
			return new SmoothnessRequirements(
				checkX: false,
				checkY: true,
				checkV: false,
				checkA: false,
				checkJ: false,
				epsilon: epsilon
			);
		}

		public static SmoothnessRequirements CheckOnlyV(double epsilon)
		{
			return new SmoothnessRequirements(
				checkX: false,
				checkY: false,
				checkV: true,
				checkA: false,
				checkJ: false,
				epsilon: epsilon
			);
		}

		public static SmoothnessRequirements CheckOnlyA(double epsilon)
		{
			return new SmoothnessRequirements(
				checkX: false,
				checkY: false,
				checkV: false,
				checkA: true,
				checkJ: false,
				epsilon: epsilon
			);
		}

		public static SmoothnessRequirements CheckOnlyJ(double epsilon)
		{
			return new SmoothnessRequirements(
				checkX: false,
				checkY: false,
				checkV: false,
				checkA: false,
				checkJ: true,
				epsilon: epsilon
			);
		}

		/// <summary>
		/// The flags are taken exactly as given, with no ordering implied between them.
		/// </summary>
		public static SmoothnessRequirements CheckSelected(bool checkX, bool checkY, bool checkV, bool checkA, bool checkJ, double epsilon)
		{
			return new SmoothnessRequirements(
				checkX: checkX,
				checkY: checkY,
				checkV: checkV,
				checkA: checkA,
				checkJ: checkJ,
				epsilon: epsilon
			);
		}
	}

	public static class SmoothnessRequirementsExtensions
	{
		/// <summary>
		/// Keeps the V, A and J checks and Epsilon but drops X and Y, so AreClose then ignores
		/// positions.
		/// </summary>
		public static SmoothnessRequirements WithOnlySlaveDynamicsChecks(this SmoothnessRequirements requirements)
		{
			return SmoothnessRequirements.CheckSelected(
				checkX: false,
				checkY: false,
				checkV: requirements.CheckV,
				checkA: requirements.CheckA,
				checkJ: requirements.CheckJ,
				epsilon: requirements.Epsilon
			);
		}
	}

	public static class CamPointExtensions
	{
		/// <summary>
		/// The point must implement ICloneable; otherwise the cast throws InvalidCastException.
		/// </summary>
		public static ICAMPoint Copy(this ICAMPoint point)
		{
			return (ICAMPoint)((ICloneable)point).Clone();
		}

		// degree:[-1,4], -1 means no free value
		public static ICAMPoint2 WithEditableDegree(this ICAMPoint point, int degree, bool allowXEditable = true)
		{
			// X becomes editable for any degree of 0 or more unless allowXEditable is false, and
			// Y, V, A and J follow degrees 1 to 4. For example, degree 2 with defaults makes X, Y
			// and V editable, and -1 makes none editable.
			return new CAMPoint(
				X: point.X,
				Y: point.Y,
				V: point.V,
				A: point.A,
				J: point.J,
				XE: allowXEditable && !(degree < 0),
				YE: degree >= 1,
				VE: degree >= 2,
				AE: degree >= 3,
				JE: degree >= 4
			);
		}

		/// <summary>
		/// Replaces Y, V, A and J with the other point's values and keeps this point's X and
		/// editable flags.
		/// </summary>
		public static ICAMPoint WithSlaveValuesFrom(this ICAMPoint point, ICAMPoint other)
		{
			var copy = point.Copy();
			copy.Y = other.Y;
			copy.V = other.V;
			copy.A = other.A;
			copy.J = other.J;
			return copy;
		}

		public static ICAMPoint WithMasterValue(this ICAMPoint point, double x)
		{
			var copy = point.Copy();
			copy.X = x;
			return copy;
		}

		/// <summary>
		/// Unlike WithSlaveValuesFrom, this keeps Y as well, so only V, A and J come from the other
		/// point.
		/// </summary>
		public static ICAMPoint WithSlaveDynamicsFrom(this ICAMPoint point, ICAMPoint other)
		{
			var copy = point.Copy();
			copy.V = other.V;
			copy.A = other.A;
			copy.J = other.J;
			return copy;
		}
	}
}
