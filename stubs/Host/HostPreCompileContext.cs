// Stand-in for the host IDE platform: precompile information: there is no compiler here, so it holds no signatures and finds no identifier.
using System;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostPreCompileContext : IPreCompileContext
    {
        public ISignature[] AllSignatures => new ISignature[0];

        public IIdentifierInfo[] GetIdentifierInfo(Guid objectGuid, string stExpression)
        {
            return new IIdentifierInfo[0];
        }
    }
}
