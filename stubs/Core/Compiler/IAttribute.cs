// Stand-in for the host IDE platform: a compiler attribute ({attribute '...'}) that a plug-in declares.
using System;

namespace _3S.ElreVia.Core.Compiler
{
    public interface IAttribute
    {
        string Name { get; }

        AttributeScope Scope { get; }

        string Description { get; }

        Version RequiredCompilerVersion { get; }
    }
}
