using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core;
using _3S.ElreVia.ProjectInfoObject;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Helpers concerning libraries
	/// </summary>
	internal static class LibH
	{
		static public IProject GetProjectBySignature(ISignature2 sig)
		{
			return GetProjectById(sig.LibraryPath);
		}

		/// <summary>
		/// Given project names as returned by <see cref="ISignature2.LibraryPath"/>,
		/// return the requested IProject. Empty denotes the project itself.
		/// </summary>
		/// <remarks>
		/// You should restrict your use to get project references to the project where your editor is opened or to projects having the same NamespacePrefix as this project.
		/// Libraries, as the one exposing <paramref name="stId"/> must have been loaded to the same device as the project itself.
		/// </remarks>
		static public IProject GetProjectById(string stId)
		{
			IProjects prjs = APEnvironment.Engine.Projects;
			// Only an empty id selects the primary project. Other ids are matched
			// case-insensitively against the Id of each loaded project.
			if (stId == "")
			{
				return prjs.PrimaryProject;
			}
			return Fun.Find<IProject>(prj => StrEqCI(stId, prj.Id), prjs.Projects);
		}

		static public string GetLibTitle(IProject prj)
		{
			IProjectInfoObject prjInfo = GetProjectInfo(prj);

			// Null when the project has no info object, no Title entry, or a null Title value.
			if (prjInfo == null || (!prjInfo.ContainsValue("Title")))
				return null;
			Object title = prjInfo.GetValue("Title");
			if (title == null)
				return null;
			return title.ToString();
		}

		/// <summary>
		/// Same null rules as GetLibTitle, applied to the Company entry.
		/// </summary>
		static public string GetLibCompany(IProject prj)
		{
			IProjectInfoObject prjInfo = GetProjectInfo(prj);

			if (prjInfo == null || (!prjInfo.ContainsValue("Company")))
				return null;
			Object company = prjInfo.GetValue("Company");
			if (company == null)
				return null;
			return company.ToString();
		}

		static private IProjectInfoObject GetProjectInfo(IProject prj)
		{
			// Only the first project info root found is used.
			IEnumerable<IMetaObjectStub> roots = OH.EnumRoots<IProjectInfoObject>(prj.Handle);
			if (!Fun.IsEmpty<IMetaObjectStub>(roots))
			{
				return OH.Resolve<IProjectInfoObject>(Fun.First<IMetaObjectStub>(roots));
			}
			return null;
		}

		static public bool StrEqCI(string st1, string st2)
		{
			// Invariant culture, ignoring case, so ids that differ only in case match.
			return StrCmpCI(st1, st2) == 0;
		}

		static public int StrCmpCI(string st1, string st2)
		{
			return String.Compare(st1, st2, StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
