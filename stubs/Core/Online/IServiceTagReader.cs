// Stand-in for the host IDE platform: reads one tag of an online service reply.

namespace _3S.ElreVia.Core.Online
{
    public interface IServiceTagReader
    {
        ushort TagId { get; }

        int ReadInt();

        uint ReadUInt();

        byte[] ReadBytes();

        ushort ReadUShort();

        string ReadString(System.Text.Encoding encoding);
    }
}
