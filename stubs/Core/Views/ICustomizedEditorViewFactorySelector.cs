// Stand-in for the host IDE platform: edits the list of editor view factories offered for an object type.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Views
{
    public interface ICustomizedEditorViewFactorySelector
    {
        void EditEditorViewFactoryList(IList<Guid> editorViewFactoryGuids, Type objectType, Type[] embeddedObjectTypes);
    }
}
