using System;
using _3S.ElreVia;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.AlarmConfigurationObjects.Refactoring
{
	/// <summary>
	/// Contract for alarm configuration objects that must react when a referenced variable is
	/// removed. The implementer reports through bDeleteObject whether the whole object should also
	/// be deleted, separately from the success result.
	/// </summary>
	internal interface ISupportsRefactoringRemoveOperation
	{
		/// <summary>
		/// Handling of refactoring operation remove.
		/// </summary>
		/// <param name="refactoringHelper3">Helper class for refactoring.</param>
		/// <param name="refactoringEvent">Event that is performed by the editor. Refactoring is done through external refactoring helper.</param>
		/// <param name="crossReferences">Cross reference document.</param>
		/// <param name="objectGuid">Identifier of the object which is involved through the refactoring.</param>
		/// <param name="node">Represents two objects: The original one and the occurrence in code that is beside of Guid the ICrossRefInfo<cross ref info>. Within refactoring it returns the IParentNode containing the ICrossRefInfo beside other contructs. Thus the CU, function, task, ..., where the ICrossRefInfo which is moved or renamed, is placed is accessible.</param>
		/// <param name="bDeleteObject">Pointer to variable that informs the caller whether the object, usually the global variable list itself, should be deleted or not.</param>
		/// <returns>true, if performed successfully, otherwise false.</returns>
		bool Remove( IRefactoringHelper3 refactoringHelper3, RefactoringExecutionPerformerEventArgs refactoringEvent, ICrossRefCollection crossReferences, Guid objectGuid, ICrossReferenceNode node, out bool bDeleteObject );
	}

	/// <summary>
	/// Contract for objects that update stored references when a variable is renamed. Both
	/// overloads are required, because the basic one is called when an implementer does not also
	/// provide the extended, column-aware form.
	/// </summary>
	internal interface ISupportsRefactoringRenameOperation
	{
		/// <summary>
		/// Extended version for refactoring that supports additional columns.
		/// </summary>
		/// <param name="renameOperation"></param>
		/// <param name="node">Node which has been renamed.</param>
		/// <param name="byCol">Starting column affected by the rename. Not to be confused with the column property of a crossrefinfo itself.</param>
		/// <returns>true if refactoring was carried out sucessfully.</returns>
		bool Rename( IRefactoringRenameOperation renameOperation, ICrossReferenceNode node, byte byCol );

		/// <summary>
		/// Basic version for refactoring. It is called if the object does not reimplement the extended version, too.
		/// </summary>
		/// <param name="renameOperation"></param>
		/// <param name="node">Node which has been renamed.</param>
		/// <returns>true if refactoring was carried out sucessfully.</returns>
		bool Rename( IRefactoringRenameOperation renameOperation, ICrossReferenceNode node );
	}
}
