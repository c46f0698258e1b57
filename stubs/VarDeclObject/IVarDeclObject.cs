// Stand-in for the host IDE platform: the declaration part of a POU.

namespace _3S.ElreVia.VarDeclObject
{
    public interface IVarDeclObject
    {
    }
}
