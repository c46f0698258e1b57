// Stand-in for the host IDE platform: the buttons a prompt offers.

namespace _3S.ElreVia.Core
{
    public enum PromptChoice
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        RetryCancel,
        AbortRetryIgnore,

        YESNO = YesNo
    }
}
