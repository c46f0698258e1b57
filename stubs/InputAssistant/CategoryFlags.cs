// Stand-in for the host IDE platform: options of an input assistant category.
using System;

namespace _3S.ElreVia.InputAssistant
{
    [Flags]
    public enum CategoryFlags
    {
        SHOWWARNINGS = 1,
        HIDEPUUNLINKABLEWITHTASK = 2,
        SupportLocalStatic = 4,
        ShowDocumentationBox = 8,
        EnableStructuredView = 16,
    }
}
