// Stand-in for the host IDE platform: objects read from a project archive, to be pasted into the project structure.
using System;
using System.IO;

namespace _3S.ElreVia.Core.Objects
{
    public interface IPSObjectStream
    {
        void Read(Stream stream, Guid archiveReaderGuid);
    }
}
