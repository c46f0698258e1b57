/*
 * Builds the dialogs and controls the axis group editor needs, working from the axis-group object
 * it reaches through ICustomEditorObject. Each entry point reads the project handle and parent
 * object guid from the object's MetaObject and creates a fresh kinematic FB utility. The language
 * model is consulted only after EnforcePrecompileComplete succeeds. The fields m_kfbMain and
 * m_kfbTool cache the function blocks behind the main and tool kinematics. The selector dialog
 * sets them; the online, configurator and mapping builders resolve them again from the FB names
 * stored on the object before use.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using _3S.ElreVia;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupEditor
{
    #region ControlCreation
    [SystemInterface("IControlCreation")]
    [TypeGuid("{19F2F5CA-2F83-43D9-AF53-39573EACB5BE}")]
    public class ControlCreation : IControlCreation
    {
        /// <summary>
        /// Function block behind the main kinematics, either picked in the selector or found again
        /// by MainKinematics.FBName; it is null when the object has no main kinematics.
        /// </summary>
        KinematicFB m_kfbMain = null;
        /// <summary>
        /// Function block behind the tool kinematics, kept the same way as m_kfbMain but from
        /// ToolKinematics.
        /// </summary>
        KinematicFB m_kfbTool = null;

        /// <summary>
        /// Builds a new kinematics config named after the function block's qualified name. It holds
        /// one parameter value per FB input, in input order with indices 0, 1, 2 and so on, and one
        /// empty axis-mapping slot per axis name. Example: an FB with three inputs and two axes
        /// yields parameters indexed 0 to 2 and AxisMapping ["", ""].
        /// </summary>
        static IKinematicsConfig CreateKinematics(ICustomEditorObject obj, KinematicFB kfb)
        {
            KinematicConfigurator cfg = new KinematicConfigurator();
            IAxisGroupObject2 agObj = (IAxisGroupObject2)obj.GetAxisGroupObject(false);
            int projectHandle = agObj.MetaObject.ProjectHandle;
            Guid parentObjectGuid = agObj.MetaObject.ParentObjectGuid;


            // The qualified name depends on the project handle and parent guid, so the same FB
            // type can resolve to different names under different parents.
            IKinematicsConfig kc = agObj.CreateKinematicsConfig(kfb.GetQualifiedName(projectHandle, parentObjectGuid));

            uint index = 0;
            foreach (KinematicFBInput input in kfb.inputs)
            {
                // Each parameter starts with the input's declared initial value and keeps the
                // input's original variable name.
                IParameterValue pv = kc.CreateParameterValue(input.Variable.OrgName, index, input.InitialValue);
                kc.ParameterValues.Add(pv);
                ++index;
            }
            int iCount = kfb.AxisNames.Count;
            for (int i = 0; (i < iCount); i++)
            {
                // Adds one unassigned slot per FB axis, so AxisMapping has exactly as many entries
                // as the function block has axis names.
                kc.AxisMapping.Add("");
            }


            return kc;
        }
        
        #region Implementation of IControlCreation

        /// <summary>
        /// Returns every function block implementing the utility's kinematic interface name in the
        /// parent object's scope. It returns null, not an empty sequence, when precompilation
        /// cannot be completed.
        /// </summary>
        public IEnumerable<IKinematicFB> LookupKinematics(ICustomEditorObject obj)
        {



            IAxisGroupObject2 agObj = (IAxisGroupObject2)obj.GetAxisGroupObject(false);
            int projectHandle = agObj.MetaObject.ProjectHandle;
            Guid parentObjectGuid = agObj.MetaObject.ParentObjectGuid;

            IKinematicFBUtils2 kinematicFBUtils = APEnvironment.CreateKinematicFBUtils();

            if (!kinematicFBUtils.EnforcePrecompileComplete())
            {
                // Callers must handle this null result.
                return null;
            }

            return kinematicFBUtils.LookupKinematics(projectHandle, parentObjectGuid, kinematicFBUtils.KinematicInterfaceName);
        }

        /// <summary>
        /// Shows the selector with tool-only or all kinematics. Only on OK does it write a freshly
        /// built config, or null when no FB was chosen, to the tool or main kinematics slot and
        /// update the matching cache field.
        /// </summary>
        public void CreateKinematicsSelector(ICustomEditorObject obj, bool IsToolKinematics)
        {
            IAxisGroupObject2 agObj = (IAxisGroupObject2)obj.GetAxisGroupObject(true);
            int projectHandle = agObj.MetaObject.ProjectHandle;
            Guid parentObjectGuid = agObj.MetaObject.ParentObjectGuid;

            IKinematicFBUtils2 kinematicFBUtils = APEnvironment.CreateKinematicFBUtils();

            if (!kinematicFBUtils.EnforcePrecompileComplete())
            {
                // Without a completed precompile no dialog is shown, and neither the object nor
                // the cached function blocks change.
                return;
            }

            IEnumerable<KinematicFB> it = IsToolKinematics ? ScanLanguageModel.LookupToolKinematics(projectHandle, parentObjectGuid, kinematicFBUtils) : ScanLanguageModel.LookupAllKinematics(projectHandle, parentObjectGuid, kinematicFBUtils);


            KinematicsSelector dlg = new KinematicsSelector();
            dlg.Init(projectHandle, parentObjectGuid, it);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (agObj != null)
                {
                    if (IsToolKinematics)
                    {
                        m_kfbTool = dlg.KinematicFunctionBlock;
                        // Confirming with no function block selected clears the tool kinematics on
                        // the object.
                        IKinematicsConfig kc = (m_kfbTool != null) ? CreateKinematics(obj, m_kfbTool) : null;
                        agObj.ToolKinematics = kc;
                    }
                    else
                    {
                        m_kfbMain = dlg.KinematicFunctionBlock;
                        IKinematicsConfig kc = (m_kfbMain != null) ? CreateKinematics(obj, m_kfbMain) : null;
                        agObj.MainKinematics = kc;
                        // A main kinematics that is not position kinematics removes any tool
                        // kinematics and clears m_kfbTool so the cache matches the object. A null
                        // main selection leaves the tool kinematics untouched.
                        if ((kc != null) && (!m_kfbMain.IsPositionKinematics()))
                        {
                            agObj.ToolKinematics = null;
                            m_kfbTool = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves both function blocks again, then initialises an online control with the
        /// application online state, a delegate for fetching the axis-group object, and the
        /// combined axis names of both kinematics.
        /// </summary>
        public System.Windows.Forms.UserControl CreateOnlineControl(ICustomEditorObject obj)
        {

            OnlineControl olc = new OnlineControl();

            IAxisGroupObject2 agObj = (IAxisGroupObject2)obj.GetAxisGroupObject(false);
            int projectHandle = agObj.MetaObject.ProjectHandle;
            Guid parentObjectGuid = agObj.MetaObject.ParentObjectGuid;

            AppOnlineState appOnlineState = new AppOnlineState(projectHandle, parentObjectGuid, APEnvironment.OnlineMgr);

            IKinematicFBUtils2 kinematicFBUtils = APEnvironment.CreateKinematicFBUtils();


            // When precompilation fails, the else-if is skipped and m_kfbMain keeps whatever value
            // it held before. The same applies to m_kfbTool below.
            if (agObj.MainKinematics == null)
            {
                m_kfbMain = null;
            }
            else if (kinematicFBUtils.EnforcePrecompileComplete())
            {
                m_kfbMain = ScanLanguageModel.FindKinematicFB(agObj.MetaObject.ParentObjectGuid, agObj.MainKinematics.FBName, kinematicFBUtils);
            }

            if (agObj.ToolKinematics == null)
            {
                m_kfbTool = null;
            }
            else if (kinematicFBUtils.EnforcePrecompileComplete())
            {
                m_kfbTool = ScanLanguageModel.FindKinematicFB(agObj.MetaObject.ParentObjectGuid, agObj.ToolKinematics.FBName, kinematicFBUtils);
            }

            


            olc.Init (
                appOnlineState,
                obj.GetAxisGroupObject, 
                Fun.ToList<string>(Fun.Join<string>(new IEnumerable<string>[] { (m_kfbMain != null) ? m_kfbMain.AxisNames : new List<string>(), (m_kfbTool != null) ? m_kfbTool.AxisNames : new List<string>() })));

            return olc;
        }

        /// <summary>
        /// Returns a configurator bound to either the tool or the main function block, plus a
        /// getter for the matching kinematics config. The resolution step matches
        /// CreateOnlineControl, so the FB passed in may be null or carried over from an earlier
        /// call.
        /// </summary>
        public IKinematicsConfigurator CreateKinematicConfigurator(ICustomEditorObject obj, bool IsToolKinematics)
        {
            KinematicConfigurator cfg = new KinematicConfigurator();



            IAxisGroupObject2 agObj = (IAxisGroupObject2)obj.GetAxisGroupObject(false);
            int projectHandle = agObj.MetaObject.ProjectHandle;
            Guid parentObjectGuid = agObj.MetaObject.ParentObjectGuid;

            IKinematicFBUtils2 kinematicFBUtils = APEnvironment.CreateKinematicFBUtils();


            if (agObj.MainKinematics == null)
            {
                m_kfbMain = null;
            }
            else if (kinematicFBUtils.EnforcePrecompileComplete())
            {
                m_kfbMain = ScanLanguageModel.FindKinematicFB(agObj.MetaObject.ParentObjectGuid, agObj.MainKinematics.FBName, kinematicFBUtils);
            }

            if (agObj.ToolKinematics == null)
            {
                m_kfbTool = null;
            }
            else if (kinematicFBUtils.EnforcePrecompileComplete())
            {
                m_kfbTool = ScanLanguageModel.FindKinematicFB(agObj.MetaObject.ParentObjectGuid, agObj.ToolKinematics.FBName, kinematicFBUtils);
            }

            if (IsToolKinematics)
            {
                // The getter is passed as a delegate, so the configurator reads the object's
                // current tool kinematics rather than a snapshot taken now.
                cfg.Init(m_kfbTool, obj.GetToolKinematics);
            }
            else
            {
                cfg.Init(m_kfbMain, obj.GetMainKinematics);
            }

            return cfg;
        }
        /// <summary>
        /// Returns a mapping control for the chosen kinematics, given the project handle, parent
        /// guid, a getter for the kinematics config, and the FB's axis names. The axis-name list is
        /// empty when the FB could not be resolved.
        /// </summary>
        public I3SControl CreateAxisMapping(ICustomEditorObject obj, bool IsToolKinematics)
        {

            Mapping mapping = new Mapping();
            IAxisGroupObject2 agObj = (IAxisGroupObject2)obj.GetAxisGroupObject(false);
            int projectHandle = agObj.MetaObject.ProjectHandle;
            Guid parentObjectGuid = agObj.MetaObject.ParentObjectGuid;
            IKinematicFBUtils2 kinematicFBUtils = APEnvironment.CreateKinematicFBUtils();

            if (agObj.MainKinematics == null)
            {
                m_kfbMain = null;
            }
            else if (kinematicFBUtils.EnforcePrecompileComplete())
            {
                m_kfbMain = ScanLanguageModel.FindKinematicFB(agObj.MetaObject.ParentObjectGuid, agObj.MainKinematics.FBName, kinematicFBUtils);
            }

            if (agObj.ToolKinematics == null)
            {
                m_kfbTool = null;
            }
            else if (kinematicFBUtils.EnforcePrecompileComplete())
            {
                m_kfbTool = ScanLanguageModel.FindKinematicFB(agObj.MetaObject.ParentObjectGuid, agObj.ToolKinematics.FBName, kinematicFBUtils);
            }

            if (IsToolKinematics)
            {
                // The project handle and parent guid passed here are read again from the object
                // and match the local values above.
                mapping.Init(((IAxisGroupObject2)obj.GetAxisGroupObject(false)).MetaObject.ProjectHandle, ((IAxisGroupObject2)obj.GetAxisGroupObject(false)).MetaObject.ParentObjectGuid, obj.GetToolKinematics, (m_kfbTool != null) ? m_kfbTool.AxisNames : new List<string>());
            }
            else
            {
                mapping.Init(((IAxisGroupObject2)obj.GetAxisGroupObject(false)).MetaObject.ProjectHandle,  ((IAxisGroupObject2)obj.GetAxisGroupObject(false)).MetaObject.ParentObjectGuid, obj.GetMainKinematics, (m_kfbMain != null) ? m_kfbMain.AxisNames : new List<string>());
            }

            return mapping;
        }


        /// <summary>
        /// Returns a task configuration control seeded with the bus task name that OH determines
        /// for the object and with the planning task name stored in the object's Tasks.
        /// </summary>
        public ITaskConfig CreateTaskConfig(ICustomEditorObject obj)
        {
            TaskConfig taskConfig = new TaskConfig();



            IAxisGroupObject2 agObj = (IAxisGroupObject2)obj.GetAxisGroupObject(false);
            int projectHandle = agObj.MetaObject.ProjectHandle;
            Guid parentObjectGuid = agObj.MetaObject.ParentObjectGuid;

            taskConfig.Init(projectHandle, parentObjectGuid, OH.DetermineBusTaskName(obj.GetAxisGroupObject(false)), ((IAxisGroupObject2)obj.GetAxisGroupObject(false)).Tasks.PlanningTaskName);

            return taskConfig;
        }

        #endregion
    }
    #endregion

}
