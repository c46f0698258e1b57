// Stand-in for the host IDE platform: the content of a project object.

namespace _3S.ElreVia.Core.Objects
{
    public interface IObject
    {
        IMetaObject MetaObject { get; set; }

        bool CanRename { get; }
    }
}
