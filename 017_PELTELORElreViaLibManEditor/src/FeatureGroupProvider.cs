/*
 * Names the library manager's feature settings group; its type GUID comes from the class
 * attribute, and its name from localized resources.
 */
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.LibManEditor
{
	/// <summary>
	/// Group of the library manager's feature settings.
	/// </summary>
	[TypeGuid("{61F290D2-38A9-48c7-9D94-594268466F2C}")]
	public class FeatureGroupProvider : IFeatureGroupProvider
	{
		/// <summary>
		/// Read once from the attribute above, so it always equals that attribute's GUID.
		/// </summary>
		public static readonly Guid TypeGuid = TypeGuidAttribute.FromType(typeof(FeatureGroupProvider)).Guid;

		public string Name
		{
			get { return Strings.FeatureGroupProvider_Name; }
		}
	}
}
