// Stand-in for the host IDE platform: the input assistant category of POUs: holds its name, POU kinds, flags and filter.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{46E96E7C-56BE-4ECB-8506-2A6EBC34A8C8}")]
    public class HostPOUsInputAssistantCategory : IPOUsInputAssistantCategory
    {
        public string Name { get; set; }

        public Operator[] POUTypes { get; set; }

        public Func<IPreCompileContext, ISignature, ISignature, ISignature, bool> CallbackSignature { get; set; }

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
