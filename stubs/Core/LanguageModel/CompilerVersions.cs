// Stand-in for the host IDE platform: whether the compiler version the open project is built with is at
// least a given version; the stand-in's compiler version manager gives the one fixed version.
using System;
using _3S.ElreVia.Host;

namespace _3S.ElreVia.Core.LanguageModel
{
    public static class CompilerVersions
    {
        public static bool GE_V35 => AtLeast(3, 5, 0, 0);

        public static bool GE_V35_1 => AtLeast(3, 5, 1, 0);

        public static bool GE_V35_3 => AtLeast(3, 5, 3, 0);

        public static bool GE_V35_8 => AtLeast(3, 5, 8, 0);

        public static bool GE_V35_9 => AtLeast(3, 5, 9, 0);

        public static bool GE_V35_9_50 => AtLeast(3, 5, 9, 50);

        public static bool GE_V35_10 => AtLeast(3, 5, 10, 0);

        public static bool GE_V35_17 => AtLeast(3, 5, 17, 0);

        private static bool AtLeast(int nMajor, int nMinor, int nBuild, int nRevision)
        {
            return HostCompilerVersionManager.CompilerVersion >= new Version(nMajor, nMinor, nBuild, nRevision);
        }
    }
}
