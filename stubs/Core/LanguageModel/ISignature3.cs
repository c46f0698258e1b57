// Stand-in for the host IDE platform: a signature of the language model with its comment.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ISignature3 : ISignature2
    {
        string Comment { get; }
    }
}
