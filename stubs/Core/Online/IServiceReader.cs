// Stand-in for the host IDE platform: the reply of an online service: its header and its tags (IServiceTagReader).
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Online
{
    public interface IServiceReader : IEnumerable<IServiceTagReader>
    {
        IServiceHeader Header { get; }
    }
}
