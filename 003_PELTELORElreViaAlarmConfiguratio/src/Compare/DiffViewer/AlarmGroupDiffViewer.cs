/*
 * Creates embedded diff viewers for alarm group objects. AcceptsObjectType takes only types
 * assignable to IAlarmGroupObject with no embedded object types. Create wraps an
 * AlarmGroupDiffContentProvider for the two project handles and object GUIDs in a generic diff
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
	[TypeGuid("{7CF6668D-9079-4399-9105-0EAFD20D4886}")]
	public class AlarmGroupDiffViewer : IEmbeddedDiffViewerFactory
	{
		public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
		{
			// A null type, or even one embedded type, makes the factory decline.
			return objectType != null && typeof(IAlarmGroupObject).IsAssignableFrom(objectType) && (embeddedObjectTypes == null || embeddedObjectTypes.Length == 0);
		}

		public IEmbeddedDiffViewer Create(int nLeftProjectHandle, Guid leftObjectGuid, int nRightProjectHandle, Guid rightObjectGuid, bool bIgnoreWhitespace, bool bIgnoreComments, bool bIgnoreProperties, string stLeftLabel, string stRightLabel)
		{
			var viewer = APEnvironment.CreateGenericDiffView();
			AlarmGroupDiffContentProvider contentProvider = new AlarmGroupDiffContentProvider(nLeftProjectHandle, leftObjectGuid, nRightProjectHandle, rightObjectGuid);
			viewer.Initialize(contentProvider, bIgnoreWhitespace, bIgnoreComments, bIgnoreProperties, stLeftLabel, stRightLabel);
			return viewer;
		}
	}
}
