/*
 * Edits the list of editor factories the host offers for project-info objects. When
 * CustomizedProjectInfoCommand.MetaObjectSub is set, the GUIDPROJECTINFOEDITORFACTORY entry is
 * removed. Other object types are left untouched.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using System;
using System.Collections.Generic;
using _3S.ElreVia.ProjectInfoObject;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    [TypeGuid("{372A42D1-027D-4955-96CD-7E69EEA8D61E}")]
	public class ProjectInfoEditorViewFactorySelector : ICustomizedEditorViewFactorySelector
	{
		public void EditEditorViewFactoryList(IList<Guid> editorViewFactoryGuids, Type objectType, Type[] embeddedObjectTypes)
		{
			if (typeof(IProjectInfoObject).IsAssignableFrom(objectType))
			{
                if (CustomizedProjectInfoCommand.MetaObjectSub != null)
					editorViewFactoryGuids.Remove(GMProgrammerGuidDefine.GUIDPROJECTINFOEDITORFACTORY);

				// This fallback also runs when nothing was removed, so a list that starts empty
				// still receives this factory's own type GUID.
				if (editorViewFactoryGuids.Count == 0)
				{
					TypeGuidAttribute tempAttr = TypeGuidAttribute.FromType(typeof(ProjectInfoEditorFactory));
					editorViewFactoryGuids.Add(tempAttr.Guid);
				}

			}

		}
	}

}
