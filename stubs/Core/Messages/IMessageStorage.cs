// Stand-in for the host IDE platform: the messages of the message area, by category.

namespace _3S.ElreVia.Core.Messages
{
    public interface IMessageStorage
    {
        event MessageAddedEventHandler MessageAdded;

        void AddMessage(IMessageCategory category, IMessage message);

        void ClearMessages(IMessageCategory category);

        IMessage[] GetMessages(IMessageCategory category);
    }
}
