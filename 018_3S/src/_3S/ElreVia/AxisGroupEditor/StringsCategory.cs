/*
 * An input assistant category over a fixed list of strings. Each string is wrapped in a StringItem
 * that is selectable, has no icon, has empty type, documentation and comment, and has no
 * sub-items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.Utilities;
using System.Drawing;


namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Category containing a fixed list of strings
	/// </summary>
	public class StringsCategory : IInputAssistantCategory
	{
		public StringsCategory(IEnumerable<string> strs, string catName)
		{
			// The source strings are enumerated once and copied, so later changes to the source do
			// not appear.
			m_strs = new List<StringItem>(
				Fun.Map<string, StringItem>(str => new StringItem(str), strs));
			m_catName = catName;
		}

		#region IInputAssistantCategory Members
		public string Name
		{
			get
			{
				return m_catName;
			}
			set
			{
				m_catName = value;
			}
		}

		public bool EnableStructuredView
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// All parameters are ignored. Each call returns a new array that holds the same item
		/// objects, so a changed Selectable value persists between calls.
		/// </summary>
		public IInputAssistantItem[] GetItems(bool bStructuredView, int nProjectHandle, Guid objectGuid)
		{
			IInputAssistantItem[] strres = m_strs.ToArray();
			return strres;
		}

		#endregion

		List<StringItem> m_strs;
		string m_catName;
	}

	public class StringItem : IInputAssistantItem2
	{
		public StringItem(string name)
		{
			m_name = name;
			m_bSelectable = true;
		}

		#region IInputAssistantItem Members

		public Icon Icon { get { return null; } }
		public string Name { get { return m_name; } }
		public string QualifiedName { get { return m_name; } }
		public string Type { get { return ""; } }
		public string HtmlDocumentation { get { return ""; } }
		public bool Selectable { get { return m_bSelectable; } }
		/// <summary>
		/// The setter can only be reached through IInputAssistantItem2; the public property is
		/// read-only.
		/// </summary>
		bool IInputAssistantItem2.Selectable { set { m_bSelectable = value; } }

		#endregion

		public string Comment { get { return ""; } }
		public IInputAssistantItem[] GetItems() { return new IInputAssistantItem[0]; }

		public void AddIntelliSenseItems(string stAccessPath, Dictionary<string, IInputAssistantItem> items)
		{
			// Dictionary.Add throws if an item with the same name is already present.
			items.Add(this.Name, this);
		}

		string m_name;
		bool m_bSelectable;
	}
}
