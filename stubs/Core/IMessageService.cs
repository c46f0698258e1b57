// Stand-in for the host IDE platform: shows errors, warnings and information and asks the user.

namespace _3S.ElreVia.Core
{
    public interface IMessageService : IMessageServiceWithKeys
    {
        void Error(string stMessage);

        void Warning(string stMessage);

        void Information(string stMessage);

        void Error(string stMessage, string stMessageKey, params object[] messageArguments);

        void Warning(string stMessage, string stMessageKey, params object[] messageArguments);

        void Information(string stMessage, string stMessageKey, params object[] messageArguments);

        PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult);

        PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection);
    }
}
