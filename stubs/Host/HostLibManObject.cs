// Stand-in for the host IDE platform: the library manager of an application; no library is installed here, so it lists none.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LibManObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{1335C5B4-2A06-48DD-935D-87C64A9A4D2F}")]
    public class HostLibManObject : ILibManObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => false;

        public ILibManItem[] GetAllLibraries(bool bIncludeIndirect)
        {
            return new ILibManItem[0];
        }
    }
}
