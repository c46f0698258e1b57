// Stand-in for the host IDE platform: evaluates the interval of a cyclic task from its value and unit (t#, ms, us, s).
using System;
using System.Globalization;
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.Host
{
    public class HostTaskChecker : ITaskChecker4
    {
        public bool HasKnownInterval(ITaskObject task)
        {
            return task.KindOf == KindOfTask.Cyclic && !string.IsNullOrEmpty(task.Interval);
        }

        public bool EvaluateTaskInterval(ITaskObject task, out TimeSpan interval, out string stErrorMessage)
        {
            interval = TimeSpan.Zero;
            stErrorMessage = null;
            string stValue = task.Interval.Trim();
            string stUnit = task.IntervalUnit;
            if (stValue.StartsWith("t#", StringComparison.OrdinalIgnoreCase) || stValue.StartsWith("time#", StringComparison.OrdinalIgnoreCase))
            {
                stValue = stValue.Substring(stValue.IndexOf('#') + 1);
                // IEC 61131-3 allows t#1s500ms and the units h, m and ns; here these give the
                // unknown-unit error.
                int nUnit = stValue.IndexOfAny("munsh".ToCharArray());
                if (nUnit > 0)
                {
                    stUnit = stValue.Substring(nUnit);
                    stValue = stValue.Substring(0, nUnit);
                }
            }
            double dTicksPerUnit;
            switch ((stUnit ?? "").ToLowerInvariant())
            {
                case "us": dTicksPerUnit = TimeSpan.TicksPerMillisecond / 1000.0; break;
                case "ms": dTicksPerUnit = TimeSpan.TicksPerMillisecond; break;
                case "s": dTicksPerUnit = TimeSpan.TicksPerSecond; break;
                default: stErrorMessage = "Unknown interval unit: " + stUnit; return false;
            }
            if (!double.TryParse(stValue, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double dValue))
            {
                stErrorMessage = "Invalid interval: " + task.Interval;
                return false;
            }
            interval = TimeSpan.FromTicks((long)Math.Round(dValue * dTicksPerUnit));
            return true;
        }
    }
}
