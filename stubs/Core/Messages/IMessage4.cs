// Stand-in for the host IDE platform: a message with a prefix and a number.

namespace _3S.ElreVia.Core.Messages
{
    public interface IMessage4 : IMessage
    {
        string Prefix { get; }

        int? Number { get; }
    }
}
