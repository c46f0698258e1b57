// Stand-in for the host IDE platform: the message area's own category for the host's messages.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{CF9D8B0F-D6E3-4070-918B-015E1DC3D915}")]
    public class HostMessageCategory : IMessageCategory
    {
        public static readonly HostMessageCategory Instance = new HostMessageCategory();

        public string Text => "Messages";
    }
}
