// Stand-in for the host IDE platform: a data type of code.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ICompiledType
    {
    }
}
