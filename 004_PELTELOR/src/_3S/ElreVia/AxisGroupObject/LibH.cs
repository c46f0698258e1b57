using System;
using System.Collections.Generic;
using _3S.ElreVia.Compiler;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Helpers concerning libraries: the projects they are loaded as and the namespaces they are
	/// referenced under.
	/// </summary>
	internal static class LibH
	{
		public static bool StrEqCI (string st1, string st2)
		{
			return StrCmpCI (st1, st2) == 0;
		}

		public static int StrCmpCI (string st1, string st2)
		{
			return string.Compare (st1, st2, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// An empty id (the library path of a signature of the project itself) denotes the primary
		/// project; any other id is matched against the ids of the loaded projects.
		/// </summary>
		public static IProject GetProjectById (string stId)
		{
			IProjectManager prjs = APEnvironment.Engine.Projects;
			if (string.IsNullOrEmpty (stId))
			{
				return prjs.PrimaryProject;
			}
			return Fun.Find<IProject> (prj => StrEqCI (stId, prj.Id), prjs.Projects);
		}

		public static IProject GetProjectBySignature (ISignature2 sig)
		{
			return GetProjectById (sig.LibraryPath);
		}

		public static IProject GetProjectFromHandle (int nProj)
		{
			return APEnvironment.Engine.Projects.GetProjectByHandle (nProj);
		}

		/// <summary>
		/// The loaded library projects referenced by the library managers of the application and
		/// of the project's top level, each once.
		/// </summary>
		public static IEnumerable<IProject> GetVisibleLibraries (int nProj, Guid gdApp)
		{
			var seen = new HashSet<string> (StringComparer.InvariantCultureIgnoreCase);
			foreach (ILibManItem item in GetLibManItems (nProj, gdApp))
			{
				IProject prj = GetProjectById (item.DisplayName);
				if (prj != null && !prj.Primary && seen.Add (prj.Id))
				{
					yield return prj;
				}
			}
		}

		/// <summary>
		/// The prefix that qualifies a name of the library project within the application: empty
		/// for the project itself or a library no library manager references, otherwise the
		/// library's namespace followed by a dot.
		/// </summary>
		public static string GetNamespaceFromLibProject (int nProj, Guid gdApp, IProject projLib, ILibInfo libInfo)
		{
			if (projLib == null || projLib.Primary)
			{
				return "";
			}
			ILibManItem item = Fun.Find<ILibManItem> (it => StrEqCI (it.DisplayName, projLib.Id), GetLibManItems (nProj, gdApp));
			return new DPath (item == null ? null : item.Namespace).ToString ();
		}

		/// <summary>
		/// The namespace of the library with the given title from either vendor, as the
		/// application references it; an empty path when no such library is referenced.
		/// </summary>
		public static DPath DetermineLibNamespace (int nProj, Guid gdApp, string stLibTitle, string stLibVendor, string stLibVendorOld)
		{
			ILibManItem item = Fun.Find<ILibManItem> (it =>
				CH.LibraryEquals (it.DisplayName, stLibTitle, stLibVendor) || CH.LibraryEquals (it.DisplayName, stLibTitle, stLibVendorOld),
				GetLibManItems (nProj, gdApp));
			return new DPath (item == null ? null : item.Namespace);
		}

		static IEnumerable<ILibManItem> GetLibManItems (int nProj, Guid gdApp)
		{
			var scopes = new List<IMetaObjectStub> (OH.EnumChildren (OH.GetStub (nProj, gdApp)));
			foreach (Guid gd in APEnvironment.ObjectMgr.GetAllObjects (nProj))
			{
				IMetaObjectStub mos = OH.GetStub (nProj, gd);
				if (mos.ParentObjectGuid == Guid.Empty)
				{
					scopes.Add (mos);
				}
			}
			foreach (IMetaObjectStub mos in scopes)
			{
				if (OH.HasObjType<ILibManObject> (mos))
				{
					foreach (ILibManItem item in OH.Resolve<ILibManObject> (mos).GetAllLibraries (true))
					{
						yield return item;
					}
				}
			}
		}
	}
}
