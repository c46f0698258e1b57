using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Helpers to work with GUIDs
	/// </summary>
	internal static class Guids
	{
		/// <summary>
		/// Return the GUID of the given type
		/// </summary>
		static public Guid FromType<T>()
		{
			// Reads the GUID declared by TypeGuidAttribute, which is not the runtime Type.GUID.
			return TypeGuidAttribute.FromType(typeof(T)).Guid;
		}

		/// <summary>
		/// Return the GUID of the given object
		/// </summary>
		static public Guid FromObject(object o)
		{
			return TypeGuidAttribute.FromObject(o).Guid;
		}
	}
}
