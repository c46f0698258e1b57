// Stand-in for the host IDE platform: a CNC program object.

namespace _3S.ElreVia.CNCEditor
{
    public interface ICNCObject
    {
    }
}
