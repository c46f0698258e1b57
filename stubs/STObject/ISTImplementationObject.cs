// Stand-in for the host IDE platform: an implementation written in structured text.
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.TextDocument;

namespace _3S.ElreVia.STObject
{
    public interface ISTImplementationObject : IImplementationObject
    {
        ITextDocument TextDocument { get; }
    }
}
