/*
 * Carries out refactoring on alarm class objects by passing each affected cross-reference to the
 * notification action, or its executable, that the reference's editor position points at. Supports
 * accepts only alarm class object types with no embedded types, for five operation kinds: rename
 * signature, rename variable, remove variable, add variable and reorder variables. Perform decodes
 * each position into a subelement and row, dispatches by operation kind, and records handled
 * positions so none is processed twice. Row removals requested by executables are deferred until
 * every reference is processed, then applied from the highest index down.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration;

namespace _3S.ElreVia.AlarmConfigurationObjects.Refactoring
{
	/// <summary>
	/// Provides some handling for reations between alarm class objects and their notification action executables
	/// during refactoring.
	/// This utilizes the interfaces <see cref="ISupportsRefactoringRenameOperation"/>,
	/// <see cref="ISupportsRefactoringRemoveOperation"/> and
	/// <see cref="ISupportsGenericRefactoringOperation"/>
	/// which are implemented by the notification actions and their executables.
	/// </summary>
	[TypeGuid("{1A1B50C5-D33B-4F1B-ADD3-95683C0E486B}")]
	public class AlarmClassRefactoringSupport : ISupportExternalRefactoring
	{
		#region ISupportExternalRefactoring Members

		/// <summary>
		/// Checks whether this class supports the given operation on the given ElreVia objects.
		/// This class supports renaming of POUs/Signatures/Variables in alarm class objects.
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="objectType"></param>
		/// <param name="embeddedObjectTypes"></param>
		/// <returns></returns>
		public bool Supports(Type operation, Type objectType, Type[] embeddedObjectTypes)
		{
			// Only alarm class objects qualify, and only when no embedded object types are given.
			if (typeof(AbstractAlarmClassObject).IsAssignableFrom(objectType))
			{
				if (embeddedObjectTypes == null || embeddedObjectTypes.Length == 0)
				{
					return (typeof(IRefactoringRenameSignatureOperation).IsAssignableFrom(operation)
						|| typeof(IRefactoringRenameVariableOperation).IsAssignableFrom(operation)
						|| typeof(IRefactoringRemoveVariableOperation).IsAssignableFrom(operation)
						|| typeof(IRefactoringAddVariableOperation).IsAssignableFrom(operation)
						|| typeof(IRefactoringReorderVariablesOperation).IsAssignableFrom(operation));
				}
			}
			return false;
		}

		/// <summary>
		/// Performs operation.
		/// </summary>
		/// <param name="refactoringEvent"></param>
		/// <param name="mo"></param>
		/// <param name="crossReferences"></param>
		/// <returns></returns>
		public bool Perform(RefactoringExecutionPerformerEventArgs refactoringEvent, IMetaObject mo,
			ICrossRefCollection crossReferences)
		{
			// Set of combined positions already handled; the first handler that succeeds for a
			// position claims it, and later candidates for that position are skipped.
			Dictionary<long, object> donePositionIds = new Dictionary<long, object>();
			// References are grouped by position ID; each group maps its nodes to the operation
			// that applies to them.
			IDictionary<long, ICrossRefCollection> positionalCrossRefs = crossReferences.SplitByPositionId();
			AbstractAlarmClassObject aco = mo.Object as AbstractAlarmClassObject;
			bool bDone = false;

			// Without an IRefactoringHelper3 nothing is done and Perform returns false.
			IRefactoringHelper3 refactoringHelper = APEnvironment.RefactoringService.Helper as IRefactoringHelper3;
			if (refactoringHelper != null)
			{
				// Row indexes whose notification action should be deleted, used as a set so a row
				// requested twice is removed once.
				Dictionary<int, object> rowsToRemove = new Dictionary<int, object>();
				foreach (ICrossRefCollection collection in positionalCrossRefs.Values)
				{
					if (collection == null)
						continue;

					foreach (ICrossReferenceNode crossRef in collection)
					{
						// Single-node collection passed to Remove and Refactor, so each handler
						// sees only the reference being processed.
						ICrossRefCollection thisCrossRefMatch =
							refactoringHelper.CreateCrossRefCollection(new ICrossReferenceNode[] { crossRef },
							collection[crossRef]);

						// Position and offset combine into the key used for donePositionIds.
						long posid = PositionHelper.CombinePosition(crossRef.Position, crossRef.PositionOffset);
						
						EmbeddedSubelement embeddedSubelement;
						int iRow;
						int iAdditionalOffset = 0;
						int iActionRow;
						byte subelementPosition;
						
						// The first decoding yields subelement, row and subelement position. For
						// the last notification action row the position is decoded again with the
						// overload that also yields iAdditionalOffset, which then serves as the
						// index into NotificationActions.
						Utils.EditorPositionCalculator.DetermineEditorPosition((EditorPosition)crossRef.Position,
							out embeddedSubelement, out iRow, out subelementPosition);
						if (embeddedSubelement == EmbeddedSubelement.LastNotificationActionRow)
						{
							Utils.EditorPositionCalculator.DetermineEditorPosition((EditorPosition)crossRef.Position,
								out embeddedSubelement, out iAdditionalOffset, out iActionRow, out subelementPosition);
						}
						
						IRefactoringRenameOperation rename = collection[crossRef] as IRefactoringRenameOperation;
						if (rename != null)
						{
							ISupportsRefactoringRenameOperation supportsRenameObject;
							
							bool bIsDoneWithLastRow = false;
							
							// A normal row tries the action's executable first and the action
							// itself second; a success claims the position, so the action gets its
							// turn only when the executable did not succeed.
							switch (embeddedSubelement)
							{
								case EmbeddedSubelement.NotificationActionRow:
									IAlarmNotificationAction actualNotificationAction = aco.NotificationActions[iRow];
									supportsRenameObject = actualNotificationAction.Executable as ISupportsRefactoringRenameOperation;
									if (supportsRenameObject != null)
									{
										if (!donePositionIds.ContainsKey(posid))
										{
											if (supportsRenameObject.Rename(rename, crossRef))
											{
												bDone = true;
												donePositionIds.Add(posid, null);
											}
										}
									}
									
									supportsRenameObject = actualNotificationAction as ISupportsRefactoringRenameOperation;
									if (supportsRenameObject != null)
									{
										if (!donePositionIds.ContainsKey(posid))
										{
											// The action's own rename also receives the subelement
											// position, which the executable's rename does not.
											if (supportsRenameObject.Rename(rename, crossRef, subelementPosition))
											{
												bDone = true;
												donePositionIds.Add(posid, null);
											}
										}
									}
									break;

								case EmbeddedSubelement.LastNotificationActionRow:
									bIsDoneWithLastRow = true;
									break;

								default:
									break;
							}

							// For the last row only the executable at iAdditionalOffset is asked,
							// not the action itself.
							if (bIsDoneWithLastRow)
							{
								supportsRenameObject = aco.NotificationActions[iAdditionalOffset].Executable as ISupportsRefactoringRenameOperation;
								if (supportsRenameObject != null)
								{
									if (!donePositionIds.ContainsKey(posid))
									{
										if (supportsRenameObject.Rename(rename, crossRef))
										{
											bDone = true;
											donePositionIds.Add(posid, null);
										}
									}
								}
							}
						}

						if (collection[crossRef] is IRefactoringRemoveVariableOperation)
						{
							// Performing remove-refactoring on the notification action, is not enough when the var-input
							// in question is related to a notification action (not to a message). We need to delete the row that 
							// hold this notification-action. Keep track of the rows to remove and wait
							// to remove them until all cross-references are processed.
							ISupportsRefactoringRemoveOperation supportsRemoveObject = null;
							
							bool bIsDoneWithLastRow = false;
							
							switch (embeddedSubelement)
							{
								case EmbeddedSubelement.NotificationActionRow:
									IAlarmNotificationAction actualNotificationAction = aco.NotificationActions[iRow];
									supportsRemoveObject = actualNotificationAction.Executable as ISupportsRefactoringRemoveOperation;
									if (supportsRemoveObject != null)
									{
										if (!donePositionIds.ContainsKey(posid))
										{
											bool removeRow;
											if (supportsRemoveObject.Remove(refactoringHelper, refactoringEvent,
												thisCrossRefMatch, mo.ObjectGuid, crossRef, out removeRow))
											{
												bDone = true;
												donePositionIds.Add(posid, null);
												// Only a successful executable remove on a normal
												// row can queue its row; the removeRow result from
												// the action itself and from the last-row path is
												// not used.
												if (removeRow && !rowsToRemove.ContainsKey(iRow))
												{
													rowsToRemove.Add(iRow, null);
												}
											}
										}
									}
									
									supportsRemoveObject = actualNotificationAction as ISupportsRefactoringRemoveOperation;
									if (supportsRemoveObject != null)
									{
										if (!donePositionIds.ContainsKey(posid))
										{
											bool removeRow;
											if (supportsRemoveObject.Remove(refactoringHelper, refactoringEvent,
												thisCrossRefMatch, mo.ObjectGuid, crossRef, out removeRow))
											{
												bDone = true;
												donePositionIds.Add(posid, null);
											}
										}
									}
									break;

								case EmbeddedSubelement.LastNotificationActionRow:
									bIsDoneWithLastRow = true;
									break;

								default:
									break;
							}

							if (bIsDoneWithLastRow)
							{
								supportsRemoveObject = aco.NotificationActions[iAdditionalOffset].Executable as ISupportsRefactoringRemoveOperation;
								if (supportsRemoveObject != null)
								{
									if (!donePositionIds.ContainsKey(posid))
									{
										bool removeRow;
										if (supportsRemoveObject.Remove(refactoringHelper, refactoringEvent,
											thisCrossRefMatch, mo.ObjectGuid, crossRef, out removeRow))
										{
											bDone = true;
											donePositionIds.Add(posid, null);
										}
									}
								}
							}
						}

						// Add and reorder use the generic Refactor call, with the same
						// executable-then-action order and last-row handling as rename and remove.
						if (collection[crossRef] is IRefactoringAddVariableOperation ||
							collection[crossRef] is IRefactoringReorderVariablesOperation)
						{
							ISupportsGenericRefactoringOperation supportsGenericRefactoring = null;

							bool done = false;
							
							switch (embeddedSubelement)
							{
								case EmbeddedSubelement.NotificationActionRow:
									IAlarmNotificationAction actualNotificationAction = aco.NotificationActions[iRow];
									supportsGenericRefactoring = actualNotificationAction.Executable as ISupportsGenericRefactoringOperation;
									if (supportsGenericRefactoring != null)
									{
										if (!donePositionIds.ContainsKey(posid))
										{
											if (supportsGenericRefactoring.Refactor(refactoringHelper, refactoringEvent,
												thisCrossRefMatch, mo.ObjectGuid, crossRef))
											{
												bDone = true;
												donePositionIds.Add(posid, null);
											}
										}
									}
									
									supportsGenericRefactoring = actualNotificationAction as ISupportsGenericRefactoringOperation;
									if (supportsGenericRefactoring != null)
									{
										if (!donePositionIds.ContainsKey(posid))
										{
											if (supportsGenericRefactoring.Refactor(refactoringHelper, refactoringEvent,
												thisCrossRefMatch, mo.ObjectGuid, crossRef))
											{
												bDone = true;
												donePositionIds.Add(posid, null);
											}
										}
									}
									break;
								case EmbeddedSubelement.LastNotificationActionRow:
									done = true;
									break;
								default:
									break;
							}

							if (done)
							{
								supportsGenericRefactoring = aco.NotificationActions[iAdditionalOffset].Executable as ISupportsGenericRefactoringOperation;
								if (supportsGenericRefactoring != null)
								{
									if (!donePositionIds.ContainsKey(posid))
									{
										if (supportsGenericRefactoring.Refactor(refactoringHelper, refactoringEvent,
											thisCrossRefMatch, mo.ObjectGuid, crossRef))
										{
											bDone = true;
											donePositionIds.Add(posid, null);
										}
									}
								}
							}
						}
					}
				}

				// Removing after the loop keeps the row indexes decoded from positions valid while
				// references are still being processed.
				if (0 < rowsToRemove.Count)
				{
					List<int> listIndixesList = new List<int>();
					listIndixesList.AddRange(rowsToRemove.Keys);
					listIndixesList.Sort();
					int[] indexes = listIndixesList.ToArray();

					// Deleting from the highest index down keeps lower indexes stable: for rows 1
					// and 3, row 3 goes first, whereas removing row 1 first would shift row 3 to
					// index 2.
					for (int i = indexes.Length - 1; i >= 0; --i)
					{
						aco.RemoveNotificationActionAt(indexes[i]);
					}
				}

				// True when at least one handler reported success for some position.
				return bDone;
			}
			else
			{
				return false;
			}
		}

		#endregion
	}
}
