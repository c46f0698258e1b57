// Stand-in for the host IDE platform: an implementation in structured text, held as text; registered under the structured text factory's Guid, it is also the factory of the language that the new-project wizards offer.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TextDocument;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{3b83b776-fb25-43b8-99f2-3c507c9143fc}")]
    public class HostSTImplementationObject : ISTImplementationObject, IImplementationObjectFactory
    {
        public ITextDocument TextDocument { get; } = new HostTextDocument();

        public string Name => "Structured Text (ST)";

        public IImplementationObject Create()
        {
            return new HostSTImplementationObject();
        }
    }
}
