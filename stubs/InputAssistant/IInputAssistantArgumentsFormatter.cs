// Stand-in for the host IDE platform: formats the arguments the input assistant inserts.

namespace _3S.ElreVia.InputAssistant
{
    public interface IInputAssistantArgumentsFormatter
    {
    }
}
