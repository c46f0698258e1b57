// Stand-in for the host IDE platform: the language model: scanners and precompile information.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelManager
    {
        ILMScanner CreateScanner(string stText, bool bIncludeComments, bool bIncludeEndOfLines, bool bIncludePragmas, bool bIncludeWhitespaces);
        IPreCompileContext GetPrecompileContext(Guid applicationGuid);
        ISignature FindSignature(Guid objectGuid, out IPreCompileContext context);
        event CompileEventHandler BeforeCompile;
        void PutLanguageModel(ILanguageModelProvider provider, bool bIgnoreErrors);
        void RemoveLanguageModelOfObject(int nProjectHandle, Guid objectGuid);
        IVarRef GetVarReference(Guid applicationGuid, string stExpression);
        IConverterFromIEC GetConverterFromIEC();
        IConverterToIEC GetConverterToIEC(bool bTyped, bool bFullPrecision, DisplayMode displayMode);
        IConverterToIEC GetConverterToIEC(bool bTyped);
        string GetApplicationNameByGuid(Guid applicationGuid);
        ICompileContext GetCompileContext(Guid applicationGuid);
        System.Collections.Generic.IEnumerable<IPreCompileContext> LibraryContexts { get; }
    }
}
