// Stand-in for the host IDE platform: the precompile information of an application; there is no compiler, so it holds no signatures, and its library table lists the open libraries.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostPreCompileContext : IPreCompileContext9
    {
        public ISignature[] AllSignatures => new ISignature[0];

        public ILibraryTable2 LibraryTable { get; } = new HostLibraryTable();

        public IIdentifierInfo[] GetIdentifierInfo(Guid objectGuid, string stExpression)
        {
            return new IIdentifierInfo[0];
        }
    }
}
