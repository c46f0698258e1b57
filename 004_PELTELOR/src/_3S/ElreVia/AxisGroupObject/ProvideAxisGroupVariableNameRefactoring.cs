/*
 * Helpers for axis group rename refactoring: one checks that the language model knows a signature,
 * the other that a guid names an axis group object.
 */
using System;

using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Refactoring;

namespace _3S.ElreVia.AxisGroupObject
{
	[TypeGuid("{F09216CC-3A44-448F-8C62-937B943B2BDE}")]
	public partial class ProvideAxisGroupVariableNameRefactoring : IProvideDependentRefactorings
	{
		static bool ExistsSignature(int nProj, Guid gdSig)
		{
			IPreCompileContext ctx;
			return APEnvironment.LanguageModelMgr.FindSignature(gdSig, out ctx) != null;
		}

		static bool IsAxisGroupObject(Guid gdObj)
		{
			var nProjHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
			// ExistsObject is checked first, so GetMetaObjectStub is reached only for objects that
			// exist in the primary project.
			return APEnvironment.ObjectMgr.ExistsObject(nProjHandle, gdObj)
				&& OH.IsAssignableFrom<IAxisGroupObject>(APEnvironment.ObjectMgr.GetMetaObjectStub(nProjHandle, gdObj).ObjectType);
		}
	}
}
