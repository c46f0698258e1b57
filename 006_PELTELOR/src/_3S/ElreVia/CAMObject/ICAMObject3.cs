namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Adds a property block that holds the compile type and a Points count.
	/// </summary>
	public interface ICAMObject3 : ICAMObject2
	{
		ICAMProperty2 Properties { get; }
	}
}
