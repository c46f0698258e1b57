// Stand-in for the host IDE platform: a category of the message area.

namespace _3S.ElreVia.Core.Messages
{
    public interface IMessageCategory
    {
        string Text { get; }
    }
}
