using System.IO;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Cam that reads and writes itself as a binary .cam file.
	/// </summary>
	public interface ICAMSerializable
	{
		bool Serialize(Stream stream);
		bool Deserialize(Stream stream);
	}
}
