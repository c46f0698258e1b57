// Stand-in for the host IDE platform: keeps the messages of the message area by category.
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{0753DDE1-E575-49AA-950F-824C955DA453}"), SystemInterface("_3S.ElreVia.Core.Messages.IMessageStorage")]
    public class HostMessageStorage : IMessageStorage
    {
        private readonly List<KeyValuePair<IMessageCategory, IMessage>> messages = new List<KeyValuePair<IMessageCategory, IMessage>>();

        public event MessageAddedEventHandler MessageAdded;

        public void AddMessage(IMessageCategory category, IMessage message)
        {
            lock (messages)
            {
                messages.Add(new KeyValuePair<IMessageCategory, IMessage>(category, message));
            }
            MessageAdded?.Invoke(category, message);
        }

        public void ClearMessages(IMessageCategory category)
        {
            lock (messages)
            {
                messages.RemoveAll(m => m.Key == category);
            }
        }

        public IMessage[] GetMessages(IMessageCategory category)
        {
            lock (messages)
            {
                return messages.Where(m => category == null || m.Key == category).Select(m => m.Value).ToArray();
            }
        }
    }
}
