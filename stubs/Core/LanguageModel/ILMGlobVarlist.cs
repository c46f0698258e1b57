// Stand-in for the host IDE platform: a generated global variable list.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILMGlobVarlist
    {
        ISequenceStatement2 Interface { get; set; }
    }
}
