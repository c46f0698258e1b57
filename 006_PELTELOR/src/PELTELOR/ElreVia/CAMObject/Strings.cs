using System.Resources;

namespace PELTELOR.ElreVia.CAMObject
{
	/// <summary>
	/// This class declares no members.
	/// </summary>
	class Strings
	{
	}
}
