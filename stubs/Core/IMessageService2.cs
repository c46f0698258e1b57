// Stand-in for the host IDE platform: a message service that can remember prompt answers.

namespace _3S.ElreVia.Core
{
    public interface IMessageService2 : IMessageService
    {
        PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey);

        void ResetStoredResult(string stStoredResultKey);
    }
}
