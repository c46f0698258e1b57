// Stand-in for the host IDE platform: flags of a POU signature.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    [Flags]
    public enum SignatureFlag
    {
        Integer = 1,
    }
}
