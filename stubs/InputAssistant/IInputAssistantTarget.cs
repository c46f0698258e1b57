// Stand-in for the host IDE platform: a control that takes input from the input assistant.

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantTarget
    {
        bool IsEnabled { get; }
    }
}
