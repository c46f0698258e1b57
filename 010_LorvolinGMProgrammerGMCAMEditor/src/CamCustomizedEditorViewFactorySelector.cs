/*
 * Hides certain editor view factories per object type by removing fixed GUIDs from the caller's
 * list: one pair for IGMCAMObject types, another pair for ICAMObject types.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Views;
using System;
using System.Collections.Generic;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    [TypeGuid("{722734F0-748D-4D42-830F-E613E0052EEF}")]
    public class CamCustomizedEditorViewFactorySelector : _3S.ElreVia.Core.Views.ICustomizedEditorViewFactorySelector
    {
        public void EditEditorViewFactoryList(IList<Guid> editorViewFactoryGuids, Type objectType, Type[] embeddedObjectTypes)
        {
            // Checked first, so a type implementing both interfaces loses only this first pair.
            if (typeof(IGMCAMObject).IsAssignableFrom(objectType))
            {
                // IList.Remove returns false for a GUID that is not in the list, so a factory that
                // is absent causes no error.
                editorViewFactoryGuids.Remove(new Guid("{75EB7CCB-3892-405d-8F22-5AC2B2CE24B6}"));
                editorViewFactoryGuids.Remove(new Guid("{C37153FC-5EF5-4a74-8AFE-AE00ABC9A37C}"));
            }
            else if (typeof(ICAMObject).IsAssignableFrom(objectType))
            {
                editorViewFactoryGuids.Remove(new Guid("{0529EFD0-6954-4150-8EDA-55899D603758}"));
                editorViewFactoryGuids.Remove(new Guid("{EDEF1E16-A000-4485-B0C0-648277B0501A}"));
            }
        }
    }
}
