// Stand-in for the host IDE platform: the precompile information of an application with a fast identifier lookup.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IPreCompileContext12 : IPreCompileContext9
    {
        IIdentifierInfo[] GetIdentifierInfoFast(Guid objectGuid, string stExpression);
    }
}
