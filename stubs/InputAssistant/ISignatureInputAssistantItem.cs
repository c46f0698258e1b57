// Stand-in for the host IDE platform: an input assistant entry that stands for a signature.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.InputAssistant
{
    public interface ISignatureInputAssistantItem : IInputAssistantItem
    {
        ISignature Signature { get; }
    }
}
