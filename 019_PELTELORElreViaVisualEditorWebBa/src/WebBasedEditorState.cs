/*
 * Stores whether the web-based editor is active as a user-level bool option under a fixed subkey.
 * IsActive reads false when the value is missing or is not a bool, and its setter writes straight
 * to the option key, which is looked up again on each access.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.VisualObject;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    internal static class WebBasedEditorState
    {
        #region OptionRules
        private const string OptionName = "WebBasedEditorActive";

        private static IOptionKey OptionKey
        {
            get { return APEnvironment.OptionStorage.GetRootKey(OptionRoot.USER).CreateSubKey("{246001F4-279D-43AC-B241-948EB31120E1}"); }
        }

        internal static bool IsActive
        {
            get { return OptionKey.HasValue(OptionName, typeof(bool)) ? ((bool)OptionKey[OptionName]) : false; }
            set { OptionKey[OptionName] = value; }
        }
        #endregion
    }
}
