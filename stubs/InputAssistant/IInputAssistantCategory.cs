// Stand-in for the host IDE platform: a category (a tab) of the input assistant.

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantCategory
    {
        string Name { get; set; }
    }
}
