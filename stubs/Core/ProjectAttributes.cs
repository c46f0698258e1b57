// Stand-in for the host IDE platform: the attributes a project is opened with.
using System;

namespace _3S.ElreVia.Core
{
    [Flags]
    public enum ProjectAttributes
    {
        None = 0,
        Primary = 1,
        ProvidesLanguageModel = 2
    }
}
