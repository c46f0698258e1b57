namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Has no members; ICAMObject hands it out and takes it back.
	/// </summary>
	public interface ICAMDataContent
	{
	}
}
