using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Compares one axis group of two projects: its kinematics with their parameters and axis
	/// mappings, and its planning task. A parameter value, mapping or planning task taken over from
	/// the right is written into the left object when the compare is finished.
	/// </summary>
	internal class AxisGroupDiffContentProvider : IDiffGenericContentProvider
	{
		private readonly int m_nLeftProj;
		private readonly Guid m_gdLeft;
		private readonly int m_nRightProj;
		private readonly Guid m_gdRight;
		private readonly IDiffGenericModificationsTable m_modifications = APEnvironment.CreateDiffModificationsTable();

		public AxisGroupDiffContentProvider(int nLeftProj, Guid gdLeft, int nRightProj, Guid gdRight)
		{
			m_nLeftProj = nLeftProj;
			m_gdLeft = gdLeft;
			m_nRightProj = nRightProj;
			m_gdRight = gdRight;
		}

		public IDiffGenericViewer ParentViewer { get; set; }

		public IDiffGenericNode GetLeftTree()
		{
			return BuildTree((IAxisGroupObject2)APEnvironment.ObjectMgr.GetObjectToRead(m_nLeftProj, m_gdLeft).Object);
		}

		public IDiffGenericNode GetRightTree()
		{
			return BuildTree((IAxisGroupObject2)APEnvironment.ObjectMgr.GetObjectToRead(m_nRightProj, m_gdRight).Object);
		}

		private static AxisGroupDiffNode BuildTree(IAxisGroupObject2 ag)
		{
			var root = new AxisGroupDiffNode(ag.MetaObject.Name);
			AddKinematics(root, ag.MainKinematics, ag2 => ag2.MainKinematics);
			AddKinematics(root, ag.ToolKinematics, ag2 => ag2.ToolKinematics);
			var tasks = root.Add(new AxisGroupDiffNode(Strings.Cmp_AxisGroup_Tasks));
			tasks.Add(new AxisGroupValueDiffNode(Strings.Cmp_PlanningTask, ag.Tasks.PlanningTaskName,
				(ag2, v) => ag2.Tasks = ag2.CreateTasksObject((string)v)));
			return root;
		}

		/// <summary>
		/// A kinematics node per configured kinematics; its values are written into the same
		/// kinematics of the target, if the target has one.
		/// </summary>
		private static void AddKinematics(AxisGroupDiffNode root, IKinematicsConfig kin, Func<IAxisGroupObject2, IKinematicsConfig> getKin)
		{
			if (kin == null)
			{
				return;
			}
			var node = root.Add(new AxisGroupDiffNode(Strings.Print_Kinematics + ": " + kin.FBName));
			var parameters = node.Add(new AxisGroupDiffNode(Strings.Cmp_Parameters));
			foreach (IParameterValue pv in kin.ParameterValues.OrderBy(p => p.Id))
			{
				IParameterValue pvSource = pv;
				parameters.Add(new AxisGroupValueDiffNode(pv.Name, pv.Value, (ag, v) =>
				{
					IKinematicsConfig target = getKin(ag);
					IParameterValue old = target == null ? null : target.ParameterValues.FirstOrDefault(p => p.Id == pvSource.Id);
					if (old != null)
					{
						target.ParameterValues.Remove(old);
						target.ParameterValues.Add(target.CreateParameterValue(old.Name, old.Id, (string)v));
					}
				}));
			}
			var mapping = node.Add(new AxisGroupDiffNode(Strings.Cmp_AxisMapping));
			for (int i = 0; i < kin.AxisMapping.Count; i++)
			{
				int index = i;
				mapping.Add(new AxisGroupValueDiffNode(i.ToString(NumberFormatInfo.InvariantInfo), kin.AxisMapping[i], (ag, v) =>
				{
					IKinematicsConfig target = getKin(ag);
					if (target != null && index < target.AxisMapping.Count)
					{
						target.AxisMapping[index] = (string)v;
					}
				}));
			}
		}

		public bool CanAcceptSingle(IDiffGenericNodePair selection)
		{
			return selection.Left is IDiffGenericNodeWithSimpleValue && selection.Right is IDiffGenericNodeWithSimpleValue;
		}

		public bool AcceptSingle(IDiffGenericNodePair selection)
		{
			if (CanAcceptSingle(selection))
			{
				m_modifications.AcceptValueModification(selection);
			}
			return false;
		}

		public bool IsDirty()
		{
			return m_modifications.IsDirty();
		}

		public void Finish(bool commit)
		{
			if (!commit || !IsDirty())
			{
				return;
			}
			IMetaObject toModify = APEnvironment.ObjectMgr.GetObjectToModify(m_nLeftProj, m_gdLeft);
			try
			{
				m_modifications.AssignModifications(toModify.Object);
			}
			finally
			{
				APEnvironment.ObjectMgr.SetObject(toModify, true, this);
			}
		}
	}

	/// <summary>
	/// A node of an axis group's compare tree with its child nodes.
	/// </summary>
	internal class AxisGroupDiffNode : IDiffGenericNode
	{
		private readonly string m_stText;

		public AxisGroupDiffNode(string stText)
		{
			m_stText = stText;
		}

		public virtual string Text
		{
			get { return m_stText; }
		}

		public IList<IDiffGenericNode> Children { get; } = new List<IDiffGenericNode>();

		public AxisGroupDiffNode Add(AxisGroupDiffNode child)
		{
			Children.Add(child);
			return child;
		}
	}

	/// <summary>
	/// A value of an axis group: its name and value, and how a value is written into a group.
	/// </summary>
	internal class AxisGroupValueDiffNode : AxisGroupDiffNode, IDiffGenericNodeWithSimpleValue
	{
		private readonly Action<IAxisGroupObject2, object> m_assign;

		public AxisGroupValueDiffNode(string stName, string stValue, Action<IAxisGroupObject2, object> assign) : base(stName)
		{
			Value = stValue;
			m_assign = assign;
		}

		public override string Text
		{
			get { return base.Text + ": " + Value; }
		}

		public object Value { get; }

		public void AssignValue(IObject target, object value)
		{
			m_assign((IAxisGroupObject2)target, value);
		}
	}
}
