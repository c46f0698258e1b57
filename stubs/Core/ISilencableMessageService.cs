// Stand-in for the host IDE platform: a message service that can answer prompts with their defaults.

namespace _3S.ElreVia.Core
{
    public interface ISilencableMessageService
    {
        bool Silent { get; set; }
    }
}
