/*
 * Wraps AxisGroupPosition behind the IAxisGroupPositionHelper interface, so callers can build,
 * decode and order positions through an instance. Each method forwards its arguments unchanged to
 * a static method.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	[TypeGuid("{3CB93ECA-0BB7-4806-85DA-39C85947EBA7}")]
	class AxisGroupPositionHelper : IAxisGroupPositionHelper
	{
		public IAxisGroupPosition Create(AxisGroupPositionPart part, uint Id, uint column)
		{
			return new AxisGroupPosition(part, Id, column);
		}

		public IAxisGroupPosition FromPosition(long lPosition)
		{
			// Returns null for -1 or for a part value the enum does not define.
			return AxisGroupPosition.FromPosition(lPosition);
		}

		/// <summary>
		/// Nulls sort first, then positions are ordered by part, id and column.
		/// </summary>
		public int Compare(IAxisGroupPosition p1, IAxisGroupPosition p2)
		{
			return AxisGroupPosition.Compare(p1, p2);
		}

		public void NormalizeSelection(int nStartOffset, int nLength, int nTextLen, out int nStartOffsetN, out int nLengthN)
		{
			Common.NormalizeSelection(nStartOffset, nLength, nTextLen, out nStartOffsetN, out nLengthN);
		}
	}
}
