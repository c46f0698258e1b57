// Stand-in for the host IDE platform: raised when an object was written back.

namespace _3S.ElreVia.Core.Objects
{
    public delegate void ObjectModifiedEventHandler(object sender, ObjectModifiedEventArgs e);
}
