// Stand-in for the host IDE platform: a data type of the language model.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IType
    {
        TypeClass Class { get; }
    }
}
