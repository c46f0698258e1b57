using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A curve piece between two points; IsInside tests x, the Get methods evaluate at x.
	/// </summary>
	public interface ICAMSegment : ICloneable
	{
		ICAMPoint StartPoint { get; }
		ICAMPoint EndPoint { get; }
		CAMSegmentType Type { get; }
		string SegmentType { get; }
		bool SetPoints(ICAMPoint start, ICAMPoint end);
		bool IsInside(double x);
		double GetY(double x);
		double GetV(double x);
		double GetA(double x);
		double GetJ(double x);
	}
}
