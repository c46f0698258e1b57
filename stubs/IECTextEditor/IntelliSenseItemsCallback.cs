// Stand-in for the host IDE platform: gives the completion list of an IEC text editor for the text before the caret.
using System.Drawing;

namespace _3S.ElreVia.IECTextEditor
{
    public delegate void IntelliSenseItemsCallback(string stAccessPath, out Icon[] icons, out string[] texts, out string[] descriptions, out bool bIncludeKeywordsIfAppropriate);
}
