using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Translation between cursor column positions and model
	/// </summary>
	internal static class PH
	{
		/// <summary>
		/// Compute content at position
		/// </summary>
		/// <param name="ag"></param>
		/// <param name="nPosition"></param>
		/// <param name="nLength"></param>
		/// <param name="bWord"></param>
		/// <returns></returns>
		public static string GetContentString(IAxisGroupObject ag, ref long nPosition, ref int nLength, bool bWord)
		{
			// A null result means the position does not decode to an axis group location, and
			// callers get null rather than an empty string.
			AxisGroupPosition agp = AxisGroupPosition.FromPosition(nPosition);
			if (agp == null)
			{
				return null;
			}
			// Main kinematics and tool kinematics share the same helpers; only the config passed
			// in differs.
			switch (agp.Part)
			{
				case AxisGroupPositionPart.Root:
					// The object header position has no editable text, so an empty string is
					// returned instead of null.
					return "";
				case AxisGroupPositionPart.KinConfig:
					return GetKinContentString(ag.MainKinematics, agp, ref nPosition, ref nLength, bWord);
				case AxisGroupPositionPart.ToolConfig:
					return GetKinContentString(ag.ToolKinematics, agp, ref nPosition, ref nLength, bWord);
				case AxisGroupPositionPart.KinAxis:
					return GetKinAxisContentString(ag.MainKinematics, agp, ref nPosition, ref nLength, bWord);
				case AxisGroupPositionPart.ToolAxis:
					return GetKinAxisContentString(ag.ToolKinematics, agp, ref nPosition, ref nLength, bWord);
				case AxisGroupPositionPart.PlanningTask:
					// The cast assumes the object also implements IAxisGroupObject2; an object
					// that implements only IAxisGroupObject throws here.
					return GetTextContentString(((IAxisGroupObject2)ag).Tasks.PlanningTaskName, agp, ref nPosition, ref nLength);
				default:
					return null;
			}
		}

		private static string GetKinContentString(IKinematicsConfig kin, AxisGroupPosition agp, ref long nPosition, ref int nLength, bool bWord)
		{
			// A missing parameter id gives null, which the caller passes on unchanged.
			IParameterValue pv = AGO.FindParam(kin, agp.Id);
			if (pv == null)
			{
				return null;
			}
			return GetTextContentString(pv.Value, agp, ref nPosition, ref nLength);
		}

		private static string GetKinAxisContentString(IKinematicsConfig kin, AxisGroupPosition agp, ref long nPosition, ref int nLength, bool bWord)
		{
			// An id past the end of the axis mapping gives null rather than throwing.
			string stName = AGO.FindMapping(kin, agp.Id);
			if (stName == null)
			{
				return null;
			}
			return GetTextContentString(stName, agp, ref nPosition, ref nLength);
		}

		private static string GetTextContentString(string stValue, AxisGroupPosition agp, ref long nPosition, ref int nLength)
		{
			// A zero length selects the whole value: the position is moved to column 0 of the same
			// part and id, and the length becomes the full text length.
			if (nLength == 0)
			{
				nPosition = new AxisGroupPosition(agp.Part, agp.Id, 0).PositionRegular;
				nLength = stValue.Length;
				return stValue;
			}

			int nStartOffset, nLengthN;
			// The column and length are clamped to the text, so Substring cannot go out of range.
			// For example, column 10 with length -5 on a 20-character value gives "Substring(5,
			// 5)".
			Common.NormalizeSelection((int)agp.Column, nLength, stValue.Length, out nStartOffset, out nLengthN);
			return stValue.Substring(nStartOffset, nLengthN);
		}

		/// <summary>
		/// Get string representing the cursor position
		/// </summary>
		/// <param name="ag"></param>
		/// <param name="nPosition"></param>
		/// <returns></returns>
		public static string GetPositionText(IAxisGroupObject ag, long nPosition)
		{
			AxisGroupPosition agp = AxisGroupPosition.FromPosition(nPosition);
			if (agp == null)
			{
				return null;
			}

			switch (agp.Part)
			{
				case AxisGroupPositionPart.Root:
					return string.Format("{0} {1}", Strings.ObjectName, ag.MetaObject.Name);
				case AxisGroupPositionPart.KinConfig:
					return GetKinPosText(ag.MainKinematics, agp);
				case AxisGroupPositionPart.ToolConfig:
					return GetKinPosText(ag.ToolKinematics, agp);
				case AxisGroupPositionPart.KinAxis:
					return GetKinAxisPosText(ag.MainKinematics, agp);
				case AxisGroupPositionPart.ToolAxis:
					return GetKinAxisPosText(ag.ToolKinematics, agp);
				case AxisGroupPositionPart.PlanningTask:
					return GetTaskPosText(agp);
				default:
					break;
			}

			return null;
		}

		private static string GetKinPosText(IKinematicsConfig kin, AxisGroupPosition agp)
		{
			IParameterValue pv = AGO.FindParam(kin, agp.Id);
			if (pv == null)
			{
				return null;
			}
			// Columns are stored zero-based but shown one-based, so column 0 is displayed as 1.
			return string.Format(Strings.Pos_ParamText_2, pv.Name, agp.Column+1);
		}

		private static string GetKinAxisPosText(IKinematicsConfig kin, AxisGroupPosition agp)
		{
			string stName = AGO.FindMapping(kin, agp.Id);
			if (stName == null)
			{
				return null;
			}
			return string.Format(Strings.Pos_MappingText_2, stName, agp.Column+1);
		}

		private static string GetTaskPosText(AxisGroupPosition agp)
		{
			return string.Format(Strings.Pos_PlanningTask_1, agp.Column+1);
		}
	}

	/// <summary>
	/// IObjectFactory implementation for axis group object.
	/// </summary>
	[TypeGuidAttribute("{4C801CD3-233E-4D20-974E-78B1365DF76E}")]
	public class AxisGroupObjectFactory : IObjectFactory
	{
		/// <summary>
		/// One wizard page is created per factory and reused, so ObjectNameControl always refers to
		/// the control shown by WizardPage.
		/// </summary>
		private AxisGroupWizardPage _wizard = new AxisGroupWizardPage();

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisGroupObjectFactory"/> class.
		/// </summary>
		public AxisGroupObjectFactory()
		{
		}	

		#region IObjectFactory Members

		/// <summary>
		/// Gets the type of the APObject defining the object created by this factory.
		/// </summary>
		/// <value>The type of the APObject defining the the object created by this factory.</value>
		public Type ObjectType
		{
			get { return typeof(AxisGroupObject); }
		}

		/// <summary>
		/// Gets the name of this type of object.
		/// </summary>
		/// <value>The name of this type of object.</value>
		public string Name
		{
			get { return Strings.ObjectName; }
		}

		/// <summary>
		/// Gets the description of this type of APObject.
		/// </summary>
		/// <value>The description of this type of APObject.</value>
		public string Description
		{
			get { return Strings.ObjectDescription; }
		}

		/// <summary>
		/// Gets the object types of the APObjects which could be embedded 
		/// into other objects by this type of APObject.
		/// </summary>
		/// <value>The embedded APObjects types of this type of APObect.</value>
		public Type[] EmbeddedObjectTypes
		{
			get { return null; }
		}

		/// <summary>
		/// Get the small icon that represents the object.
		/// </summary>
		/// <value>The small icon that represents the object.</value>
		public Icon SmallIcon
		{
			get { return Common.LoadIcon("AxisGroupObject.ico"); }
		}

		/// <summary>
		/// Get the large icon that represents the network object.
		/// </summary>
		/// <value>The large icon that represents the object.</value>
		public Icon LargeIcon
		{
			get { return SmallIcon; }
		}

		public string ObjectBaseName
		{
			get { return "AxisGroup"; }
		}

		/// <summary>
		/// Gets the wizard page of the object creation wizard.
		/// </summary>
		/// <value>The wizard page of the object creation wizard.</value>
		public Control WizardPage
		{
			get { return _wizard; }
		}

		/// <summary>
		/// Gets the <see cref="T:System.Windows.Forms.Control"/> which sets the name of the new object.
		/// </summary>
		/// <value></value>
		public Control ObjectNameControl
		{
			get { return _wizard.NameControl; }
		}

		/// <summary>
		/// Gets the namespace for creating GUIDs.
		/// </summary>
		/// <value>The namespace.</value>
		public Guid Namespace
		{
			get { return AxisGroupObject.NamespaceGuid; }
		}
		#endregion

		/// <summary>
		/// Check whether the object can be created below the given parent object.
		/// If an empty <see cref="Guid"/> is passed, check whether an empty project accepts this kind of object.
		/// </summary>
		/// <param name="parentObject">The parent object or <see langword="null"/>.</param>
		/// <returns>Whether the object can be created below the given parent object.</returns>
		public bool AcceptsParentObject(IObject parentObject)
		{
			return Common.AcceptsParentObject(parentObject);
		}

		/// <summary>
		/// Creates a new APObject of this type.
		/// </summary>
		/// <returns>A new APObject of this type.</returns>
		public IObject Create(string[] stBatchArguments)
		{
			return this.Create();
		}

		/// <summary>
		/// Creates a new object of this type.
		/// </summary>
		/// <returns>A new object of this type.</returns>
		public IObject Create()
		{
			// The new object takes the id one above the highest id in the primary project.
			return new AxisGroupObject(Common.DetermineUniqueAxisGroupId());
		}

		public void ObjectCreated(int nProj, Guid guidObject)
		{
			// The planning task is set up after the object exists in the project, because it needs
			// the object's stub and parent.
			CreatePlanningTask(OH.GetStub(nProj, guidObject));
		}

		public static void CreatePlanningTask(IMetaObjectStub mosAG)
		{
			Debug.Assert(mosAG != null);

			// Everything inside this block is grouped into one undo step, so a single undo removes
			// both the task and the program together.
			using (new CompoundUndoAction(APEnvironment.ObjectMgr.GetUndoManager(mosAG.ProjectHandle), "Creating Planning Task"))
			{
				// Create task config and task
				int         nProj         = mosAG.ProjectHandle;
				Guid        gdParent      = mosAG.ParentObjectGuid;
				const string stTaskBaseName = "SoftMotion";
				string      stPlanningTaskName = stTaskBaseName + "_PlanningTask";

				const byte priority            = 15;
				// Here the five-argument TimeSpan constructor takes milliseconds last, so this
				// interval is 2 ms.
				TimeSpan   tsTaskInterval      = new TimeSpan(0, 0, 0, 0, 2);
				ObjHelper.CreateTaskConfigIfMissing(nProj, gdParent);
				bool boCreated;
				// An existing task with the same name is reused, so several axis groups below one
				// parent share one planning task.
				Guid gdTask = ObjHelper.FindOrCreateTask(nProj, gdParent, stPlanningTaskName, priority, tsTaskInterval, out boCreated);
				// The program is only looked for or created when the task itself is new.
				if (boCreated)
				{
					// Create POU
					const string stPrgName = stTaskBaseName + "_PlanningPrg";
					bool boExistedPOU;
					ObjHelper.FindOrCreatePOU(nProj, gdParent, stPrgName, "PROGRAM " + stPrgName, ";", out boExistedPOU);

					// A call is added only when the program was newly created; a program that
					// already existed is not given a call at this point.
					if (!boExistedPOU)
					{
						ObjHelper.AddTaskCall(nProj, gdTask, stPrgName);
					}
				}

				IAxisGroupObject2 ago = OH.ResolveW<IAxisGroupObject2>(mosAG);
				if (ago != null)
				{
					try
					{
						// This stores the planning task name, which the PlanningTask cursor
						// position later reads back.
						ago.Tasks = ago.CreateTasksObject(stPlanningTaskName);
					}
					finally
					{
						// The object is written back even if CreateTasksObject throws, so the
						// object opened for modification is always released.
						APEnvironment.ObjectMgr.SetObject(ago.MetaObject, true, null);
					}
				}
			}
		}
	}

	/// <summary>
	/// Input assistant for embedded object expression <c>X%AXISGROUP%Y</c>
	/// </summary>
	[TypeGuidAttribute("{C95D4DCC-9492-4EB4-9008-E194CC6752F0}")]
	internal class InputAssistantItemProvider : IGeneratedCodeInputAssistantItemProvider
	{
		#region IGeneratedCodeInputAssistantItemProvider Members

		/// <summary>
		/// Determines the provider responsible for an item.
		/// </summary>
		/// <returns>The provider responsible for an item.</returns>
		public string Provider
		{
			get { return Strings.ObjectDescription; }
		}

		/// <summary>
		/// Gets a small icon which is typical for the provider.
		/// </summary>
		/// <returns>A small icon which is typical for the provider of tree view item of the item.</returns>
		public Icon SmallIcon
		{
			get { return Common.LoadIcon("AxisGroupObject.ico"); }
		}

		/// <summary>
		/// Gets the html documentation for an embedded item.
		/// </summary>
		/// <param name="stItem">The name of the embedded item - complete embedded item name, including the item itself, without %.</param>
		/// <param name="stParentItem">The complete embedded item name leading to the item of the first item.</param>
		/// <returns>The html documentation for an embedded item.</returns>
		public string GetEmbeddedItemHtmlDocumentation(string stItem, string stParentItem)
		{
			return null;
		}

		/// <summary>
		/// Gets an icon representing an embedded item.
		/// </summary>
		/// <param name="stItem">The name of the embedded item - complete embedded item name, including the item itself, without %.</param>
		/// <param name="stParentItem">The complete embedded item name leading to the item of the first item.</param>
		/// <returns>An icon representing the item.</returns>
		public Icon GetEmbeddedItemIcon(string stItem, string stParentItem)
		{
			return null;
		}

		/// <summary>
		/// Gets the html documentation for a tree view item.
		/// </summary>
		/// <param name="stItem">The tag of the tree view item for which to return the documentation.</param>
		/// <returns>The html documentation for the tree view item.</returns>
		public string GetHtmlDocumentation(string stItem)
		{
			return null;
		}

		#endregion
	} // InputAssistantItemProvider

	/// <summary>
	/// Wraps a compound undo action
	/// </summary>
	internal class CompoundUndoAction : IDisposable
	{
		private IUndoManager m_um;

		public CompoundUndoAction(IUndoManager um, string stDescription)
		{
			m_um = um;
			// Begin is called in the constructor and End in Dispose, so this type must be used in
			// a using block to keep the two paired.
			m_um.BeginCompoundAction(stDescription);
		}

		public void Dispose() { m_um.EndCompoundAction(); }
	} // CompoundUndoAction
}
