/*
 * Supplies the object factory for user tasks: it names and describes the object, offers a wizard
 * page and proposes an unused default name. It accepts only task-configuration parents and creates
 * task objects with preset cyclic settings. The icons are looked up in the resources of the type
 * of an instance created from GUIDTASKOBJECTFACTORY, and that type is the only use made of the
 * instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.TaskConfig;
using Lorvolin.GMProgrammer;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMTaskEditor
{
    [TypeGuidAttribute("{A8910DB9-5793-447D-93A0-39233A039346}")]
    public class GMTaskObjectFactory : IObjectFactory
	{
		#region Member
        /// <summary>
        /// One page instance serves both WizardPage and ObjectNameControl.
        /// </summary>
        GMTaskWizardPage gMTaskWizardPage = new GMTaskWizardPage();
		Type typeTaskObjectFactory = ComponentManager.Singleton.CreateInstance<object>(GMProgrammerGuidDefine.GUIDTASKOBJECTFACTORY).GetType();
		#endregion Member

		#region IObjectFactory Memeber
		public Guid Namespace
		{
			get {return GMProgrammerGuidDefine.GMTASKOBJECTFACTORYNAMESPACE;}
		}

		public string Name
		{
            get { return GMCommon.Properties.Resources.TASK_OBJECT_NAME; }
		}

		public string Description
		{
            get { return GMCommon.Properties.Resources.TASK_OBJECT_DESCRIPTION; }
		}

		public Icon SmallIcon
		{
			get{return SystemInstances.Engine.ResourceManager.GetIcon(typeTaskObjectFactory, "_3S.CoDeSys.TaskObject.Resources.TaskObjectSmallIcon.ico");}
		}

		public Icon LargeIcon
		{
			get{return SystemInstances.Engine.ResourceManager.GetIcon(typeTaskObjectFactory,"_3S.CoDeSys.TaskObject.Resources.TaskObjectLargeIcon.ico");}
		}

		public Control WizardPage
		{
			get { return gMTaskWizardPage; }
		}

		public Control ObjectNameControl
		{
			get {return gMTaskWizardPage.ObjectNameControl;}
		}

		public string ObjectBaseName
		{
			get
			{
				// CheckExists returns true when the name is a valid identifier and no object in
				// the primary project has it. Because i starts at 1, UserTask01 is checked twice:
				// with UserTask01 and UserTask02 taken, the loop tries 01, 01 and 02, then returns
				// UserTask03.
				int i = 1;
				string stName = "UserTask01";

				while (!CheckExists(stName)) 
				{
					// The {0:00} format pads to two digits, so 1 gives 01 while 100 stays 100.
					stName = string.Format("UserTask{0:00}", i);
					i++;
				}				
				return stName;
			}
		}

		public Type ObjectType
		{
			get { return typeof(ITaskObject); }
		}

		public Type[] EmbeddedObjectTypes
		{
			get {return null;}
		}

		public bool AcceptsParentObject(IObject parentObject)
		{
			if (parentObject != null && parentObject is ITaskConfigObject)
				return true;
			else
				return false;
		}

		public IObject Create()
		{
            ITaskObject taskObj = ComponentManager.Singleton.CreateInstance<ITaskObject>(GMProgrammerGuidDefine.GUIDTASKOBJECT);
			// New tasks default to priority 7 and cyclic execution, with an interval of 4000 in
			// the unit set below.
			taskObj.Priority = 7.ToString();
			taskObj.Interval = "4000";
            taskObj.IntervalUnit = "µs"; // Đơn vị default
			taskObj.KindOf = KindOfTask.Cyclic;
			return taskObj;
		}

		public IObject Create(string[] stBatchArguments)
		{
			// Batch arguments are ignored, so the result matches Create().
			return Create();
		}

		public void ObjectCreated(int nProjectHandle, Guid guidObject)
		{
		}
		#endregion IObjectFactory Memeber

		private bool CheckExists(string name)
		{
			if (name != null)
			{
				if (GMCommonUtil.IsValidIdentifier(name, false, false, false, false))
				{
                    if (SystemInstances.Engine.Projects.PrimaryProject != null)
                    {
                        Guid[] guids = SystemInstances.ObjectMgr.GetAllObjects(
                           SystemInstances.Engine.Projects.PrimaryProject.Handle, name);
                        return guids.Length == 0;
                    }
				}
			}
			return false;
		}
	}
}
