// Stand-in for the host IDE platform: the language model: an IEC scanner; no compiler, so no precompile information is ever found.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{6F0B7C52-3E9A-4C21-9D4B-2A7E51C8F093}"), SystemInterface("_3S.ElreVia.Core.LanguageModel.ILanguageModelManager")]
    public class HostLanguageModelManager : ILanguageModelManager
    {
        public ILMScanner CreateScanner(string stText, bool bIncludeComments, bool bIncludeEndOfLines, bool bIncludePragmas, bool bIncludeWhitespaces)
        {
            return new HostScanner(stText);
        }

        public IPreCompileContext GetPrecompileContext(Guid applicationGuid)
        {
            return null;
        }

        public ISignature FindSignature(Guid objectGuid, out IPreCompileContext context)
        {
            context = null;
            return null;
        }
    }
}
