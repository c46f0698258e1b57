// Stand-in for the host IDE platform: a generated language model.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILanguageModel
    {
        void AddGlobalVariableList(ILMGlobVarlist globVarlist);
        void AddPou(ILMPOU pou);
    }
}
