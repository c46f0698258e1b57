// Stand-in for the host IDE platform: parses and types IEC expressions for a plug-in.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface ICompileUtilities
    {
        IExpression ParseAndTypifyExpression(Guid objectGuid, string stExpression, int nSignatureId, out IEnumerable<IMessage> messages);

        IScope CreateGlobalScope(Guid applicationGuid);
    }
}
