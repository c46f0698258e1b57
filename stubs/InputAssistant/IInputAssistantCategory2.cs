// Stand-in for the host IDE platform: an input assistant category with flags.

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantCategory2 : IInputAssistantCategory
    {
        void SetFlag(CategoryFlags flag, bool bValue);
    }
}
