// Stand-in for the host IDE platform: console handle calls; on this OS the process already has its console, so they are plain.
using System;
using Microsoft.Win32.SafeHandles;

namespace _3S.ElreVia.PInvoke
{
    public static class Kernel32
    {
        public static SafeFileHandle GetStdHandle(StdHandleType type)
        {
            return new SafeFileHandle(new IntPtr(-10 - (int)type), false);
        }

        public static bool AttachConsole(int processId)
        {
            return true;
        }

        public static bool AllocConsole()
        {
            return true;
        }

        public static bool SetStdHandle(StdHandleType type, SafeFileHandle handle)
        {
            return !handle.IsInvalid;
        }
    }
}
