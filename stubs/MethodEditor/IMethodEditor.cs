// Stand-in for the host IDE platform: the editor of a method.

namespace _3S.ElreVia.MethodEditor
{
    public interface IMethodEditor
    {
    }
}
