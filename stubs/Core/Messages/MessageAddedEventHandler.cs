// Stand-in for the host IDE platform: raised when a message is added to the message storage.

namespace _3S.ElreVia.Core.Messages
{
    public delegate void MessageAddedEventHandler(IMessageCategory category, IMessage message);
}
