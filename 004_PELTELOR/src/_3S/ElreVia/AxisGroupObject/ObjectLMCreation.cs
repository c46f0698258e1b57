using System;

using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

using _3S.ElreVia.AxisGroupObject;

namespace _3S.ElreVia.AxisGroupObject
{
	[TypeGuid("{C28F33B2-FFFC-4069-9796-1F1F6CF5A7D6}")]
	[SystemInterface("IAxisObjectLMCreation")]
	public class ObjectLMCreation : IAxisObjectLMCreation2
	{
		static readonly Guid GUID_BASE2 = new Guid("0F398575-9F6D-46A8-8F19-B6947613B847");

		#region IAxisObjectLMCreation Members

		public string CreateAxisGroupLM(IAxisGroupObject2 obj)
		{
			return LanguageModel.CreateAxisGroupLM(obj, PL.IsProjectLoaded(), APEnvironment.SoftMotionProfileMgr.CurrentVersion ?? new Version(0, 0, 0, 0));
		}

		public string CreateImplicitCalls(IAxisGroupObject2 obj)
		{
			var mo = obj.MetaObject;

			var nProjHandle = mo.ProjectHandle;
			var gdDUT = mo.ParentObjectGuid;
			// XOR with a constant base maps each parent DUT guid to a fixed implementation guid,
			// so regenerating for the same parent always targets the same object.
			var gdImpl = Guids.Xor(GUID_BASE2, gdDUT);

			var lmgr = APEnvironment.LanguageModelMgr;
			// Removes the earlier model under that guid first, so the new implicit calls do not
			// sit beside stale ones.
			lmgr.RemoveLanguageModelOfObject(nProjHandle, gdImpl);

			return LanguageModel.CreateImplicitCalls(nProjHandle, gdDUT, gdImpl, APEnvironment.SoftMotionProfileMgr.CurrentVersion ?? new Version(0, 0, 0, 0));
		}

		public void EnableAxisGroupImplicitCodeCreation()
		{
			var nssig = AxisGroupObject.NamespaceGuid;	// implicit creation happens in ITypeWithImplicitCode callback (InitILObjectCode)
		}

		#endregion
	}
}
