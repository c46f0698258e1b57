// Stand-in for the host IDE platform: messages removed from a category of the message storage.
using System;
using System.Collections;

namespace _3S.ElreVia.Core.Messages
{
    public class MessagesRemovedEventArgs : EventArgs
    {
        public MessagesRemovedEventArgs(IMessageCategory category, ICollection messages)
        {
            Category = category;
            Messages = messages;
        }

        public IMessageCategory Category { get; }

        public ICollection Messages { get; }
    }
}
