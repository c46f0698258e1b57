// Stand-in for the host IDE platform: documents and shows the items of generated code in the input assistant.

namespace _3S.ElreVia.InputAssistant
{
    public interface IGeneratedCodeInputAssistantItemProvider
    {
    }
}
