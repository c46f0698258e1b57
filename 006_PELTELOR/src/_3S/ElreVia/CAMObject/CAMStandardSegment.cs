using System;
using System.Text;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{54415503-E9EE-4990-8509-1BF7602B0C2D}"), StorageVersion("3.3.0.0")]
	public abstract class CAMStandardSegment<T> : GenericObject2, ICAMSegment3, ICamSegmentLanguageModel where T : IFunction
	{
		[DefaultSerialization("cp0"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Shallow)]
		protected CAMPoint _cp0;

		[DefaultSerialization("cp1"), StorageVersion("3.3.0.0"), DefaultDuplication(DuplicationMethod.Shallow)]
		protected CAMPoint _cp1;

		protected abstract T ComputeSegmentFunction();

		/// <summary>
		/// Is x,y determined by x,v,a,j and a,v,j by x,y or false x,y,v,a,j all independent,
		/// i.e. dx will be computed from dy?
		/// </summary>
		public abstract bool DeterminesY { get; }

		/// <summary>
		/// Is x,v determined by x,y,a,j and v,y,a,j by x,v or false x,y,v,a,j all independent,
		/// i.e. dx will be computed from dv?
		/// </summary>
		public abstract bool DeterminesV { get; }

		/// <summary>
		/// Is x,a determined by x,y,v,j and a,y,a,j by x,a or false x,y,v,a,j all independent,
		/// i.e. dx will be computed from da?
		/// </summary>
		public abstract bool DeterminesA { get; }

		/// <summary>
		/// Is x,j determined by x,y,v,a and j,y,v,a by x,j or false x,y,v,a,j all independent,
		/// i.e. dx will be computed from dj?
		/// </summary>
		public abstract bool DeterminesJ { get; }

		private T _function;

		/// <summary>
		/// Template class needed as member variable, therefore kept here.
		/// </summary>
		public T Function
		{
			get
			{
				// Computed on first read and cached. Changing point values directly does not
				// refresh it; SetPoints and UpdateSegmentFunction do.
				if (_function == null)
					_function = ComputeSegmentFunction();
				return _function;
			}
			protected set { _function = value; }
		}

		private IFunction FunctionFirstDeriv
		{
			// Derivatives are built anew on every access, so GetJ derives three times per call.
			get { return this.Function.Derive(); }
		}

		private IFunction FunctionSecondDeriv
		{
			get { return this.FunctionFirstDeriv.Derive(); }
		}

		private IFunction FunctionThirdDeriv
		{
			get { return this.FunctionSecondDeriv.Derive(); }
		}

		public abstract CAMSegmentType Type { get; }
		public abstract string SegmentType { get; }

		protected CAMStandardSegment() { }

		protected CAMStandardSegment(ICAMPoint start, ICAMPoint end) // Konstruktor zum Erzeugen eines neuen Segments
		{
			// The points are stored without copying, and a point that is not a CAMPoint makes the
			// cast throw.
			this._cp0 = (CAMPoint)start;
			this._cp1 = (CAMPoint)end;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		protected CAMStandardSegment(CAMStandardSegment<T> cs)
		{
			// The points are cloned so that the copy shares no point objects with the source.
			this._cp0 = (CAMPoint)cs._cp0.Clone();
			this._cp1 = (CAMPoint)cs._cp1.Clone();
		}

		protected void UpdateSegmentFunction()
		{
			this.Function = this.ComputeSegmentFunction();
		}

		private bool IsValidPoint(ICAMPoint point)
		{
			// Only the components this segment type determines are compared, each within
			// Functions.PRECISION.
			return
			(!DeterminesY || Functions.Close(this.GetY(point.X), point.Y, Functions.PRECISION))
			&&
			(!DeterminesV || Functions.Close(this.GetV(point.X), point.V, Functions.PRECISION))
			&&
			(!DeterminesA || Functions.Close(this.GetA(point.X), point.A, Functions.PRECISION))
			&&
			(!DeterminesJ || Functions.Close(this.GetJ(point.X), point.J, Functions.PRECISION));
		}

		/// <summary>
		/// Overwrites the determined components in place with the function's values at point.X. X
		/// itself is never changed.
		/// </summary>
		private void AlterPointToBeOnSegment(ICAMPoint point)
		{
			if (DeterminesY)
				point.Y = this.GetY(point.X);
			if (DeterminesV)
				point.V = this.GetV(point.X);
			if (DeterminesA)
				point.A = this.GetA(point.X);
			if (DeterminesJ)
				point.J = this.GetJ(point.X);
		}

		/// <summary>
		/// Set start and end point of the segment.
		/// </summary>
		/// If start and ending points are not valid points for this type of segment this method modifies the invalid points
		/// such that they become valid.
		public virtual bool SetPoints(ICAMPoint start, ICAMPoint end)
		{
			// The points are stored, not copied, so the corrections below also change the caller's
			// objects.
			this._cp0 = (CAMPoint)start;
			this._cp1 = (CAMPoint)end;

			// Must run before the checks, since validity is measured against the function for the
			// new points.
			this.UpdateSegmentFunction();

			// Both points are corrected even when the start is invalid. The result is false if
			// either of them had to be changed.
			bool start_was_valid = IsValidPoint(this._cp0);
			if (!start_was_valid)
				AlterPointToBeOnSegment(this._cp0);
			bool end_was_valid = IsValidPoint(this._cp1);
			if (!end_was_valid)
				AlterPointToBeOnSegment(this._cp1);
			return start_was_valid && end_was_valid;
		}

		public double MinY
		{
			get { return this.Function.Min(); }
		}

		public double MaxY
		{
			get { return this.Function.Max(); }
		}

		public double MinV
		{
			get { return this.FunctionFirstDeriv.Min(); }
		}

		public double MaxV
		{
			get { return this.FunctionFirstDeriv.Max(); }
		}

		public double MinA
		{
			get { return this.FunctionSecondDeriv.Min(); }
		}

		public double MaxA
		{
			get { return this.FunctionSecondDeriv.Max(); }
		}

		public double MinJ
		{
			get { return this.FunctionThirdDeriv.Min(); }
		}

		public double MaxJ
		{
			get { return this.FunctionThirdDeriv.Max(); }
		}

		public ICAMPoint StartPoint
		{
			get { return this._cp0; }
		}

		public ICAMPoint EndPoint
		{
			get { return this._cp1; }
		}

		public abstract bool IsCompatibleWithCompileType(CAMCompileType compileType);

		public double GetY(double x)
		{
			// Functions take x relative to the start point, e.g. with start X 10, x = 15 is
			// evaluated at 5.
			return this.Function.Eval(x - StartPoint.X);
		}

		public double GetV(double x)
		{
			return this.FunctionFirstDeriv.Eval(x - StartPoint.X);
		}

		public double GetA(double x)
		{
			return this.FunctionSecondDeriv.Eval(x - StartPoint.X);
		}

		public double GetJ(double x)
		{
			return this.FunctionThirdDeriv.Eval(x - StartPoint.X);
		}

		public bool IsInside(double x)
		{
			// Both ends are inclusive. When start X is above end X, no x is inside.
			return this.StartPoint.X <= x && x <= this.EndPoint.X;
		}

		// Returns the minimal SoftMotion version that is able to process the segment type.
		// For standard segments this is all supported versions.
		// For custom (learn) segments it's the version the segment was (first) written with.
		public abstract Version GetMinSoftmotionVersion();

		/// <summary>
		/// Produces (left:= start, right:= end, t:= type, u:= union), where the parts come from the
		/// two abstract members below.
		/// </summary>
		public virtual string GetLanguageModel(Version version)
		{
			IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true);
			StringBuilder stb = new StringBuilder();
			stb.Append("(left:= " + LanguageModelHelper.CamSegmentPointLanguageModel(this.StartPoint, conv) + ", ");
			stb.Append("right:= " + LanguageModelHelper.CamSegmentPointLanguageModel(this.EndPoint, conv) + ", ");
			stb.Append("t:= " + this.GetTypeLanguageModel() + ", ");
			stb.Append("u:= " + this.GetUnionLanguageModel(conv) + ")");
			return stb.ToString();
		}

		/// <summary>
		/// String is an expression of type CamSegmT and must have the form
		/// (t:= 1, u:= (l:= 2, ..., p5:= FALSE, p6:= FALSE, p7:= FALSE, p8:= FALSE))
		/// </summary>
		protected abstract string GetUnionLanguageModel(IConverterToIEC conv);

		/// <summary>
		/// String is an expression of type CamSegmType and must have the form SM3_CAM.SM_SF_Line
		/// </summary>
		protected abstract string GetTypeLanguageModel();

		public override bool Equals(object obj)
		{
			// Any segment with the same T and equal start and end values counts as equal, even of
			// another subclass. The editable flags play no part.
			CAMStandardSegment<T> cs = obj as CAMStandardSegment<T>;
			return cs != null && this._cp0.Equals(cs._cp0) && this._cp1.Equals(cs._cp1);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
