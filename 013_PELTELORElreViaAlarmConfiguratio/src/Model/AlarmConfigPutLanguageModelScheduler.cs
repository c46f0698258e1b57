using System;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// Puts the language models of alarm configurations on the primary thread, after the change
    /// that asked for it is done. A put that is already scheduled or running takes further requests
    /// with it.
    /// </summary>
    internal static class AlarmConfigPutLanguageModelScheduler
    {
        private static bool s_bLicensingScheduled;

        /// <summary>
        /// The configuration and each of its alarm groups give their language model again; the
        /// alarm groups follow so that their alarm instances are generated too.
        /// </summary>
        internal static void ScheduleAlarmConfigPutLanguageModel(int nProjectHandle, Guid alarmConfigGuid)
        {
            Action put = () =>
            {
                if (!APEnvironment.ObjectMgr.ExistsObject(nProjectHandle, alarmConfigGuid))
                    return;
                IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, alarmConfigGuid);
                if (mo.Object is AlarmConfigurationObject alarmConfig)
                {
                    APEnvironment.LanguageModelMgr.PutLanguageModel(alarmConfig, true);
                    foreach (Guid guid in mo.SubObjectGuids)
                    {
                        if (APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, guid).Object is AlarmGroupObject group)
                            APEnvironment.LanguageModelMgr.PutLanguageModel(group, true);
                    }
                }
            };
            APEnvironment.Engine.InvokeInPrimaryThread(put, new object[0], true);
        }

        /// <summary>
        /// Puts the licensing part of the language model of every alarm configuration of the
        /// primary project, once the library table of the application can be read.
        /// </summary>
        internal static void ScheduleAlarmConfigPutLicensingLanguageModel()
        {
            if (s_bLicensingScheduled)
                return;
            s_bLicensingScheduled = true;
            Action put = () =>
            {
                try
                {
                    IProject project = APEnvironment.Engine.Projects.PrimaryProject;
                    if (project == null)
                        return;
                    foreach (Guid guid in APEnvironment.ObjectMgr.GetAllObjects(project.Handle))
                    {
                        if (APEnvironment.ObjectMgr.GetObjectToRead(project.Handle, guid).Object is AlarmConfigurationObject alarmConfig)
                            APEnvironment.LanguageModelMgr.PutLanguageModel(new AlarmConfigurationSTCodeGenerator(alarmConfig, true, true), true);
                    }
                }
                finally
                {
                    s_bLicensingScheduled = false;
                }
            };
            APEnvironment.Engine.InvokeInPrimaryThread(put, new object[0], true);
        }
    }
}
