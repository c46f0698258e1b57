/*
 * Builds embedded diff viewers for axis group objects. AcceptsObjectType claims a request only
 * when the object type is an axis group type and no embedded object types are given. Create then
 * puts an AxisGroupDiffContentProvider for the two project/object pairs into a generic diff view.
 */
#region Using directives

using _3S.ElreVia.Core.Components;

#endregion

namespace _3S.ElreVia.AxisGroupEditor
{
	[TypeGuid("{7D9AC583-5E64-496D-A739-6AB58895D3C3}")]
	public class AxisGroupDiffViewFactory : ElreVia.ProjectCompare.IEmbeddedDiffViewerFactory
	{
		public bool AcceptsObjectType(System.Type objectType, System.Type[] embeddedObjectTypes)
		{
			// A null type is rejected, and so is any request that carries embedded object types.
			// An empty array counts the same as null.
			return (
				objectType != null &&
				typeof(AxisGroupObject.IAxisGroupObject).IsAssignableFrom(objectType) &&
				(embeddedObjectTypes == null || embeddedObjectTypes.Length == 0)
			);
		}

		public ElreVia.ProjectCompare.IEmbeddedDiffViewer Create(
			int nLeftProjectHandle, System.Guid leftObjectGuid,
			int nRightProjectHandle, System.Guid rightObjectGuid,
			bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties,
			string stLeftLabel, string stRightLabel)
		{
			var view = APEnvironment.CreateGenericDiffView();
			var diffProvider = new AxisGroupDiffContentProvider(nLeftProjectHandle, leftObjectGuid, nRightProjectHandle, rightObjectGuid);
			// The view gets the provider, the ignore flags and the labels before it is returned,
			// so the caller receives a ready viewer.
			view.Initialize(diffProvider, bIgnoreWhitespace, bIgnoreComments, bIgnoreProperties, stLeftLabel, stRightLabel);
			return view;
		}
	}
}
