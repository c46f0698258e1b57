// Stand-in for the host IDE platform: the precompile information of an application; there is no compiler, so it holds no signatures, and its library table lists the open libraries.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostPreCompileContext : IPreCompileContext12
    {
        public ISignature[] AllSignatures => new ISignature[0];

        public ILibraryTable2 LibraryTable { get; } = new HostLibraryTable();

        /// <summary>
        /// An application's context, not a library's.
        /// </summary>
        public string LibraryPath => null;

        public ISignature GetSignature(string stName)
        {
            return System.Linq.Enumerable.FirstOrDefault(AllSignatures, s => string.Equals(s.Name, stName, StringComparison.OrdinalIgnoreCase));
        }

        public IIdentifierInfo[] GetIdentifierInfo(Guid objectGuid, string stExpression)
        {
            return new IIdentifierInfo[0];
        }

        public IIdentifierInfo[] GetIdentifierInfoFast(Guid objectGuid, string stExpression)
        {
            return GetIdentifierInfo(objectGuid, stExpression);
        }
    }
}
