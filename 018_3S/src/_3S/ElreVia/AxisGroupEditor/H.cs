using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Tricky stuff that probably does not fit anywhere else.
	/// </summary>
	internal static class H
	{
		static public bool ContainsControl(Control c, Control ci)
		{
			// A control counts as containing itself, while Control.Contains alone is true only for
			// descendants.
			return (c == ci) || c.Contains(ci);
		}

		static public string ReplaceInString(string stOrig, int nOffset, int nLength, string stReplacement)
		{
			// Example: ("abcdef", 1, 2, "X") gives "aXdef". Offset plus length must stay within
			// the string, or Substring throws.
			return stOrig.Substring(0, nOffset) + stReplacement + stOrig.Substring(nOffset + nLength);
		}

		/// <summary>
		/// Remove all elements of l that match "pred". Q: why is this not standard?? A: Because deletion respecting the collection sequence makes of a O(n²) operation a O(n) operation, which could be a problem for large collections.
		/// </summary>
		static public int RemoveIf<T>(this IList<T> l, Predicate<T> pred)
		{
			int i = l.Count - 1;
			int nRemoved = 0;
			// Walks from the end so that RemoveAt only shifts elements already visited.
			for (; i >= 0; i--)
			{
				if (pred(l[i]))
				{
					++nRemoved;
					l.RemoveAt(i);
				}
			}
			return nRemoved;
		}

		static public bool StrEqCI(string st1, string st2)
		{
			return String.Equals(st1, st2, StringComparison.InvariantCultureIgnoreCase);
		}

		static public int StrCmpCI(string st1, string st2)
		{
			return String.Compare(st1, st2, StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
