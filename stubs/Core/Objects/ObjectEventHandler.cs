// Stand-in for the host IDE platform: an object-manager event about one object.

namespace _3S.ElreVia.Core.Objects
{
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
}
