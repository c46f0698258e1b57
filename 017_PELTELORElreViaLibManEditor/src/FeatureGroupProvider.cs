using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.LibManEditor
{
	/// <summary>
	/// Group of the library manager's feature settings.
	/// </summary>
	[TypeGuid("{61F290D2-38A9-48c7-9D94-594268466F2C}")]
	public class FeatureGroupProvider
	{
		public static readonly Guid TypeGuid = TypeGuidAttribute.FromType(typeof(FeatureGroupProvider)).Guid;
	}
}
