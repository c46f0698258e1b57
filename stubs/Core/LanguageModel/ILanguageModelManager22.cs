// Stand-in for the host IDE platform: the language-model manager, version 22: library loads, base signatures and interfaces, library precompile information, type classes.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelManager22 : ILanguageModelManager21
    {
        event EventHandler AfterLazyLibraryLoad;

        int PendingLibrariesInLoadQueue { get; }

        ISignature2 GetBaseSignature(ISignature2 signature);

        IEnumerable<ISignature2> GetAllInterfaces(ISignature2 signature);

        IPreCompileContext GetLibraryPrecompileContext(string stLibraryId);

        ITypeInfo TypeInfo { get; }
    }
}
