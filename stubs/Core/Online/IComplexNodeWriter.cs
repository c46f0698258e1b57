// Stand-in for the host IDE platform: writes a tag of an online service request that holds other tags.

namespace _3S.ElreVia.Core.Online
{
    public interface IComplexNodeWriter
    {
        IDataNodeWriter AddDataTag(int nTagId, ContentAlignment alignment);

        IComplexNodeWriter AddComplexTag(int nTagId);
    }
}
