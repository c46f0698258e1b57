// Stand-in for the host IDE platform: a category (a tab) of the input assistant.
using System;

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantCategory
    {
        string Name { get; set; }
        IInputAssistantItem[] GetItems(bool bWithLibraries, int nProjectHandle, Guid objectGuid);
    }
}
