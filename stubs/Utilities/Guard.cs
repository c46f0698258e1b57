// Stand-in for the host IDE platform: argument checks.
using System;

namespace _3S.ElreVia.Utilities
{
    public static class Guard
    {
        public static void NotNull(object value, string stName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(stName);
            }
        }
    }
}
