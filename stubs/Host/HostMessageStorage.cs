// Stand-in for the host IDE platform: keeps the messages of the message area by category.
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{0753DDE1-E575-49AA-950F-824C955DA453}"), SystemInterface("_3S.ElreVia.Core.Messages.IMessageStorage")]
    public class HostMessageStorage : IMessageStorage2
    {
        private readonly List<KeyValuePair<IMessageCategory, IMessage>> messages = new List<KeyValuePair<IMessageCategory, IMessage>>();

        public event MessageAddedEventHandler MessageAdded;

        public event MessagesClearedEventHandler MessagesCleared;

        // Messages are only cleared by category, never removed one by one.
        public event EventHandler<MessagesRemovedEventArgs> MessagesRemoved;

        public IMessageCategory[] Categories
        {
            get
            {
                lock (messages)
                {
                    return messages.Select(m => m.Key).Distinct().ToArray();
                }
            }
        }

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
            MessagesCleared?.Invoke(category);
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
