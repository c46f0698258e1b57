// Stand-in for the host IDE platform: flags of a compiled signature (64 bits wide).
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    [Flags]
    public enum SignatureFlag : long
    {
        Integer = 1,
    }
}
