// Stand-in for the host IDE platform: reads one tag of an online service reply.

namespace _3S.ElreVia.Core.Online
{
    public interface IServiceTagReader : System.Collections.Generic.IEnumerable<IServiceTagReader>
    {
        ushort TagId { get; }

        int UnreadContentSize { get; }

        byte ReadByte();

        int ReadInt();

        uint ReadUInt();

        byte[] ReadBytes();

        byte[] ReadBytes(int nCount);

        ushort ReadUShort();

        string ReadString(System.Text.Encoding encoding);
    }
}
