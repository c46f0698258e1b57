// Stand-in for the host IDE platform: one message of the message area.
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.Host
{
    public class HostMessage : IMessage4
    {
        public HostMessage(Severity severity, string text, string prefix = null, int? number = null)
        {
            Severity = severity;
            Text = text;
            Prefix = prefix;
            Number = number;
            Position = -1;
        }

        // A message about a place in an object.
        public HostMessage(Severity severity, string text, System.Guid objectGuid, long lPosition, short sLength) : this(severity, text)
        {
            ObjectGuid = objectGuid;
            Position = lPosition;
            Length = sLength;
        }

        public System.Guid ObjectGuid { get; }

        public long Position { get; }

        public short Length { get; }

        public string Text { get; }

        public Severity Severity { get; }

        public string Prefix { get; }

        public int? Number { get; }
    }
}
