// Stand-in for the host IDE platform: reports messages and asks questions that carry a key (so the user may hide them by key).

namespace _3S.ElreVia.Core
{
    public interface IMessageServiceWithKeys
    {
        void Error(string stMessage, string stMessageKey, params object[] messageArguments);

        PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stMessageKey, params object[] messageArguments);
    }
}
