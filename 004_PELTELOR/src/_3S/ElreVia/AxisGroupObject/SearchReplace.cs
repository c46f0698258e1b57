/*
 * Exposes an axis group's editable texts (kinematic parameter values, main and tool axis mappings,
 * and the planning task name) to search and replace, and writes replacements back into them. Each
 * text becomes a block keyed by a packed AxisGroupPosition: its part and id pick the text, and its
 * column is a character offset. The selection overload and Replace both decode positions that the
 * block builders encode, so the two sides must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	static class SearchReplace
	{

		/// <summary>
		/// Collects every block, then sorts them by decoded position. Results therefore follow
		/// AxisGroupPosition.Compare rather than the order in which they were collected.
		/// </summary>
		public static SearchableTextBlock[] GetSearchableTextBlocks(IAxisGroupObject2 ag)
		{
			IEnumerable<SearchableTextBlock> en = Fun.Join<SearchableTextBlock>(
				GetParamBlocks(AxisGroupPositionPart.MainParam, ag.MainKinematics),
				GetParamBlocks(AxisGroupPositionPart.ToolParam, ag.ToolKinematics),
				GetMappingBlocks(AxisGroupPositionPart.MainMapping, ag.MainKinematics),
				GetMappingBlocks(AxisGroupPositionPart.ToolMapping, ag.ToolKinematics),
				GetTaskBlock(ag.Tasks)
				);

			return Fun.ToArr(Fun.Sorted(CompareSTBs, en));
		}

		/// <summary>
		/// Returns at most one block, holding only the text from the selected column onward. An
		/// undecodable position, a zero length, the None part or an unknown part each give an empty
		/// array.
		/// </summary>
		public static SearchableTextBlock[] GetSearchableTextBlocks(IAxisGroupObject2 ag, long nPosition, int nLength)
		{
			AxisGroupPosition agp = AxisGroupPosition.FromPosition(nPosition);
			if (agp == null || nLength == 0)
				return new SearchableTextBlock[] { };

			SearchableTextBlock? stb;
			switch (agp.Part)
			{
				case AxisGroupPositionPart.None:
					stb = null;
					break;

				case AxisGroupPositionPart.MainParam:
					stb = GetSelectedParamBlock(ag.MainKinematics, agp, nLength);
					break;

				case AxisGroupPositionPart.ToolParam:
					stb = GetSelectedParamBlock(ag.ToolKinematics, agp, nLength);
					break;

				case AxisGroupPositionPart.MainMapping:
					stb = GetSelectedMappingBlock(ag.MainKinematics, agp, nLength);
					break;

				case AxisGroupPositionPart.ToolMapping:
					stb = GetSelectedMappingBlock(ag.ToolKinematics, agp, nLength);
					break;

				case AxisGroupPositionPart.Task:
					stb = GetSelectedTaskBlock(ag.Tasks, agp, nLength);
					break;

				default:
					return new SearchableTextBlock[] { };
			}
			return stb == null ? new SearchableTextBlock[] { } : new SearchableTextBlock[] { stb.Value };
		}

		private static SearchableTextBlock? GetSelectedParamBlock(IKinematicsConfig kin, AxisGroupPosition agp, int nLength)
		{
			// A missing parameter or an empty value yields no block, just as ReplaceInParam skips
			// empty values.
			IParameterValue pv = AGO.FindParam(kin, agp.Id);
			if (pv == null || pv.Value.Length == 0)
				return null;

			return GetSelectedTextBlock(pv.Value, agp, nLength);
		}

		private static SearchableTextBlock? GetSelectedMappingBlock(IKinematicsConfig kin, AxisGroupPosition agp, int nLength)
		{
			string stMapping = AGO.FindMapping(kin, agp.Id);
			if (stMapping == null)
				return null;

			return GetSelectedTextBlock(stMapping, agp, nLength);
		}

		private static SearchableTextBlock? GetSelectedTaskBlock(IAxisGroupTasks tasks, AxisGroupPosition agp, int nLength)
		{
			return GetSelectedTextBlock(tasks.PlanningTaskName, agp, nLength);
		}

		/// <summary>
		/// Characters before the selected column are replaced by NUL, so the text before the
		/// selection cannot match while the text keeps its length. For "AxisX" with column 2, the
		/// block text is "\0\0isX" at the column-0 position, so offset 2 in the block is still
		/// column 2 of the value.
		/// </summary>
		private static SearchableTextBlock? GetSelectedTextBlock(string stValue, AxisGroupPosition agp, int nLength)
		{
			Common.NormalizeSelection((int)agp.Column, nLength, stValue.Length, out int column, out int length);

			// reduce the position to the line start in order to avoid a negative searchTextOffset
			// which would make a replace fail
			AxisGroupPosition agpStart = new AxisGroupPosition(agp.Part, agp.Id, 0);
			string stBefore = RepN('\0', column) + stValue.Substring(column);
			return STB(agpStart.PositionRegular, stBefore);
		}

		// Returns a String that consists of n replicas of character c.
		private static string RepN(char c, int N)
		{
			StringBuilder sb = new StringBuilder(N);
			for (int i = 0; i < N; ++i)
				sb.Append(c);

			return sb.ToString();
		}

		/// <summary>
		/// Every block built by STB carries exactly one position id, so comparing the first ids
		/// compares the blocks.
		/// </summary>
		private static int CompareSTBs(SearchableTextBlock stb1, SearchableTextBlock stb2)
		{
			return AxisGroupPosition.Compare(
				AxisGroupPosition.FromPosition(stb1.PositionIds[0]),
				AxisGroupPosition.FromPosition(stb2.PositionIds[0])
				);
		}

		/// <summary>
		/// A null kinematics config contributes no blocks. Each parameter is addressed by its Id at
		/// column 0.
		/// </summary>
		private static IEnumerable<SearchableTextBlock> GetParamBlocks(AxisGroupPositionPart part, IKinematicsConfig kin)
		{
			if (kin != null)
				foreach (IParameterValue pv in kin.ParameterValues)
				{
					AxisGroupPosition agp = new AxisGroupPosition(part, pv.Id, 0);
					yield return STB(agp.PositionRegular, pv.Value);
				}
		}

		private static IEnumerable<SearchableTextBlock> GetMappingBlocks(AxisGroupPositionPart part, IKinematicsConfig kin)
		{
			if (kin != null)
			{
				// The running index becomes the position id, and ReplaceInAxisMapping later uses
				// it directly as the index into AxisMapping.
				uint nAxisId = 0;
				foreach (string st in kin.AxisMapping)
				{
					AxisGroupPosition agp = new AxisGroupPosition(part, nAxisId, 0);
					yield return STB(agp.PositionRegular, st);

					++nAxisId;
				}
			}
		}

		private static IEnumerable<SearchableTextBlock> GetTaskBlock(IAxisGroupTasks tasks)
		{
			AxisGroupPosition agp = new AxisGroupPosition(AxisGroupPositionPart.Task, 0, 0);
			yield return STB(agp.PositionRegular, tasks.PlanningTaskName);
		}

		/// <summary>
		/// The single zero offset ties the start of Text to the given position.
		/// </summary>
		private static SearchableTextBlock STB(long nPositionId, string stText)
		{
			return new SearchableTextBlock { PositionIds = new long[] { nPositionId }, PositionOffsets = new int[1], Text = stText };
		}

		/// <summary>
		/// Decodes the position the same way as the selection overload. A zero length, an
		/// undecodable position, None or an unknown part leave the object unchanged.
		/// </summary>
		public static void Replace(IAxisGroupObject2 ag, long nPosition, int nLength, string stReplacement)
		{
			AxisGroupPosition agp = AxisGroupPosition.FromPosition(nPosition);
			if (agp == null || nLength == 0)
				return;

			switch (agp.Part)
			{
				case AxisGroupPositionPart.MainParam:
					ReplaceInParam(ag.MainKinematics, agp, nLength, stReplacement);
					break;

				case AxisGroupPositionPart.ToolParam:
					ReplaceInParam(ag.ToolKinematics, agp, nLength, stReplacement);
					break;

				case AxisGroupPositionPart.MainMapping:
					ReplaceInAxisMapping(ag.MainKinematics, agp, nLength, stReplacement);
					break;

				case AxisGroupPositionPart.ToolMapping:
					ReplaceInAxisMapping(ag.ToolKinematics, agp, nLength, stReplacement);
					break;

				case AxisGroupPositionPart.Task:
					ReplaceInTasks(ag, agp, nLength, stReplacement);
					break;
			}
		}

		// In order to make undo operations work, we have to remove and add the param. "Change" does not work.
		private static void ReplaceInParam(IKinematicsConfig kin, AxisGroupPosition agp, int nLength, string stReplacement)
		{
			IParameterValue pv = AGO.FindParam(kin, agp.Id);
			if (pv != null && pv.Value.Length > 0)
			{
				string stNewValue = ReplaceInString(pv.Value, (int)agp.Column, nLength, stReplacement);
				kin.ParameterValues.Remove(pv);
				// The new value keeps the old Name and Id, so positions built from that Id still
				// find the parameter.
				kin.ParameterValues.Add(new ParameterValue(pv.Name, pv.Id, stNewValue));
			}
		}

		private static void ReplaceInAxisMapping(IKinematicsConfig kin, AxisGroupPosition agp, int nLength, string stReplacement)
		{
			string stOldMapping = AGO.FindMapping(kin, agp.Id);
			if (stOldMapping != null && stOldMapping.Length > 0)
			{
				string stNewMapping = ReplaceInString(stOldMapping, (int)agp.Column, nLength, stReplacement);
				kin.AxisMapping[(int)agp.Id] = stNewMapping;
			}
		}

		private static void ReplaceInTasks(IAxisGroupObject2 ag, AxisGroupPosition agp, int nLength, string stReplacement)
		{
			string stNewTask = ReplaceInString(ag.Tasks.PlanningTaskName, (int)agp.Column, nLength, stReplacement);
			// Assigns a fresh tasks object built from the new name instead of altering the
			// existing one.
			ag.Tasks = ag.CreateTasksObject(stNewTask);
		}

		/// <summary>
		/// Normalizes the selection against the string length, then splices in the replacement.
		/// Given "Axis1", offset 2, length 2 and "XY", the result is "Ax" + "XY" + "1" = "AxXY1".
		/// </summary>
		private static string ReplaceInString(string stOrig, int nOffset, int nLength, string stReplacement)
		{
			Common.NormalizeSelection(nOffset, nLength, stOrig.Length, out nOffset, out nLength);
			return stOrig.Substring(0, nOffset) + stReplacement + stOrig.Substring(nOffset + nLength);
		}
	}
}
