// Stand-in for the host IDE platform: the input assistant category of library function blocks; no library is loaded, so it holds no entry.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{DDAC10C5-897B-423F-9FC9-54B4F1CF149B}")]
    public class HostLibraryFunctionBlocksInputAssistantCategory : IInputAssistantCategory2
    {
        public string Name { get; set; }

        private CategoryFlags flags;

        public IInputAssistantItem[] GetItems(bool bWithLibraries, int nProjectHandle, Guid objectGuid)
        {
            return new IInputAssistantItem[0];
        }

        public void SetFlag(CategoryFlags flag, bool bValue)
        {
            flags = bValue ? flags | flag : flags & ~flag;
        }
    }
}
