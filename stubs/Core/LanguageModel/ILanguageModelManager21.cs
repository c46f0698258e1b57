// Stand-in for the host IDE platform: the language-model manager, version 21.

using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModelManager21 : ILanguageModelManager17
    {
        bool IsExcludedFromBuild(int nProjectHandle, Guid objectGuid);
    }
}
