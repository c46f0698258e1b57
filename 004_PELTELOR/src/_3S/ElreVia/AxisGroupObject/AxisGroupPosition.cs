using System;
using System.Diagnostics;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Position of a subobject of an axisgroup.
	/// The SubPosition is stored in a 64-bit position by using bits 0 to 47 as follows:
	/// [0]1: LM-Part or regular part
	/// [1-8]8: Part-Id
	/// [9-32]24: Id of track
	/// [33-47]15: Column (LM part only)
	/// </summary>
	[DebuggerDisplay("Part {Part} Id {Id} Col {Column}")]
	class AxisGroupPosition : IAxisGroupPosition
	{
		/// <summary>
		/// Creates a new instance from its members.
		/// </summary>
		/// <param name="part">TRACK or SPLINE.</param>
		/// <param name="id">Id of the axis object. [0..2^24-1]</param>
		/// <param name="column">The column of a spline, 0 for tracks. [0..2^15-1]</param>
		public AxisGroupPosition(AxisGroupPositionPart part, uint id, uint column)
		{
			// These limits match the bit fields, 24 bits for id and 15 for column. Larger values
			// would spill into the next field.
			if (id >= (1 << 24)) throw new ArgumentOutOfRangeException("id");
			if (column >= (1 << 15)) throw new ArgumentOutOfRangeException("column");

			this.Part = part;
			this.Id = id;
			this.Column = column;
		}


		/// <summary>
		/// Gets the track or spline.
		/// </summary>
		public AxisGroupPositionPart Part { get; private set; }

		
		/// <summary>
		/// Gets the id.
		/// </summary>
		public uint Id { get; private set; }


		/// <summary>
		/// Gets the column of a spline, for tracks is always 0.
		/// </summary>
		public uint Column { get; private set; }


		/// <summary>
		/// Gets the position normally used for indexing descriptions.
		/// </summary>
		public long PositionRegular { get { return CreatePos(true); } }


		/// <summary>
		/// Gets the position normally used for indexing language model elements.
		/// </summary>
		public long PositionLM { get { return CreatePos(false); } }


		/// <summary>
		/// Creates the bitwise concatenated position.
		/// </summary>
		long CreatePos(bool bRegular)
		{
			// Bit 0 is 1 for LM positions and 0 for regular ones.
			ulong lm = (uint)(bRegular ? 0 : 1);
			ulong part = (ulong)Part << 1;
			ulong id = (ulong)Id << 9;
			// Regular positions leave bits 33-47 empty and carry the column in the short offset
			// instead. Example LM: part 1, id 5, column 3 gives 1 + 2 + 2560 + 25769803776 =
			// 25769806339.
			ulong column = bRegular ? 0 : (ulong)Column << 33;

			ulong pos = lm | part | id | column;

			// A column below 2^15 always fits in a short.
			short coloff = (short)(bRegular ? Column : 0);

			return PositionHelper.CombinePosition((long)pos, coloff);
		}


		/// <summary>
		/// Creates a instance from a normalized axisgroup position.
		/// </summary>
		/// <param name="lPosition">The position provided by the axisgroup-LM.</param>
		/// <returns>An AxisGroupPosition if the position is relevant for an axisgroup, else null.</returns>
		public static AxisGroupPosition FromPosition(long lPosition)
		{
			// -1 means no position.
			if (lPosition == -1) return null;

			long lpos;
			short lcol;
			PositionHelper.SplitPosition(lPosition, out lpos, out lcol);

			ulong pos = unchecked((ulong)lpos);

			ulong lm = pos & 1;
			ulong part = (pos >> 1) & 255;
			ulong id = (pos >> 9) & 16777215;
			ulong column = (pos >> 33) & 32767;


			// Part values the enum does not define give null instead of an invalid enum value.
			if (!Enum.IsDefined(typeof(AxisGroupPositionPart), (int)part)) return null;
			
			// The column comes from the offset for regular positions and from bits 33-47 for LM
			// positions, so both encodings give back the same column.
			return new AxisGroupPosition((AxisGroupPositionPart)part, (uint)id, lm == 0 ? (uint)lcol : (uint)column);
		}

		/// <summary>
		/// Provides the comparers to sort left to right, top to bottom
		/// </summary>
		public static int Compare(IAxisGroupPosition p1, IAxisGroupPosition p2)
		{
			if (p1 == null && p2 == null) return 0;
			// A null position sorts before any non-null one.
			if (p1 == null) return -1;
			if (p2 == null) return 1;

			int n;
			
			// Order is part first, then id, then column.
			n = p1.Part.CompareTo(p2.Part);
			if (n != 0) return n;

			n = p1.Id.CompareTo(p2.Id);
			if (n != 0) return n;

			n = p1.Column.CompareTo(p2.Column);
			if (n != 0) return n;

			return 0;
		}
	}
}
