/*
 * Provides a command that creates a planning task for the axis group selected in the project tree.
 * CmdH resolves the selection. The command is visible only when exactly one node is selected, it
 * resolves to an axis group, and that group has no planning task name yet.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.AxisGroupObject
{
	[AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_cmd_create_planning_task.htm")]
	[TypeGuid("{775BC19D-226E-484B-BD53-C330620B085B}")]
	public class CmdCreatePlanningTask : IStandardCommand
	{
		public string Name
		{
			get { return Strings.Cmd_CreatePlanningTask_Name; }
		}

		public string Description
		{
			get { return Strings.Cmd_CreatePlanningTask_Desc; }
		}

		public Guid Category
		{
			get { return GUID_DEVICECMDCATEGORY; }
		}

		/// <summary>
		/// Category reports this guid, so the command is grouped with the device commands that
		/// share it.
		/// </summary>
		public static readonly Guid GUID_DEVICECMDCATEGORY = new Guid("61ACA6D6-F298-47be-972E-99601E7E9410");

		public string ToolTipText
		{
			get { return Description; }
		}

		public Icon SmallIcon
		{
			get { return null; }
		}

		public Icon LargeIcon
		{
			get { return SmallIcon; }
		}

		public string[] BatchCommand
		{
			get { return null; }
		}

		public void AddedToUI() { }
		public void RemovedFromUI() { }
		
		/// <summary>
		/// Always true; whether the command can be used is controlled by IsVisible.
		/// </summary>
		public bool Enabled
		{
			get { return true;}
		}
		
		public bool IsVisible(bool bContextMenu)
		{
			var mos = CmdH.GetSelectedAxisGroup();
			if (mos == null) return false;

			// An empty or null PlanningTaskName means no planning task exists yet, which is the
			// only case where the command is offered.
			return string.IsNullOrEmpty(OH.Resolve<IAxisGroupObject2>(mos).Tasks.PlanningTaskName);
		}


		/// <summary>
		/// No arguments are recorded; ExecuteBatch ignores its arguments and reads the current
		/// selection again.
		/// </summary>
		public string[] CreateBatchArguments()
		{
			return new string[0];
		}

		public void ExecuteBatch(string[] arguments)
		{
			var mos = CmdH.GetSelectedAxisGroup();
			if (mos != null)
			{
				AxisGroupObjectFactory.CreatePlanningTask(mos);
			}
		}
	}

	// --- Helper

	static class CmdH
	{
		/// <summary>
		/// Returns the stub only when its object type is an IAxisGroupObject2, otherwise null.
		/// </summary>
		public static IMetaObjectStub GetSelectedAxisGroup()
		{
			var mo = GetSelectedMetaObjectStub();
			if (mo != null && OH.HasObjType<IAxisGroupObject2>(mo))
			{
				return mo;
			}
			return null;
		}

		static IMetaObjectStub GetSelectedMetaObjectStub()
		{
			// if no project is present, the primary project may be null
			if (APEnvironment.Engine.Projects.PrimaryProject == null) return null;

			var svns = APEnvironment.Engine.Projects.PrimaryProject.SelectedSVNodes;
			// A null selection, no selection or a selection of two or more nodes all give null.
			if (svns == null || svns.Length != 1) return null;

			var svn = svns[0];

			// special handling if only 1 node is selected and it corresponds to the variable folder below an application
			while (svn.IsFolder && svn.Parent != null)
				svn = svn.Parent;

			// After the loop this is the first non-folder ancestor, or the topmost node if every
			// node up the chain is a folder.
			return svn.GetMetaObjectStub();
		}
	}
}
