namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Adds the min and max of each value over the segment, plus Determines flags.
	/// </summary>
	public interface ICAMSegment2 : ICAMSegment
	{
		double MinY { get; }
		double MaxY { get; }
		double MinV { get; }
		double MaxV { get; }
		double MinA { get; }
		double MaxA { get; }
		double MinJ { get; }
		double MaxJ { get; }
		bool DeterminesY { get; }
		bool DeterminesV { get; }
		bool DeterminesA { get; }
		bool DeterminesJ { get; }
	}
}
