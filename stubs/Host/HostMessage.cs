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
        }

        public string Text { get; }

        public Severity Severity { get; }

        public string Prefix { get; }

        public int? Number { get; }
    }
}
