// Stand-in for the host IDE platform: writes the data of one tag of an online service request.

namespace _3S.ElreVia.Core.Online
{
    public interface IDataNodeWriter
    {
        void Write(byte[] data);
        void Write(uint value);

        void Write(byte byValue);

        void Write(ushort usValue);

        void Write(int nValue);

        void Write(string stValue, System.Text.Encoding encoding);

        void AlignWithFillByte(byte byFill);
    }
}
