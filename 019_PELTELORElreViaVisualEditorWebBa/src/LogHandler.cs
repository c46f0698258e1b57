using System.Diagnostics;

using Microsoft.Web.WebView2.WinForms;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    /// <summary>
    /// Passes the messages the page posts on to the debug output.
    /// </summary>
    internal class LogHandler
    {
        internal void Attach(WebView2 browser)
        {
            browser.CoreWebView2.WebMessageReceived += (s, e) => Debug.WriteLine("WebBasedEditor: " + e.TryGetWebMessageAsString());
        }
    }
}
