namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// What a tappet does on one pass, given by its action type.
	/// </summary>
	public interface ICAMTappetAction
	{
		CAMTappetActionType ActionType { get; set; }
	}
}
