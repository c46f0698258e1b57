namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Settings of a cam object: the compile type and a Points count.
	/// </summary>
	public interface ICAMProperty2
	{
		CAMCompileType CompileType { get; set; }
		int Points { get; set; }
	}
}
