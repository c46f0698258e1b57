// Stand-in for the host IDE platform: objects read from a project archive; the stand-in cannot deserialise objects, so it reads none.
using System;
using System.IO;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostPSObjectStream : IPSObjectStream
    {
        public void Read(Stream stream, Guid archiveReaderGuid)
        {
            throw new NotSupportedException("The stand-in cannot read objects from a project archive.");
        }
    }
}
