// Stand-in for the host IDE platform: the input assistant category that lists variables.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.InputAssistant
{
    public interface IVariablesInputAssistantCategory : IInputAssistantCategory2
    {
        TypeClass[] typeClasses { get; set; }

        AcceptVariableEventHandler CallbackVariable { get; set; }

    }
}
