// Stand-in for the host IDE platform: an implementation in structured text, held as text.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TextDocument;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{3b83b776-fb25-43b8-99f2-3c507c9143fc}")]
    public class HostSTImplementationObject : ISTImplementationObject
    {
        public ITextDocument TextDocument { get; } = new HostTextDocument();
    }
}
