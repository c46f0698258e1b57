using System.Collections.Generic;
using System.Linq;

using _3S.ElreVia.VisualEditor.OfflinePainting;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    /// <summary>
    /// Ids and flags as the page's script expects them: an element is named by the ids of the
    /// elements it is nested in, outermost first, then its own.
    /// </summary>
    internal static class WebBasedUtilities
    {
        internal const int SELECTED = 1;
        internal const int SCALE_HORIZONTAL = 1;
        internal const int SCALE_VERTICAL = 2;

        internal static List<int> GetIdListAsInt(IVisualElem elem)
        {
            List<int> ids = new List<int>();
            for (IVisualElem current = elem; current != null; current = (current as IVisualElem13)?.NestedElementParent)
            {
                ids.Insert(0, current.Id);
            }
            return ids;
        }

        internal static string GetIdArrayAsJSString(IVisualElem elem)
        {
            return "[" + string.Join(",", GetIdListAsInt(elem).Select(id => id.ToString())) + "]";
        }

        internal static int GetSelectionFlags(IVisualElem elem, bool ignoreSelected)
        {
            return (!ignoreSelected && elem.Selected) ? SELECTED : 0;
        }

        internal static int GetScalingFlags(IVisualElem elem, ScaledElementProperties scaled)
        {
            return (scaled.ScaleHorizontally ? SCALE_HORIZONTAL : 0) | (scaled.ScaleVertically ? SCALE_VERTICAL : 0);
        }
    }
}
