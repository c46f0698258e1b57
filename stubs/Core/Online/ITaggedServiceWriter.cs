// Stand-in for the host IDE platform: an online service request being written, tag by tag.

namespace _3S.ElreVia.Core.Online
{
    public interface ITaggedServiceWriter
    {
        IDataNodeWriter AddDataTag(int nTagId, ContentAlignment alignment);

        IComplexNodeWriter AddComplexTag(int nTagId);
    }
}
