/*
 * For any type implementing ITaskObject, drops the GUIDTASKEDITORFACTORY entry from the offered
 * editor view factories. Only when no factory is left does it add the GUID from
 * GMTaskEditorViewFactory's TypeGuid attribute, so any remaining factories are kept instead.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMTaskEditor
{
    [TypeGuidAttribute("{CB36C4A2-05BC-4108-A990-B6CC7289FC00}")]
	public class GMTaskEditorViewFactorySelector : ICustomizedEditorViewFactorySelector
	{
		public GMTaskEditorViewFactorySelector()
		{}

		public void EditEditorViewFactoryList(IList<Guid> editorViewFactoryGuids, Type objectType, Type[] embeddedObjectTypes)
		{
			if (typeof(ITaskObject).IsAssignableFrom(objectType))
			{
				editorViewFactoryGuids.Remove(GMProgrammerGuidDefine.GUIDTASKEDITORFACTORY);

				if (editorViewFactoryGuids.Count == 0)
				{
					TypeGuidAttribute value = TypeGuidAttribute.FromType(typeof(GMTaskEditorViewFactory));
					editorViewFactoryGuids.Add(value.Guid);
				}
			}
		}
	}
}
