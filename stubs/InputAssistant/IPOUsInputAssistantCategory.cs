// Stand-in for the host IDE platform: the input assistant category that lists POUs.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.InputAssistant
{
    public interface IPOUsInputAssistantCategory : IInputAssistantCategory
    {
        Operator[] POUTypes { get; set; }

        Func<IPreCompileContext, ISignature, ISignature, ISignature, bool> CallbackSignature { get; set; }

        void SetFlag(CategoryFlags flag, bool bValue);
    }
}
