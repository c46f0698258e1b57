// Stand-in for the host IDE platform: the language model: scanners and precompile information.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelManager
    {
        ILMScanner CreateScanner(string stText, bool bIncludeComments, bool bIncludeEndOfLines, bool bIncludePragmas, bool bIncludeWhitespaces);
        IPreCompileContext GetPrecompileContext(Guid applicationGuid);
        ISignature FindSignature(Guid objectGuid, out IPreCompileContext context);
    }
}
