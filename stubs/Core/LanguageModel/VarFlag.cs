// Stand-in for the host IDE platform: the declaration section flags of a variable.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    [Flags]
    public enum VarFlag
    {
        VARGLOBAL = 1,
        None = 0,
        VAR = None,
        Input = 2,
        Output = 4,
        InOut = 8,
        InputOutput = InOut,
    }
}
