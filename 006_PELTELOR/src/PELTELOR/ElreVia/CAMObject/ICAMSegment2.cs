namespace _3S.ElreVia.CAMObject
{
	public interface ICAMSegment2 : ICAMSegment
	{
	}
}
