// Stand-in for the host IDE platform: the input assistant category of variables: holds its name, type classes, flags and filter.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{f769cd81-01ce-4a23-b68f-9da743f87fd5}")]
    public class HostVariablesInputAssistantCategory : IVariablesInputAssistantCategory, IInputAssistantCategory2
    {
        public string Name { get; set; }

        public TypeClass[] typeClasses { get; set; }

        public AcceptVariableEventHandler CallbackVariable { get; set; }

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
