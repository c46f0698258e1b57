// Stand-in for the host IDE platform: a visualization object; the visualization elements are the IDE's own and not rebuilt, so a new one holds none.
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualObject;

namespace _3S.ElreVia.Host
{
    public class HostVisualObject : IObject, IVisualObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public IVisualElem[] VisualElemList { get; set; } = new IVisualElem[0];
    }
}
