// Stand-in for the host IDE platform: a generated POU.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILMPOU
    {
        int Slot { get; set; }
        Guid TaskReference { get; set; }
        ISequenceStatement2 Interface { get; set; }
        ISequenceStatement2 Body { get; set; }
    }
}
