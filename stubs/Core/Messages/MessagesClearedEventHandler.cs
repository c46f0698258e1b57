// Stand-in for the host IDE platform: raised when the messages of a category are cleared.

namespace _3S.ElreVia.Core.Messages
{
    public delegate void MessagesClearedEventHandler(IMessageCategory category);
}
