/*
 * Creates embedded diff viewers for alarm class objects. AcceptsObjectType takes only types
 * assignable to IAlarmClassObject with no embedded object types. Create wraps an
 * AlarmClassDiffContentProvider for the two project handles and object GUIDs in a generic diff
 * view, passing the ignore flags and side labels through.
 */
using _3S.ElreVia.AlarmConfigurationEditors.Compare.ContentProvider;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;
using System;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.DiffViewer
{
	[TypeGuid("{B1A8A09D-5E41-45D6-9600-A15F2EF76963}")]
	public class AlarmClassDiffViewer : IEmbeddedDiffViewerFactory
	{
		public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
		{
			// A null type, or even one embedded type, makes the factory decline.
			return objectType != null && typeof(IAlarmClassObject).IsAssignableFrom(objectType) && (embeddedObjectTypes == null || embeddedObjectTypes.Length == 0);
		}

		public IEmbeddedDiffViewer Create(int nLeftProjectHandle, Guid leftObjectGuid, int nRightProjectHandle, Guid rightObjectGuid, bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties, string stLeftLabel, string stRightLabel)
		{
			var viewer = APEnvironment.CreateGenericDiffView();
			AlarmClassDiffContentProvider contentProvider = new AlarmClassDiffContentProvider(nLeftProjectHandle, leftObjectGuid, nRightProjectHandle, rightObjectGuid);
			viewer.Initialize(contentProvider, bIgnoreWhitespace, bIgnoreComments, bIgnoreProperties, stLeftLabel, stRightLabel);
			return viewer;
		}
	}
}
