// Stand-in for the host IDE platform: the answer to a prompt.

namespace _3S.ElreVia.Core
{
    public enum PromptResult
    {
        OK,
        Cancel,
        Yes,
        No,
        Retry,
        Abort,
        Ignore,

        YES = Yes,
        NO = No
    }
}
