/*
 * Declares an empty Strings class with no members.
 */
using System.Resources;

namespace _3S.ElreVia.CAMObject
{
	class Strings
	{
	}
}
