// Stand-in for the host IDE platform: folders the host keeps its working files in.
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public static class CommonFileConstants
    {
        public static readonly string WEBVIEW_EDITOR_PATH = Path.Combine(Path.GetTempPath(), "ElreVia", "WebBasedEditor");
    }
}
