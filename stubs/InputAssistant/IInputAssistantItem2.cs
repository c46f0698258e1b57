// Stand-in for the host IDE platform: an input assistant entry with icon and comment, which can be made unselectable.
using System.Drawing;

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantItem2 : IInputAssistantItem
    {
        Icon Icon { get; }

        string Comment { get; }

        new bool Selectable { set; }
    }
}
