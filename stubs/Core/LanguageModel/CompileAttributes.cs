// Stand-in for the host IDE platform: the names of compile attributes.

namespace _3S.ElreVia.Core.LanguageModel
{
    public static class CompileAttributes
    {
        public const string ATTRIBUTE_HIDE = "hide";
        public const string ATTRIBUTE_HIDE_FROM_TASK_CONFIGURATION = "hide_from_task_configuration";
    }
}
