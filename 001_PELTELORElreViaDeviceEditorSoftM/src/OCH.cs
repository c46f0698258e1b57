using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Online helpers of the drive pages: watches on the variables of a drive's axis instance and
    /// the texts shown for their values.
    /// </summary>
    internal static class OCH
    {
        private static readonly string[] AxisStates =
        {
            "power_off", "errorstop", "stopping", "standstill", "discrete_motion", "continuous_motion", "synchronized_motion", "homing"
        };

        /// <summary>
        /// One watch per variable of the axis instance (named as the drive device) in the drive's
        /// application, with its handler attached; variables the application does not know get no
        /// watch.
        /// </summary>
        public static IEnumerable<IOnlineVarRef> CreateWatches(IEnumerable<Tuple<string, OnlineVarRefEventHandler>> watchDefinitions, ISMDeviceContext smc, string stInstanceName)
        {
            Guid gdApp = smc.GetAppGuid();
            var watches = new List<IOnlineVarRef>();
            if (gdApp == Guid.Empty)
                return watches;
            foreach (var definition in watchDefinitions)
            {
                IVarRef varRef = APEnvironment.LanguageModelMgr.GetVarReference(gdApp, stInstanceName + "." + definition.Item1);
                IOnlineVarRef watch = varRef == null ? null : APEnvironment.OnlineMgr.CreateWatch(varRef);
                if (watch == null)
                    continue;
                watch.Changed += definition.Item2;
                watches.Add(watch);
            }
            return watches;
        }

        public static void SuspendWatches(IEnumerable<IOnlineVarRef> watches)
        {
            foreach (IOnlineVarRef watch in watches)
                watch.SuspendMonitoring();
        }

        public static void ResumeWatches(IEnumerable<IOnlineVarRef> watches)
        {
            foreach (IOnlineVarRef watch in watches)
                watch.ResumeMonitoring();
        }

        public static void ReleaseWatches(IEnumerable<IOnlineVarRef> watches)
        {
            foreach (IOnlineVarRef watch in watches.ToList())
                watch.Release();
        }

        /// <summary>
        /// The text of a watch whose value is valid, else an empty text.
        /// </summary>
        public static Func<IOnlineVarRef, string> StateFilter(Func<IOnlineVarRef, string> toText)
        {
            return varRef => varRef.State == VarRefState.OK && varRef.Value != null ? toText(varRef) : "";
        }

        public static string VarRefValToStr(IOnlineVarRef varRef)
        {
            return Convert.ToString(varRef.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string VarRefValToStrAndHex(IOnlineVarRef varRef)
        {
            long value = Convert.ToInt64(varRef.Value);
            return string.Format("{0} (16#{0:X})", value);
        }

        /// <summary>
        /// The PLCopen state of the axis by name; an unknown state shows its number.
        /// </summary>
        public static string TranslateAxisState(IOnlineVarRef varRef)
        {
            long state = Convert.ToInt64(varRef.Value);
            return state >= 0 && state < AxisStates.Length ? AxisStates[state] : state.ToString();
        }

        public static string TranslateCommunicationState(IOnlineVarRef varRef)
        {
            return VarRefValToStr(varRef);
        }
    }
}
