namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Adds one editable flag for each of the five point values.
	/// </summary>
	public interface ICAMPoint2 : ICAMPoint
	{
		bool IsXEditable { get; set; }
		bool IsYEditable { get; set; }
		bool IsVEditable { get; set; }
		bool IsAEditable { get; set; }
		bool IsJEditable { get; set; }
	}
}
