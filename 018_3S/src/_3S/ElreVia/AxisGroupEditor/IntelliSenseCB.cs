/*
 * Supplies completion entries for the single-line IEC editor. For each access path it builds items
 * from the stored categories for the stored project, keeps only the usable ones, and returns them
 * as three parallel arrays.
 */
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace _3S.ElreVia.AxisGroupEditor
{
	internal class IntelliSenseCB
	{
		public IntelliSenseCB(int nProj, IInputAssistantCategory[] categories)
		{
			m_nProj = nProj;
			m_categories = categories;
		}

		private int m_nProj;

		public void Callback(string stAccessPath, out Icon[] icons, out string[] texts, out string[] descriptions, out bool bIncludeKeywordsIfAppropriate)
		{
			// Keywords are never added. A new builder is created on every call, and Guid.Empty is
			// passed as the object.
			bIncludeKeywordsIfAppropriate = false;

			IIntelliSenseBuilder pBuilder = APEnvironment.CreateIntelliSenseBuilder();
			pBuilder.Categories = m_categories;

			IList<IInputAssistantItem> itemsSelect = GetSelectable(pBuilder.GetItems(stAccessPath, m_nProj, Guid.Empty));

			int nCnt = itemsSelect.Count;

			icons = new Icon[nCnt];
			texts = new string[nCnt];
			descriptions = new string[nCnt];
			// The three arrays have the same length, and index i in each describes the same item.
			// Each item must implement IInputAssistantItem2, or the cast throws.
			for (Int32 i = 0; i != nCnt; i++)
			{
				IInputAssistantItem2 itemIA = (IInputAssistantItem2)itemsSelect[i];

				icons[i] = itemIA.Icon;
				texts[i] = itemIA.Name;
				// A null comment becomes "", so descriptions never contains null.
				if (itemIA.Comment != null)
				{
					descriptions[i] = itemIA.Comment;
				}
				else
				{
					descriptions[i] = "";
				}
			}
		}
		
		// intellisense bug fix
		static IList<IInputAssistantItem> GetSelectable(IEnumerable<IInputAssistantItem> items)
		{
			// Keeps items that are selectable or that have sub-items, in their original order.
			// Non-selectable items without sub-items are dropped.
			List<IInputAssistantItem> lstRes = new List<IInputAssistantItem>();
			foreach (IInputAssistantItem item in items)
			{
				if (item.Selectable  || item.GetItems().Length>0)
				{
					lstRes.Add(item);
				}
			}
			return lstRes;
		}

		private IInputAssistantCategory[] m_categories;
	}
}
