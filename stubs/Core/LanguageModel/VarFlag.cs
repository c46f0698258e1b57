// Stand-in for the host IDE platform: the declaration section flags of a variable.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    [Flags]
    public enum VarFlag
    {
        VARGLOBAL = 1,
    }
}
