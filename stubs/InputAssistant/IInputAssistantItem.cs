// Stand-in for the host IDE platform: an entry of an input assistant category.

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantItem
    {
        string Name { get; }

        bool Selectable { get; }

        IInputAssistantItem[] GetItems();
    }
}
