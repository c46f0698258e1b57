// Stand-in for the host IDE platform: the builder of generated code, fifth version.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelBuilder5 : ILanguageModelBuilder
    {
        ILMGlobVarlist CreateGlobVarlist(string stName, Guid objectGuid);
        ILMPOU CreatePou(string stName, Guid objectGuid);
        ISequenceStatement2 CreateSequenceStatementEx(IToken token, IEnumerable<IStatement> statements);
    }
}
