/*
 * Stores a collapsed state for each object in the user project options. The states are kept in a
 * Hashtable keyed by object Guid under one fixed subkey. Reads return 0 when the table or the
 * entry is missing.
 */
using System.Collections;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.AxisGroupEditor
{
	static class UserProjectOptions
	{
		private static readonly string SUB_KEY = "{186E15A8-0FD7-4388-A509-5485AD582D4D}";
		private static readonly string COLLAPSED_STATE = "CollapsedState";

		public static uint GetCollpasedState(System.Guid gdObj)
		{
			return ReadPerObject(COLLAPSED_STATE, gdObj, 0U);
		}

		public static void SetCollpasedState(System.Guid gdObj, uint uiCollapsedState)
		{
			StorePerObject(COLLAPSED_STATE, gdObj, uiCollapsedState);
		}

		private static T ReadPerObject<T>(string stKey, System.Guid gdObj, T defValue)
		{
			if (OptionKey.HasValue(stKey, typeof(Hashtable)))
			{
				Hashtable ht = (Hashtable)OptionKey[stKey];
				if (!ht.ContainsKey(gdObj))
				{
					return defValue;
				}
				return (T)ht[gdObj];
			}
			return defValue;
		}

		private static void StorePerObject<T>(string stKey, System.Guid gdObj, T t)
		{
			// Every write rebuilds the table and keeps only entries whose objects still exist, so
			// entries for deleted objects are dropped on the next store.
			Hashtable ht = OptionKey.HasValue(stKey, typeof(Hashtable)) ? (Hashtable)OptionKey[stKey] : new Hashtable();
			ht[gdObj] = t;
			var htCopy = new Hashtable();
			foreach (DictionaryEntry de in ht)
			{
				if (ObjectExists((System.Guid)de.Key))
				{
					htCopy.Add(de.Key, de.Value);
				}
			}
			OptionKey[stKey] = htCopy;
		}

		private static ElreVia.Core.Options.IOptionKey OptionKey
		{
			get
			{
				return APEnvironment.OptionStorage.GetRootKey(ElreVia.Core.Options.OptionRoot.USER_PROJECT_OPTIONS).CreateSubKey(SUB_KEY);
			}
		}

		private static bool ObjectExists(System.Guid gd)
		{
			var p = APEnvironment.Engine.Projects.PrimaryProject;
			// With no primary project, every Guid counts as existing, so nothing is pruned.
			return p == null || APEnvironment.ObjectMgr.ExistsObject(p.Handle, gd);
		}
	}
}
