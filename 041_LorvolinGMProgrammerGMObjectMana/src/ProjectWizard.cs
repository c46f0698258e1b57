/*
 * Builds a new project in a fixed order: create the project, confirm an overwrite, and ask
 * WizardForm for a device and a programming language. It then adds the device, finds its single
 * PLC logic object and finds or creates an Application under it. Under the Application it ensures
 * a GVL, a fresh library manager, MC_PRG, and a task configuration with three folders and a
 * default motion task. Finally it adds a trace and default settings for two Ethernet ports.
 * Navigator tree updates are paused during the build, and any failure becomes a warning and a null
 * result.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.GVLObject;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.PlcLogicObject;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.TaskConfig;

using Lorvolin.GMProgrammer.GMCommon;

using Resources = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;
using static Lorvolin.GMProgrammer.GMCommon.GMProgrammerDefine;
using static Lorvolin.GMProgrammer.GMCommon.GMObjectsHelper;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// ProjectWizardクラス
    /// UserFormからプロジェクト情報を取得して、構築する。
    /// </summary>
    [TypeGuid("{CC75E2D3-EB0D-478E-9D15-3F587441191A}")]
    public class ProjectWizard : IProjectWizard
    {
        /// <summary>
        /// プロジェクトを生成する
        /// </summary>
        /// <param name="stProjectName">プロジェクト名</param>
        /// <param name="stProjectLocation">プロジェクト生成場所</param>
        public IProject Execute(string stProjectName, string stProjectLocation)
        {
            // The checks throw rather than return, so an empty name or location reaches the catch
            // block and is shown as a warning.
            try
            {
                // プロジェクト名のチェック
                if ((stProjectName == string.Empty) || (stProjectName == null))
                {
                    throw new Exception("Project name can not be empty.");
                }

                // 生成場所のチェック
                if ((stProjectLocation == string.Empty) || (stProjectLocation == null))
                {
                    throw new Exception("Project location is not valid.");
                }

                // 新規Project作成
                IProject project = SystemInstances.Engine.Projects.CreateProject(stProjectLocation, stProjectName,
                                                                                         ProjectAttributes.Primary, ProjectAttributes.ProvidesLanguageModel);
                // A null project is turned into an exception so it takes the shared
                // warning-and-null path.
                if (project == null)
                {
                    throw new Exception("Creating project failed.");
                }

                // 同名のプロジェクトがあるかチェック
                if (File.Exists(project.Path))
                {
                    // The existence check uses the path CreateProject assigned. Declining the
                    // prompt, whose default is No, closes the new project and returns null.
                    if (SystemInstances.Engine.MessageService.Prompt(
                        Resources.MSG_PROMPT_PROJECT_EXIST,
                        PromptChoice.YesNo,
                        PromptResult.No) != PromptResult.Yes)
                    {
                        project.Close();
                        return null;
                    }
                }
                
                // Navigator更新を止める
                NavigatorBeginUpdate();

                // LanguageModel取得
                ILMServiceProvider serviceProvider =
                        ComponentManager.Singleton.CreateInstance<ILMServiceProvider>(GMProgrammerGuidDefine.GUIDSERVICEPROVIDER);
                // Unicode identifiers are switched on in the compile options before any object is
                // added. If the service provider cannot be obtained, the build stops.
                if (serviceProvider != null)
                {
                    serviceProvider.ConfigurationService.CompileOptions.UnicodeIdentifiers = true;
                }
                else
                {
                    throw new Exception("Creating LMServiceProvider failed.");
                }

                // ユーザフォームより、生成引数を取り出す。
                WizardForm frm = FormReady();
                // A cancelled or incomplete dialog closes the project created above before
                // returning null.
                if (frm == null)
                {
                    project.Close();
                    return null;
                }

                // Device生成
                Guid deviceGuid = Guid.Empty;
                // Per the inline notes, Guid.Empty is the parent GUID and "Device" the object
                // name, with the chosen description's identification; the new object's GUID comes
                // back in deviceGuid.
                bool ret = GMCommonUtil.AddNewDevice(
                    project.Handle, // ILib2データへのインターフェイス
                    Guid.Empty, // 生成先のGuid
                    frm.DeviceDescription.DeviceIdentification, // Device情報
                    "Device", // 生成するObject名前
                    out deviceGuid); // 生成したObject Guid
                if (!ret)
                {
                    throw new Exception("Creating device failed.");
                }

                // Plc Logic取得
                Guid plcLogicGuid = Guid.Empty;
                // The device must have exactly one PLC logic child. The loop keeps the first
                // match, throws on a second, and the check below throws on none. IsAssignableFrom
                // lets any type implementing IPlcLogicObject match.
                foreach (Guid guid in SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, deviceGuid).SubObjectGuids)
                {
                    if (typeof(IPlcLogicObject).IsAssignableFrom(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid).ObjectType))
                    {
                        if (plcLogicGuid != Guid.Empty)
                        {
                            throw new Exception("Two or more Plc Logic exist in the project.");
                        }
                        else
                        {
                            plcLogicGuid = guid;
                        }
                    }
                }
                if (plcLogicGuid == Guid.Empty)
                {
                    throw new Exception("No Plc Logic exist in the project.");
                }

                // Application 生成
                Guid applicationGuid = Guid.Empty;
                // Same single-match scan for an Application under the PLC logic. Unlike the PLC
                // logic, a missing Application is created rather than treated as an error.
                foreach (Guid guid in SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, plcLogicGuid).SubObjectGuids)
                {
                    if (typeof(IApplicationObject).IsAssignableFrom(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid).ObjectType))
                    {
                        if (applicationGuid != Guid.Empty)
                        {
                            throw new Exception("Two or more Applications exist in the project.");
                        }
                        else
                        {
                            applicationGuid = guid;
                        }
                    }
                }
                if (applicationGuid == Guid.Empty)
                {
                    // The Application is built through the component manager from a GUID constant.
                    // It is then added under the PLC logic with a new random GUID.
                    IObject obj = ComponentManager.Singleton.CreateInstance<_3S.ElreVia.Core.Objects.IObject>(GMProgrammerGuidDefine.GUIDAPPLICATIONOBJECT);
                    // Position -1 is passed here, as in each AddObject call in this method. An
                    // empty returned GUID means the add failed.
                    applicationGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, plcLogicGuid, Guid.NewGuid(), obj, "Application", -1);
                    if (applicationGuid == Guid.Empty)
                    {
                        throw new Exception("Creating Application failed.");
                    }
                }

                // プロジェクトにActive Application情報を設定する。
                project.ActiveApplication = applicationGuid;

                // GVL生成
                Guid gvlGuid = Guid.Empty;
                // Only a GVL-typed child named exactly "GVL" counts. GVLs with other names neither
                // prevent creation nor trigger the duplicate error.
                foreach (Guid guid in SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, applicationGuid).SubObjectGuids)
                {
                    IMetaObjectStub obj = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid);
                    if ((obj.Name == "GVL") && (typeof(IGVLObject).IsAssignableFrom(obj.ObjectType)))
                    {
                        if (gvlGuid != Guid.Empty)
                        {
                            throw new Exception("Two or more GVLs exist in the project.");
                        }
                        else
                        {
                            gvlGuid = guid;
                        }
                    }
                }
                if (gvlGuid == Guid.Empty)
                {
                    // The new GVL is given the text of an empty VAR_GLOBAL block.
                    ret = GMCommonUtil.CreateGVLObject(project,
                        "GVL",
                        out gvlGuid,
                        "VAR_GLOBAL\nEND_VAR;");
                    if (!ret)
                    {
                        throw new Exception("Creating GVL failed.");
                    }
                }

                // Library Manager生成
                Guid libManagerGuid = Guid.Empty;
                //既存のLibrary Managerを削除する
                foreach (Guid guid in SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, applicationGuid).SubObjectGuids)
                {
                    // Every existing library manager under the Application is removed, so earlier
                    // ones do not remain next to the one added below.
                    if (typeof(ILibManObject).IsAssignableFrom(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid).ObjectType))
                    {
                        SystemInstances.ObjectMgr.RemoveObject(project.Handle, guid);
                    }
                }

                // Library Managerを生成する
                ILibManObject libManager = ComponentManager.Singleton.CreateInstance<ILibManObject>(GMProgrammerGuidDefine.GUIDLIBMANOBJECT);
                // The fresh library manager comes from its component GUID and is added under the
                // Application as "LibraryManager". An empty GUID means the add failed.
                libManagerGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, applicationGuid, Guid.NewGuid(), libManager, "LibraryManager", -1);
                if (libManagerGuid == Guid.Empty)
                {
                    throw new Exception("Creating Library Manager failed.");
                }

                // MC_PRG生成
                Guid mcPrgGuid = Guid.Empty;
                foreach (Guid guid in SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, applicationGuid).SubObjectGuids)
                {
                    IMetaObjectStub obj = SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid);
                    if ((obj.Name == "MC_PRG") && (typeof(IPOUObject).IsAssignableFrom(obj.ObjectType)))
                    {
                        if (mcPrgGuid != Guid.Empty)
                        {
                            throw new Exception("Two or more MC_PRGs exist in the project.");
                        }
                        else
                        {
                            mcPrgGuid = guid;
                        }
                    }
                }
                if (mcPrgGuid == Guid.Empty)
                {
                    // When MC_PRG is missing, it is created with a new implementation object from
                    // the language factory chosen in the dialog. It also gets a declaration
                    // template holding a {0} placeholder.
                    ret = GMCommonUtil.CreatePOUObject(project,
                        frm.ImplementationObjectFactory.Create(),
                        "MC_PRG",
                        out mcPrgGuid,
                        "PROGRAM {0}\nVAR\nEND_VAR",
                        "");
                    if (!ret)
                    {
                        throw new Exception("Creating MC_PRG failed.");
                    }
                }

                // Task Configuration生成
                Guid taskConfigGuid = Guid.Empty;
                foreach (Guid guid in SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, applicationGuid).SubObjectGuids)
                {
                    // Task configuration uses the single-match rule with no name condition, so two
                    // of any name stop the build.
                    if (typeof(ITaskConfigObject).IsAssignableFrom(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, guid).ObjectType))
                    {
                        if (taskConfigGuid != Guid.Empty)
                        {
                            throw new Exception("Two or more Task Configurations exist in the project.");
                        }
                        else
                        {
                            taskConfigGuid = guid;
                        }
                    }
                }
                if (taskConfigGuid == Guid.Empty)
                {
                    IObject obj = ComponentManager.Singleton.CreateInstance<_3S.ElreVia.Core.Objects.IObject>(GMProgrammerGuidDefine.GUIDTASKCONFIGOBJECT);
                    taskConfigGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, applicationGuid, Guid.NewGuid(), obj, "Task Configuration", -1);
                    if (taskConfigGuid == Guid.Empty)
                    {
                        throw new Exception("Creating Task Configuration failed.");
                    }

                    // TaskConfigオブジェクト生成時に, FactoryにObjectCreated通知を呼ばせる
                    IObjectFactory objectFactory = SystemInstances.ObjectMgr.ObjectFactoryManager.GetFactory(GMProgrammerGuidDefine.GUIDTASKCONFIGOBJECTFACTORY);
                    // This notification runs only when the task configuration was added here, not
                    // when an existing one was found.
                    objectFactory.ObjectCreated(project.Handle, taskConfigGuid);
                }

                // タスク管理用フォルダを追加
                Guid motionConfigFolderGuid = Guid.Empty;
                // Three folders are added under the task configuration. Each step fails if
                // CreateFolder returns false or gives an empty GUID. The motion folder receives
                // the default task below.
                if (!GMCommonUtil.CreateFolder(project.Handle, taskConfigGuid,
                    "1_Motion", out motionConfigFolderGuid) || motionConfigFolderGuid == Guid.Empty)
                {
                    throw new Exception("Creating Motion Folder failed.");
                }
                Guid userConfigFolderGuid = Guid.Empty;
                if (!GMCommonUtil.CreateFolder(project.Handle, taskConfigGuid,
                    "2_User", out userConfigFolderGuid) || userConfigFolderGuid == Guid.Empty)
                {
                    throw new Exception("Creating User Folder failed.");
                }
                Guid systemConfigFolderGuid = Guid.Empty;
                if (!GMCommonUtil.CreateFolder(project.Handle, taskConfigGuid,
                    "3_System", out systemConfigFolderGuid) || systemConfigFolderGuid == Guid.Empty)
                {
                    throw new Exception("Creating System Folder failed.");
                }


                // Struct View loading
                IStructuredView structuredView = SystemInstances.ObjectMgr.GetStructuredView(project.Handle, GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
                // The device navigator's structured view is needed later to move the motion task
                // node into its folder.
                if (structuredView == null)
                {
                    throw new Exception("Loading Struct View failed.");
                }

                // Checking Motion Task
                var motionTaskDefault = TaskDefault.TASK1ONLY;
                // Four device types get ALLTASK as the default and all others keep TASK1ONLY. For
                // example, Type_2ax_S yields ALLTASK.
                if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.Type_1hxxx || GMObjectsHelper.DeviceType == SpecifiedDeviceType.Type_2ax_L || GMObjectsHelper.DeviceType == SpecifiedDeviceType.Type_2ax_S || GMObjectsHelper.DeviceType == SpecifiedDeviceType.Type_11hxxx)
                {
                    motionTaskDefault = TaskDefault.ALLTASK;
                }
                Guid motionTaskGuid = Guid.Empty;
                // The default task is first created directly under the task configuration and only
                // then moved into the 1_Motion folder.
                if (!GMCommonUtil.CreateDefaultTask(project.Handle, taskConfigGuid,
                        motionTaskDefault, out motionTaskGuid) || motionTaskGuid == Guid.Empty)
                {
                    throw new Exception("Creating Motion Task failed.");
                }

                // Moving motion task
                ISVNode motionFolderNode = structuredView.GetNode(motionConfigFolderGuid);
                ISVNode motionTaskNode = structuredView.GetNode(motionTaskGuid);
                // Both nodes must be found in the view. The move then puts the task under the
                // motion folder with index -1.
                if (motionFolderNode == null || motionTaskNode == null)
                {
                    throw new Exception("Loading Node failed.");
                }
                else
                {
                    motionTaskNode.MoveObject(motionFolderNode, -1);
                }
                //タスクフォルダの展開
                GMCommonUtil.ExpandFolder(motionConfigFolderGuid);
                // Expanding the folder and then the task keeps the new motion task visible in the
                // navigator.
                GMCommonUtil.ExpandFolder(motionTaskGuid);

                // Trace生成
                Guid traceGuid = Guid.Empty;
                // The trace is created without first searching for an existing one, unlike the GVL
                // or MC_PRG.
                if (!GMCommonUtil.CreateTraceObject(project, "Trace", out traceGuid) || traceGuid == Guid.Empty)
                {
                    throw new Exception("Creating Trace failed.");
                }

                // EthernetのパラメータLANPort1情報をデフォルトに設定
                bool bRes = GMCommonUtil.SetEthernetParameter(project.Handle, deviceGuid,
                       "LANPort1", "eth0", GMProgrammerDefine.LANPORT1IPADDRESS,
                        GMProgrammerDefine.LANPORT1SUBNETMASK, GMProgrammerDefine.LANPORT1GATEWAYADDRESS);

                // LANPort1 is bound to eth0 with the address, mask and gateway constants from
                // GMProgrammerDefine. A false result stops the build.
                if (!bRes)
                {
                    throw new Exception("Setting parameter of LANPort1 failed.");
                }

                // EthernetのパラメータLANPort2情報をデフォルトに設定
                bool bRes2 = GMCommonUtil.SetEthernetParameter(project.Handle, deviceGuid,
                     "LANPort2", "eth1", GMProgrammerDefine.LANPORT2IPADDRESS,
                      GMProgrammerDefine.LANPORT2SUBNETMASK, GMProgrammerDefine.LANPORT2GATEWAYADDRESS);
                // LANPort2 follows the same pattern with eth1 and its own set of constants.
                if (!bRes2)
                {
                    throw new Exception("Setting parameter of LANPort2 failed.");
                }

                // プロジェクト生成時に、UNDOスタックをクリアする。
                SystemInstances.ObjectMgr.GetUndoManager(project.Handle).Clear();

                return project;
            }
            catch (Exception e)
            {
                // Every failure ends here, including the checks thrown above. A non-empty message
                // is shown as a warning and null is returned.
                if (e.Message != string.Empty)
                    SystemInstances.Engine.MessageService.Warning(e.Message);
                return null;
            }
            finally
            {
                // This runs on every exit from the try block, including returns and exceptions
                // that happen before NavigatorBeginUpdate was reached.
                NavigatorEndUpdate();
            }
        }

        /// <summary>
        /// ユーザフォームを表示
        /// </summary>
        /// <returns>ユーザ入力情報</returns>
        private WizardForm FormReady()
        {
            // ユーザフォームを表示して、ユーザ入力情報を取得
            WizardForm frm = new WizardForm();
            // The dialog is modal over the frame form, and any result other than OK counts as a
            // cancel.
            if (frm.ShowDialog(SystemInstances.FrameForm) != System.Windows.Forms.DialogResult.OK)
                return null;

            // 選択された Device情報をチェック。
            if (frm.DeviceDescription == null)
                return null;

            // Program言語情報をチェック
            if (frm.ImplementationObjectFactory == null)
                return null;

            // Execute relies on both checks above. It reads DeviceDescription.DeviceIdentification
            // and calls ImplementationObjectFactory.Create() without checking them again.
            return frm;
        }

        /// <summary>
        /// Navigator更新を止める
        /// </summary>
        private void NavigatorBeginUpdate()
        {
            // Every view from the device navigator factory is visited, because GetViews may return
            // several.
            IView[] views = SystemInstances.Engine.Frame.GetViews(GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
            foreach (IView view in views)
            {
                foreach (Control ctrl in view.Panes)
                {
                    // The exact-type comparison skips panes whose type only derives from
                    // TreeTableView, so only exact instances are paused.
                    if (typeof(TreeTableView) == ctrl.GetType())
                    {
                        ((TreeTableView)ctrl).BeginUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Navigator更新を再開する
        /// </summary>
        private void NavigatorEndUpdate()
        {
            // Mirrors NavigatorBeginUpdate with the same exact-type test. If the views have not
            // changed in between, the same panes are resumed.
            IView[] views = SystemInstances.Engine.Frame.GetViews(GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
            foreach (IView view in views)
            {
                foreach (Control ctrl in view.Panes)
                {
                    if (typeof(TreeTableView) == ctrl.GetType())
                    {
                        ((TreeTableView)ctrl).EndUpdate();
                    }
                }
            }
        }
    }
}
