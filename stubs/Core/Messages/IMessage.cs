// Stand-in for the host IDE platform: one message of the message area.

namespace _3S.ElreVia.Core.Messages
{
    public interface IMessage
    {
        string Text { get; }

        Severity Severity { get; }

        System.Guid ObjectGuid { get; }

        long Position { get; }

        short Length { get; }
    }
}
