// Stand-in for the host IDE platform: the compile information of an application, version 17: signatures by object, the instances of a function block, the parent (library) context.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ICompileContext17 : ICompileContext
    {
        ICompileContext17 ParentContext { get; }

        ISignature GetSignature(Guid objectGuid);

        IEnumerable<IInstancePath> InstancePaths(ISignature signature, bool bIncludeDerived);
    }
}
