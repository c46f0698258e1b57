// Stand-in for the host IDE platform: edits the list of comparison factories offered for an object type.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.ProjectCompare
{
    public interface ICustomizedEmbeddedDiffViewerFactorySelector
    {
        void EditEmbeddedDiffViewerFactoryList(IList<Guid> embeddedDiffViewerFactoryGuids, Type objectType, Type[] embeddedObjectTypes);
    }
}
