// Stand-in for the host IDE platform: the project structure, sixth version: nodes by object, copying nodes to a project archive.
using System;
using System.IO;

namespace _3S.ElreVia.Core.Objects
{
    public interface IProjectStructure6 : IProjectStructure2
    {
        IPSNode FindNode(Guid objectGuid, bool bRecursive);

        void CopyToStream(IPSNode[] nodes, Stream stream, Guid archiveWriterGuid, bool bRecursive, object context);

        IPSObjectStream CreateObjectStream();
    }
}
