/*
 * Restricts editing in navigator views once the UI is ready. After system initialization it
 * subscribes to the engine's UIReady event. That handler hooks every open view, and through
 * ViewOpened every later view. TreeTableView panes get a rename guard, and the device and POUs
 * navigators get an add-object filter. The filter runs a fixed series of type checks against
 * project and device state and returns false to block an object type from being added. Every
 * subscription first removes the same handler, so repeated events never register it twice.
 */
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.TaskConfig;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCObjectManagement
{
    [TypeGuid("{D7E7B630-486C-4F2B-9E35-23C2E05D25BA}")]
    [SystemInterface("Lorvolin.GMProgrammer.GMCObjectManagement.NavigatorControlInterface")]
    public class NavigatorControlInterface : ISystemInstanceRequiresInitialization
    {
        /// <summary>
        /// Runs once all system instances exist. Hooking UIReady here postpones view handling until
        /// the engine reports its UI ready.
        /// </summary>
        public void OnAllSystemInstancesAvailable()
        {
            SystemInstances.Engine.UIReady -= new EngineStateHandler(this.Engine_UIReady);
            SystemInstances.Engine.UIReady += new EngineStateHandler(this.Engine_UIReady);
        }

        private void Engine_UIReady()
        {
            // Without a frame, nothing is hooked, not even ViewOpened.
            if (SystemInstances.Engine.Frame == null)
                return;
            SystemInstances.Engine.Frame.ViewOpened -= new ViewEventHandler(Frame_ViewOpened);
            SystemInstances.Engine.Frame.ViewOpened += new ViewEventHandler(Frame_ViewOpened);
            // Views that were already open when the UI became ready never raise ViewOpened, so
            // they are hooked here. Frame_ViewOpened repeats the same steps for later views.
            foreach (IView view in SystemInstances.Engine.Frame.GetViews())
            {
                if (view.Panes != null)
                {
                    foreach (Control pane in view.Panes)
                    {
                        // This is an exact type match, so panes of a class derived from
                        // TreeTableView are not hooked.
                        if (typeof(TreeTableView) == pane.GetType())
                        {
                            ((TreeTableView)pane).BeforeEdit -= new TreeTableViewEditEventHandler(TreeTableViewEditEventHandler);
                            ((TreeTableView)pane).BeforeEdit += new TreeTableViewEditEventHandler(TreeTableViewEditEventHandler);
                        }
                    }
                }

                // Only navigator views whose structured view is the device navigator or the POUs
                // navigator get the filter. Other INavigatorControl7 views keep their default
                // add-object behaviour.
                if (view is INavigatorControl7 && ((((INavigatorControl)(INavigatorControl7)view).StructuredViewGuid == GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY) || (((INavigatorControl)(INavigatorControl7)view).StructuredViewGuid == GMProgrammerGuidDefine.GUIDPOUSNAVIGATORFACTORY)))
                {
                    INavigatorControl7 navigatorControl = (INavigatorControl7)view;
                    navigatorControl.AddObjectFilterCallback -= NavigatorAddObjectFilterCallback;
                    INavigatorControl7 navigatorControl1 = (INavigatorControl7)view;
                    navigatorControl1.AddObjectFilterCallback += NavigatorAddObjectFilterCallback;
                }
            }
        }

        void Frame_ViewOpened(object sender, ViewEventArgs e)
        {
            if (e.View.Panes != null)
            {
                foreach (Control pane in e.View.Panes)
                {
                    if (typeof(TreeTableView) == pane.GetType())
                    {
                        ((TreeTableView)pane).BeforeEdit -= new TreeTableViewEditEventHandler(TreeTableViewEditEventHandler);
                        ((TreeTableView)pane).BeforeEdit += new TreeTableViewEditEventHandler(TreeTableViewEditEventHandler);
                    }
                }
            }
            if (e.View is INavigatorControl7 && ((((INavigatorControl)(INavigatorControl7)e.View).StructuredViewGuid == GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY) || (((INavigatorControl)(INavigatorControl7)e.View).StructuredViewGuid == GMProgrammerGuidDefine.GUIDPOUSNAVIGATORFACTORY)))
            {
                INavigatorControl7 navigatorControl = (INavigatorControl7)e.View;
                navigatorControl.AddObjectFilterCallback -= NavigatorAddObjectFilterCallback;
                INavigatorControl7 navigatorControl1 = (INavigatorControl7)e.View;
                navigatorControl1.AddObjectFilterCallback += NavigatorAddObjectFilterCallback;
            }
        }

        /// <summary>
        /// Returns false to block adding objects of the factory's object type. Checks run in order,
        /// and the first one that returns decides; any type none of them rejects is allowed.
        /// </summary>
        private bool NavigatorAddObjectFilterCallback(INavigatorControl control, IObjectFactory objectFactory, object data)
        {
            // On a GM1P device, CAM, GM CAM, CNC and CNC settings objects are blocked before any
            // other check. CNC settings are matched by their full type name string.
            if (GMObjectsHelper.IsGM1PDevice())
            {
                if (typeof(_3S.ElreVia.CAMObject.ICAMObject).IsAssignableFrom(objectFactory.ObjectType))
                {
                    return false;
                }
                else if (typeof(Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMObject).IsAssignableFrom(objectFactory.ObjectType))
                {
                    return false;
                }
                else if (typeof(_3S.ElreVia.CNCEditor.ICNCObject).IsAssignableFrom(objectFactory.ObjectType))
                {
                    return false;
                }
                else if (objectFactory.ObjectType.FullName.Equals("_3S.CoDeSys.CNCEditor.CNCASettings"))
                {
                    return false;
                }
            }

            // Application, alarm group template, task-local GVL and task objects from the task
            // factory namespace are always blocked. Recipe manager and symbol configuration
            // objects depend on the local device version through CheckCanAddObject. External files
            // are blocked only when the selected node is the local device default object;
            // elsewhere they continue to the checks below.
            if (typeof(_3S.ElreVia.ApplicationObject.IApplicationObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                // -- DISABLE Add Application Operation --
                return false;
            }
            else if (typeof(_3S.ElreVia.AlarmConfigurationObjects.IAlarmGroupTemplateObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                // -- DISABLE Add AlarmGroupTemplate Operation --
                return false;
            }
            else if (typeof(_3S.ElreVia.GVLObject.ITasklocalGVLObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                // -- DISABLE Add TasklocalGVL Operation --
                return false;
            }
            else if (typeof(_3S.ElreVia.RecipeManObject.IRecipeManObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                // -- DISABLE Add RecipeMan Operation --
                return CheckCanAddObject(objectFactory);
            }
            else if (typeof(_3S.ElreVia.SymbolConfigObject.ISymbolConfigObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                // -- DISABLE Add SymbolConfig Operation --
                return CheckCanAddObject(objectFactory);
            }
            else if (typeof(_3S.ElreVia.TaskConfig.ITaskObject).IsAssignableFrom(objectFactory.ObjectType) &&
                    objectFactory.Namespace == GMProgrammerGuidDefine.TASKOBJECTFACTORYNAMESPACE)
            {
                // -- DISABLE Add Task Operation --
                return false;
            }
            else if (typeof(_3S.ElreVia.ExternalFileObject.IExternalFileObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                // -- DISABLE Add ExternalFile Operation in Device tab --
                if (GMStructuredViewHelper.CheckDefaultObject(GMStructuredViewHelper.GetSelectedNode(), SpecifiedObject.LocalDevice)) return false;
            }

            if (typeof(_3S.ElreVia.VisualObject.IVisualObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                IMetaObject metaObj = GMObjectsHelper.GetMetaObject(SpecifiedObject.LocalDevice);
                if (metaObj == null || !GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
                {
                    return false;
                }
            }
            // Visual managers are always blocked, as are image pools, unit conversion objects and
            // communication managers further down.
            if (typeof(_3S.ElreVia.VisualObject.IVisualManagerObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                // -- DISABLE Add VisualManager Operation --
                return false;
            }

            // -- DISABLE Add ImagePool Operation --
            if (typeof(_3S.ElreVia.ImagePool.IImagePoolObject).IsAssignableFrom(objectFactory.ObjectType))
                return false;

            // -- DISABLE Add TextList Operation --
            if (typeof(_3S.ElreVia.TextList.ITextListObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                IMetaObject metaObj = GMObjectsHelper.GetMetaObject(SpecifiedObject.LocalDevice);
                if (metaObj == null || !GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
                {
                    return false;
                }
            }

            // -- DISABLE Add UnitConversion Operation --
            if (typeof(_3S.ElreVia.UnitConversionObject.IUnitConversionObject).IsAssignableFrom(objectFactory.ObjectType))
                return false;

            // Axis groups need a passing version check. After that, CanAppendObject on the axis
            // configuration object of the primary project decides.
            if (typeof(_3S.ElreVia.AxisGroupObject.IAxisGroupObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                if (GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
                {
                    int primaryProjectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                    IMetaObject metaObject = GMObjectsHelper.GetMetaObject(primaryProjectHandle, SpecifiedObject.AxisConfiguration);
                    return GMObjectsHelper.CanAppendObject(metaObject);
                }
                else
                {
                    return false;
                }
            }

            // -- DISABLE Add CommunicationManager Operation --
            if (typeof(_3S.ElreVia.CommunicationManager.ICommunicationManagerObject).IsAssignableFrom(objectFactory.ObjectType))
                return false;

            // A handle of -1 is used when there is no primary project, and the library checks
            // below run only when a project is found.
            int projectHandle = (SystemInstances.Engine.Projects.PrimaryProject != null) ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            IProject prj = SystemInstances.Engine.Projects.GetProjectByHandle(projectHandle);

            // A project counts as a library when its lower-cased file name ends with
            // LIBRARYEXTENSION. In a library, CNC, CNC settings, CAM and alarm class objects are
            // blocked.
            if (prj != null && System.IO.Path.GetFileName(prj.Path).ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
            {
                if (typeof(_3S.ElreVia.CNCEditor.ICNCObject).IsAssignableFrom(objectFactory.ObjectType))
                {
                    return false;
                }
                else if (objectFactory.ObjectType.FullName.Equals("_3S.CoDeSys.CNCEditor.CNCASettings"))
                {
                    return false;
                }
                else if (typeof(_3S.ElreVia.CAMObject.ICAMObject).IsAssignableFrom(objectFactory.ObjectType))
                {
                    return false;
                }
                else if (typeof(_3S.ElreVia.AlarmConfigurationObjects.IAlarmClassObject).IsAssignableFrom(objectFactory.ObjectType))
                {
                    return false;
                }
            }

            // GM CAM objects need a local device and a passing version check on every device type,
            // in addition to the GM1P block above.
            if (typeof(Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                int primaryProjectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                IMetaObject metaObj = GMObjectsHelper.GetMetaObject(primaryProjectHandle, SpecifiedObject.LocalDevice);
                if (metaObj == null || !GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
                {
                    return false;
                }
            }

            // Data source objects are always blocked. Any type that reaches the end without being
            // rejected is allowed.
            if (typeof(_3S.ElreVia.DataSourcesObject.IDataSourcesObject).IsAssignableFrom(objectFactory.ObjectType))
            {
                return false;
            }
            return true;
        }

        private bool CheckCanAddObject(IObjectFactory objectFactory)
        {
            if (GMObjectsHelper.GetMetaObject(SpecifiedObject.LocalDevice)?.Object != null)
            {
                if (GMObjectsHelper.GetMetaObject(SpecifiedObject.LocalDevice).Object is IDeviceObject5 tempObject)
                {
                    if (Version.TryParse(tempObject.DeviceIdentificationNoSimulation.Version, out Version version))
                    {
                        // Disable the operation for device versions below 1.2.2.1,
                        // and SymbolConfig also for device version 1.2.3.0
                        if (version < new Version(1, 2, 2, 1)
                            || ((typeof(_3S.ElreVia.SymbolConfigObject.ISymbolConfigObject).IsAssignableFrom(objectFactory.ObjectType)) && version == new Version(1, 2, 3, 0)))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private void TreeTableViewEditEventHandler(object sender, TreeTableViewEditEventArgs e)
        {
            // Only navigator object nodes are checked; other edited values pass untouched. The
            // object is read by project handle and GUID, and Cancel stops the rename when
            // CheckCanReNameObject refuses it.
            if (typeof(INavigatorControlObjectNodeData).IsAssignableFrom(e.Value.GetType()))
            {
                INavigatorControlObjectNodeData nodeData = (INavigatorControlObjectNodeData)e.Value;
                IMetaObject metaObj = SystemInstances.ObjectMgr.GetObjectToRead(nodeData.ProjectHandle, nodeData.ObjectGuid);
                if (!GMCommonUtil.CheckCanReNameObject(metaObj))
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
