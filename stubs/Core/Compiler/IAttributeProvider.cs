// Stand-in for the host IDE platform: a plug-in that declares compiler attributes.
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Compiler
{
    public interface IAttributeProvider
    {
        IEnumerable<IAttribute> ProvidedAttributes { get; }
    }
}
