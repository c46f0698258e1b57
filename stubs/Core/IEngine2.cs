// Stand-in for the host IDE platform: an engine whose message service can be replaced.
using System;

namespace _3S.ElreVia.Core
{
    public interface IEngine2 : IEngine
    {
        void SetMessageService(IMessageService messageService);
        void UpdateLanguageModel(int nProjectHandle, Guid objectGuid);
    }
}
