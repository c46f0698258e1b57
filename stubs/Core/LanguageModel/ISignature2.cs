// Stand-in for the host IDE platform: a signature (POU) of the language model, second version.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ISignature2 : ISignature
    {
        string LibraryPath { get; }

        IVariable[] Inputs { get; }

        IVariable[] Constant { get; }
    }
}
