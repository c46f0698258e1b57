/*
 * Holds shared enumerations and a device description record, nested in the static
 * GMProgrammerDefine class.
 */
using System.Collections.Generic;
using Lorvolin;


namespace Lorvolin.GMProgrammer.GMCommon
{
    public static partial class GMProgrammerDefine
    {
        /// <summary>
        /// No member is 0, so a default-initialized value matches no named timing.
        /// </summary>
        public enum SourceDownloadTiming
        {
            ImplicitlyAtDownload = 1,
            PromptAtDownload = 2,
            ImplicitlyAtCreatingBootproject = 3,
            OnlyOnDemand = 4,
            ImplitBootAppAndDownload = 5
        }

        public enum TaskDefault
        {
            Motion_RTEX = 0,
            Motion_ECAT = 1,
            User = 2,
            System = 3,
            /// <summary>
            /// Unassigned members count on from System = 3, so TaskMotion is 4 and ALLTASK is 11.
            /// </summary>
            TaskMotion,
            TaskTask,
            TASK_DEFAULT_TASK,
            TASK_DEFAULT_MASTERTASK,
            TASK_DEFAULT_HP_MASTERTASK,
            TASK_DEFAULT_SLAVETASK,
            TASK1ONLY,
            ALLTASK,
            /// <summary>
            /// Aliases carry User's 2 and System's 3, so they compare equal.
            /// </summary>
            TaskUser = User,
            TaskSystem = System
        };

        public enum EditorImplementation
        {
            NON = 0,
            ST,     // == 1
            NWL,    // == 2
            CFC,    // == 3
            None = NON,
            /// <summary>
            /// SMART shares NWL's value of 2.
            /// </summary>
            SMART = NWL
        }

        public class GMDeviceInfo
        {
            public string DeviceId { set; get; }
            public string DeviceName { set; get; }
            /// <summary>
            /// Null until a caller assigns a list.
            /// </summary>
            public List<string> DeviceVersion { set; get; }
        }
    }
}
