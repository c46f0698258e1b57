// Stand-in for the host IDE platform: helpers of the visualization for generated IEC code: an identifier
// made from any text (letters, digits and underscores stay, everything else becomes an underscore, a
// leading digit gets an underscore before it).
using System.Text;

namespace _3S.ElreVia.VisuUtilities
{
    public static class LanguageModelUtils
    {
        public static string MakeIdentifierString(string stText)
        {
            var identifier = new StringBuilder();
            foreach (char c in stText ?? string.Empty)
            {
                identifier.Append(c < 128 && char.IsLetterOrDigit(c) ? c : '_');
            }
            if (identifier.Length == 0 || char.IsDigit(identifier[0]))
            {
                identifier.Insert(0, '_');
            }
            return identifier.ToString();
        }
    }
}
