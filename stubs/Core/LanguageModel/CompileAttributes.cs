// Stand-in for the host IDE platform: the names of compile attributes.

namespace _3S.ElreVia.Core.LanguageModel
{
    public static class CompileAttributes
    {
        public const string ATTRIBUTE_HIDE = "hide";
        public const string ATTRIBUTE_HIDE_FROM_TASK_CONFIGURATION = "hide_from_task_configuration";
        public const string ATTRIBUTE_SIGNATURE_FLAG = "signatureflag";
        public const string ATTRIBUTE_NO_PRECOMPILE_CHECKS = "no_precompile_checks";
        public const string ATTRIBUTE_NO_COPY = "no_copy";
        public const string ATTRIBUTE_NO_RELINK_CODE = "no_relink_code";
    }
}
