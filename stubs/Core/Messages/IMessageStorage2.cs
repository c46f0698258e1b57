// Stand-in for the host IDE platform: the message storage with its categories and the events of cleared and removed messages.
using System;

namespace _3S.ElreVia.Core.Messages
{
    public interface IMessageStorage2 : IMessageStorage
    {
        IMessageCategory[] Categories { get; }

        event MessagesClearedEventHandler MessagesCleared;

        event EventHandler<MessagesRemovedEventArgs> MessagesRemoved;
    }
}
