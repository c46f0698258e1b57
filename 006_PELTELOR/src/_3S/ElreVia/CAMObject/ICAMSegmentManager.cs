namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Creates segments by type name; valid names are listed in SegmentTypes.
	/// </summary>
	public interface ICAMSegmentManager
	{
		string[] SegmentTypes { get; }
		ICAMSegment CreateSegment(string stSegmentType, ICAMPoint start, ICAMPoint end);
	}
}
