using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Decides whether a cam may be created below an object; null stands for the top level.
	/// </summary>
	public interface ICAMObjectPermission
	{
		bool AllowCreationBelow(IObject parentObj);
	}
}
