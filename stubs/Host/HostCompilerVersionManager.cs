// Stand-in for the host IDE platform: the compiler version manager; every project is built with one fixed compiler version.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{3C8E5A41-7D2F-4B96-A1E0-5F4D9B27C813}")]
    public class HostCompilerVersionManager : ICompilerVersionManager6
    {
        public static Version CompilerVersion { get; } = new Version(3, 5, 17, 0);

        public bool CompilerVersionGreaterEq(int nMajor, int nMinor, int nBuild, int nRevision)
        {
            return CompilerVersion >= new Version(nMajor, nMinor, nBuild, nRevision);
        }
    }
}
