// Stand-in for the host IDE platform: what an identifier in the code refers to.
namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IIdentifierInfo
    {
        IVariable Variable { get; }
        IType Type { get; }

        ISignature Signature { get; }
    }
}
