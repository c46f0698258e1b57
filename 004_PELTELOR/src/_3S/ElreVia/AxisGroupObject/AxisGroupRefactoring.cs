/*
 * Lets the refactoring service include axis group objects when it renames things. Supports accepts
 * only axis group object types paired with one of three rename operations. Perform then walks the
 * cross references and rewrites the referenced text in the object's own content.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	[TypeGuid("{9F947E53-679C-4C67-B2AF-D54C72AED5EA}")]
	internal class AxisGroupRefactoring : ISupportExternalRefactoring
	{
		public bool Supports(System.Type operation, System.Type objectType, System.Type[] embeddedObjectTypes)
		{
			return
				OH.IsAssignableFrom<IAxisGroupObject>(objectType) &&
				(
					OH.IsAssignableFrom<IRefactoringRenameLanguageModelProvidingObjectOperation>(operation) || 
					OH.IsAssignableFrom<IRefactoringRenameVariableOperation>(operation) || 
					OH.IsAssignableFrom<IRefactoringRenameSignatureOperation>(operation)
				);
		}

		public bool Perform(RefactoringExecutionPerformerEventArgs refactoringEvent, IMetaObject mo, ICrossRefCollection crossReferences)
		{
			var bUpdated = false;

			foreach (ICrossReferenceNode crn in crossReferences)
			{
				var rvrop = crossReferences.GetOperationFor(crn) as IRefactoringRenameVariableOperation;
				// Only variable renames whose signature belongs to another object are applied; the
				// other operations accepted by Supports produce no edit here.
				if (rvrop != null && rvrop.Signature.ObjectGuid != mo.ObjectGuid)
				{
					// The |= keeps the result true once any replacement succeeds, while the loop
					// still processes every remaining reference.
					bUpdated |= Rename(mo, crn, rvrop.OldName, rvrop.NewName);
				}
			}

			return bUpdated;
		}


		static bool Rename(IMetaObject mo, ICrossReferenceNode crn, string stOldName, string stNewName)
		{
			var ifr = mo.Object as IFindReplace;
			if (ifr != null)
			{
				// Packs the node's position and its offset into the single long that Replace
				// takes, then overwrites Length characters with the new name.
				var pos = PositionHelper.CombinePosition(crn.Position, crn.PositionOffset);
				ifr.Replace(pos, (int)crn.Length, stNewName);
				return true;
			}
			// Objects that do not implement IFindReplace are left unchanged and report false.
			return false;
		}
	}
}
