namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Adds a check whether the segment fits a given compile type.
	/// </summary>
	public interface ICAMSegment3 : ICAMSegment2
	{
		bool IsCompatibleWithCompileType(CAMCompileType compileType);
	}
}
