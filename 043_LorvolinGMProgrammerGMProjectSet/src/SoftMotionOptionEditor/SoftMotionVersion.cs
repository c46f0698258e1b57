/*
 * Switches the primary project's SoftMotion version option and spreads the change. SetVersion
 * writes the new version, serializes all options into the workspace object, raises the static
 * VersionChanged event with the old and new values, and then forces a clean-all. Because of that
 * order, subscribers already see the new option when they are notified. Nothing happens when no
 * project is open or the version is unchanged.
 */
namespace Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor
{
    using System;

    using Lorvolin.GMProgrammer.GMCommon;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.Core.Options;
    using _3S.ElreVia.Utilities;
    using _3S.ElreVia.WorkspaceObject;

    public static class SoftMotionVersion
    {
        public static event EventHandler<SoftMotionVersionChangeEventArgs> VersionChanged;

        // Version で指定された SoftMotion に切り替えをこころみる。
        // すでに指定された SM であれば何もしない。
        public static void SetVersion(Version vNew)
        {
            Version vSM = GetVersion();

            // Version's == operator compares values, so an equal version returns early; this also
            // keeps SoftMotionVersionChangeEventArgs from throwing on equal old and new values.
            if (vNew == vSM || SystemInstances.Engine.Projects.PrimaryProject == null)
            {
                // Project が開かれていないときには SoftMotion を切り替えても
                // 意味がないので何もしない。
                return;
            }

            OptionHelper.SetSoftMotionVersion(vNew);
            SaveProjectOptions();
            // vSM was read before the option was written, so it holds the old value.
            RaiseVersionChanged(vSM, vNew);
            CleanAll();
        }

        public static Version GetVersion()
        {
            return OptionHelper.GetSoftMotionVersion();
        }

        internal static void RaiseVersionChanged(Version vOld, Version vNew)
        {
            if (VersionChanged == null)
            {
                return;
            }

            // The sender is null because the raising class is static.
            VersionChanged(null, new SoftMotionVersionChangeEventArgs(vOld, vNew));
        }

        internal static void CleanAll()
        {
            if (SystemInstances.Engine.CommandManager is ICommandManager2 cmdMgr)
            {
                // When the manager supports ICommandManager2, the clean-all runs by command GUID;
                // otherwise the command is created and run in batch mode, and nothing runs if
                // creation yields null.
                cmdMgr.ExecuteCommand(APEnvironment.CleanAllCommandTypeGuid, new string[] { "--force" });
            }
            else
            {
                ((ICommand)APEnvironment.CreateCleanAllCommand())?.ExecuteBatch(new string[] { "--force" });
            }
        }

        internal static void SaveProjectOptions()
        {
            int handle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            IObjectManager objMgr = SystemInstances.ObjectMgr;
            // The object taken for modification is always handed back through SetObject in the
            // finally block, even when it is not a workspace object.
            IMetaObject obj = objMgr.GetObjectToModify(handle, GMProgrammerGuidDefine.GUIDWORKSPACEOBJECT);
            try
            {
                if (!(obj.Object is IWorkspaceObject wso))
                {
                    return;
                }

                using (var data = new ChunkedMemoryStream())
                {
                    // The whole option storage is serialized from the empty root, and the stream
                    // is closed before ToArray copies its bytes.
                    SystemInstances.OptionStorage.Save(OptionRoot.Empty, data);
                    data.Close();
                    wso.OptionData = data.ToArray();
                }
            }
            finally
            {
                objMgr.SetObject(obj, true, null);
            }
        }
    }

    public class SoftMotionVersionChangeEventArgs : EventArgs
    {
        public SoftMotionVersionChangeEventArgs(Version vOld, Version vNew)
        {
            if (vOld == vNew)
            {
                throw new ArgumentException();
            }
            Old = vOld;
            New = vNew;
        }

        public Version Old { get; private set; }
        public Version New { get; private set; }
    }
}
