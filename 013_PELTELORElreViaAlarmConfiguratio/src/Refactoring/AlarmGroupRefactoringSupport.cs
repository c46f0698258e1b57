/*
 * Carries out refactoring on alarm group and alarm group template objects by passing each affected
 * cross-reference to the group itself, to an alarm, or to that alarm's observation type, as chosen
 * by the reference's editor position. Supports accepts the same five operation kinds as for alarm
 * classes, only when no embedded object types are given. Perform decodes each position, maps alarm
 * rows from their identifier to an index with FindRow, and records handled positions so each is
 * processed at most once. No rows are deleted here, and the removeRow results are not used.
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
	/// Provides some handling for reations between alarm group objects and their included references
	/// during refactoring.
	/// This utilizes the interfaces <see cref="ISupportsRefactoringRenameOperation"/>,
	/// <see cref="ISupportsRefactoringRemoveOperation"/> and
	/// <see cref="ISupportsGenericRefactoringOperation"/>
	/// which are implemented by the alarm group objects, their alarms and the alarms' observation types.
	/// </summary>
	[TypeGuid("{C8FB61AE-C44B-4486-8B39-D4F8620535B7}")]
	public class AlarmGroupRefactoringSupport : ISupportExternalRefactoring
	{
		#region ISupportExternalRefactoring Members

		/// <summary>
		/// Checks whether this class supports the given operation on the given ElreVia objects.
		/// This class supports renaming of POUs/Signatures/Variables in alarm group objects.
		/// </summary>
		/// <param name="operation"></param>
		/// <param name="objectType"></param>
		/// <param name="embeddedObjectTypes"></param>
		/// <returns></returns>
		public bool Supports(Type operation, Type objectType, Type[] embeddedObjectTypes)
		{
			if (typeof(AlarmGroupObject).IsAssignableFrom(objectType) ||
				typeof(AlarmGroupTemplateObject).IsAssignableFrom(objectType))
			{
				// .. && embedded aren't "used"
				if (embeddedObjectTypes == null || embeddedObjectTypes.Length == 0)
				{
					return (typeof(IRefactoringRenameSignatureOperation).IsAssignableFrom(operation) ||
						typeof(IRefactoringRenameVariableOperation).IsAssignableFrom(operation) ||
						typeof(IRefactoringRemoveVariableOperation).IsAssignableFrom(operation) ||
						typeof(IRefactoringAddVariableOperation).IsAssignableFrom(operation) ||
						typeof(IRefactoringReorderVariablesOperation).IsAssignableFrom(operation));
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
			// Positions already handled; once a position is recorded, further candidates for it
			// are skipped.
			Dictionary<long, object> donePositionIds = new Dictionary<long, object>();
			IDictionary<long, ICrossRefCollection> positionalCrossRefs = crossReferences.SplitByPositionId();
			AbstractAlarmGroupObject aco = mo.Object as AbstractAlarmGroupObject;
			bool bDone = false;

			// With no IRefactoringHelper3 the loops are skipped and false is returned.
			IRefactoringHelper3 refactoringHelper = APEnvironment.RefactoringService.Helper as IRefactoringHelper3;
			if (refactoringHelper != null)
			{
				foreach (ICrossRefCollection collection in positionalCrossRefs.Values)
				{
					if (collection == null)
						continue;

					foreach (ICrossReferenceNode crossRef in collection)
					{
						// Holds just this node and its operation, so Remove and Refactor see one
						// reference at a time.
						ICrossRefCollection thisCrossRefMatch =
							refactoringHelper.CreateCrossRefCollection(new ICrossReferenceNode[] { crossRef },
							collection[crossRef]);

						long posid = PositionHelper.CombinePosition(crossRef.Position, crossRef.PositionOffset);
						
						// The raw editor position is kept because remove and generic refactoring
						// compare it directly with AlarmGroupDefaultAlarmClass, while rename uses
						// the decoded subelement.
						EditorPosition editorPosition = (EditorPosition) crossRef.Position;
						EmbeddedSubelement embeddedSubelement;
						int iRow;
						byte subelementPosition;
						// For alarm rows, iRow is a row identifier rather than an index, and must
						// go through FindRow before indexing Alarms.
						Utils.EditorPositionCalculator.DetermineEditorPosition(editorPosition,
							out embeddedSubelement, out iRow, out subelementPosition);
						
						IRefactoringRenameOperation rename = collection[crossRef] as IRefactoringRenameOperation;
						if (rename != null)
						{
							ISupportsRefactoringRenameOperation supportsRenameObject =null;
							
							// The Defaults subelement routes rename to the group object itself; of
							// the other subelements only AlarmTypeValue is handled.
							if (embeddedSubelement != EmbeddedSubelement.Defaults)
							{
								switch (embeddedSubelement)
								{
									case EmbeddedSubelement.AlarmTypeValue:
										// A negative result means no alarm has that identifier,
										// and the reference is skipped.
										int iActualIndex = FindRow(iRow, aco);
										if (0 <= iActualIndex)
										{
											IAlarm[] alarms = aco.Alarms;
											// The alarm is asked first, with the subelement
											// position; the observation type is asked only if the
											// alarm did not claim the position.
											supportsRenameObject = alarms[iActualIndex] as ISupportsRefactoringRenameOperation;
											if (supportsRenameObject != null)
											{
												if (!donePositionIds.ContainsKey(posid))
												{
													if (supportsRenameObject.Rename(rename, crossRef, subelementPosition))
													{
														donePositionIds.Add(posid, null);
														bDone = true;
													}
												}
											}
											
											supportsRenameObject = alarms[iActualIndex].ObservationType as ISupportsRefactoringRenameOperation;
											if (supportsRenameObject != null)
											{
												if (!donePositionIds.ContainsKey(posid))
												{
													// Here the position is recorded whether or not the
													// rename succeeded, so a failed observation type
													// rename still keeps other handlers from this
													// position.
													bDone |= supportsRenameObject.Rename(rename, crossRef);
													donePositionIds.Add(posid, null);
												}
											}
										}
										break;
									default:
										break;
								}
							}
							else
							{
								supportsRenameObject = aco as ISupportsRefactoringRenameOperation;
								if (supportsRenameObject != null)
								{
									if (!donePositionIds.ContainsKey(posid))
									{
										// The position is recorded regardless of the result; bDone
										// is raised only on success.
										bDone |= supportsRenameObject.Rename(rename, crossRef);
										donePositionIds.Add(posid, null);
									}
								}
							}
						}

						IRefactoringRemoveVariableOperation removeVariable = collection[crossRef] as IRefactoringRemoveVariableOperation;
						if (removeVariable != null)
						{
							ISupportsRefactoringRemoveOperation supportsRemoveObject = null;
						
							// For remove, the default alarm class position goes to the group
							// object; every other position is routed by subelement as for rename.
							if (editorPosition == EditorPosition.AlarmGroupDefaultAlarmClass)
							{
								supportsRemoveObject = aco as ISupportsRefactoringRemoveOperation;
								if (supportsRemoveObject != null)
								{
									if (!donePositionIds.ContainsKey(posid))
									{
										bool removeRow;
										if (supportsRemoveObject.Remove(refactoringHelper, refactoringEvent,
											thisCrossRefMatch, mo.ObjectGuid, crossRef, out removeRow))
										{
											donePositionIds.Add(posid, null);
											bDone = true;
										}
									}
								}
							}
							else
							{
								// Inside this branch a Defaults subelement that is not the default
								// alarm class position is ignored.
								if (embeddedSubelement != EmbeddedSubelement.Defaults)
								{
									switch (embeddedSubelement)
									{
										case EmbeddedSubelement.AlarmTypeValue:
											int iActualIndex = FindRow(iRow, aco);
											if (0 <= iActualIndex)
											{
												IAlarm[] alarms = aco.Alarms;
												supportsRemoveObject = alarms[iActualIndex] as ISupportsRefactoringRemoveOperation;
												if (supportsRemoveObject != null)
												{
													if (!donePositionIds.ContainsKey(posid))
													{
														bool removeRow;
														if (supportsRemoveObject.Remove(refactoringHelper, refactoringEvent,
															thisCrossRefMatch, mo.ObjectGuid, crossRef, out removeRow))
														{
															donePositionIds.Add(posid, null);
															bDone = true;
														}
													}
												}
												
												supportsRemoveObject = alarms[iActualIndex].ObservationType as ISupportsRefactoringRemoveOperation;
												if (supportsRemoveObject != null)
												{
													if (!donePositionIds.ContainsKey(posid))
													{
														bool removeRow;
														// removeRow is discarded, since no row removal is
														// done for groups.
														bDone |= supportsRemoveObject.Remove(refactoringHelper, refactoringEvent,
															thisCrossRefMatch, mo.ObjectGuid, crossRef, out removeRow);
														donePositionIds.Add(posid, null);
													}
												}
											}
											break;
										default:
											break;
									}
								}
							}
						}

						// Add and reorder follow the same routing as remove, using the generic
						// Refactor call.
						if (collection[crossRef] is IRefactoringAddVariableOperation ||
							collection[crossRef] is IRefactoringReorderVariablesOperation)
						{
							ISupportsGenericRefactoringOperation supportsGenericRefactoring = null;
						
							if (editorPosition == EditorPosition.AlarmGroupDefaultAlarmClass)
							{
								supportsGenericRefactoring = aco as ISupportsGenericRefactoringOperation;
								if (supportsGenericRefactoring != null)
								{
									if (!donePositionIds.ContainsKey(posid))
									{
										if (supportsGenericRefactoring.Refactor(refactoringHelper, refactoringEvent,
											thisCrossRefMatch, mo.ObjectGuid, crossRef))
										{
											donePositionIds.Add(posid, null);
											bDone = true;
										}
									}
								}
							}
							else
							{
								if (embeddedSubelement != EmbeddedSubelement.Defaults)
								{
									switch (embeddedSubelement)
									{
										case EmbeddedSubelement.AlarmTypeValue:
											int iActualIndex = FindRow(iRow, aco);
											if (0 <= iActualIndex)
											{
												IAlarm[] alarms = aco.Alarms;
												supportsGenericRefactoring = alarms[iActualIndex] as ISupportsGenericRefactoringOperation;
												if (supportsGenericRefactoring != null)
												{
													if (!donePositionIds.ContainsKey(posid))
													{
														if (supportsGenericRefactoring.Refactor(refactoringHelper, refactoringEvent,
															thisCrossRefMatch, mo.ObjectGuid, crossRef))
														{
															donePositionIds.Add(posid, null);
															bDone = true;
														}
													}
												}
												
												supportsGenericRefactoring = alarms[iActualIndex].ObservationType as ISupportsGenericRefactoringOperation;
												if (supportsGenericRefactoring != null)
												{
													if (!donePositionIds.ContainsKey(posid))
													{
														// As with rename and remove, the observation type
														// path records the position even when Refactor
														// returns false.
														bDone |= supportsGenericRefactoring.Refactor(refactoringHelper, refactoringEvent,
															thisCrossRefMatch, mo.ObjectGuid, crossRef);
														donePositionIds.Add(posid, null);
													}
												}
											}
											break;
										default:
											break;
									}
								}
							}
						}
					}
				}
			}
			// False unless some handler succeeded, which includes the case where the helper is
			// unavailable.
			return bDone;
		}

		/// <summary>
		/// Retrieves the internal index (for arrays and structs) for the given row id from an alarm group object.
		/// </summary>
		/// <param name="iRowIdentifier">The row identifier as get by <see cref="IAlarm.ID"/>.</param>
		/// <param name="alarmGroupObject">The alarm group object in question.</param>
		/// <returns>The internal index, or -1, if the desired row couldn't be found.</returns>
		private int FindRow(int iRowIdentifier, IAlarmGroupObject4 alarmGroupObject)
		{
			// The returned index counts every alarm in AlarmsFast, including those without an ID,
			// and Perform applies it to Alarms.
			IEnumerable<IAlarm> enumerable = alarmGroupObject.AlarmsFast;
			int iIndex = 0;
			foreach (IAlarm alarm in enumerable)
			{
				if (alarm.ID != null)
				{
					// Row identifiers are compared with the hash code of the alarm ID, and the
					// first match wins. For example, if the third alarm's ID hashes to
					// iRowIdentifier, the result is 2 even when the first alarm has no ID.
					if (iRowIdentifier == alarm.ID.GetHashCode())
					{
						return iIndex;
					}
				}
				++iIndex;
			}
			return -1;
		}

		#endregion
	}
}
