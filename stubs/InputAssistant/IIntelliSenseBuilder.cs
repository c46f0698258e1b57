// Stand-in for the host IDE platform: builds the completion list of an access path from input assistant categories.
using System;

namespace _3S.ElreVia.InputAssistant
{
    public interface IIntelliSenseBuilder
    {
        IInputAssistantCategory[] Categories { set; }

        IInputAssistantItem[] GetItems(string stAccessPath, int nProjectHandle, Guid objectGuid);
    }
}
