// Stand-in for the host IDE platform: the precompile information of an application.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IPreCompileContext
    {
        ISignature[] AllSignatures { get; }
        IIdentifierInfo[] GetIdentifierInfo(Guid objectGuid, string stExpression);
        ISignature GetSignature(string stName);
        string LibraryPath { get; }
    }
}
