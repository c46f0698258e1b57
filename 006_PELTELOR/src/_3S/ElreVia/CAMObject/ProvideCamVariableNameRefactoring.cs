/*
 * Tells whether a guid names a cam object in the primary project.
 */
using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// refactorings for cam objects
	/// </summary>
	[_3S.ElreVia.Core.Components.TypeGuid("{078079F7-2989-461C-B6E7-EDDDC48392E0}")]
	public class ProvideCamVariableNameRefactoring : _3S.ElreVia.Refactoring.IProvideDependentRefactorings
	{
		private static bool IsCamObject(Guid gdObj)
		{
			int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
			// Existence is checked before the stub is requested, and the type test also accepts
			// types that implement ICAMObject.
			if (APEnvironment.ObjectMgr.ExistsObject(projectHandle, gdObj))
			{
				_3S.ElreVia.Core.Objects.IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, gdObj);
				return typeof(ICAMObject).IsAssignableFrom(stub.ObjectType);
			}
			return false;
		}
	}
}
