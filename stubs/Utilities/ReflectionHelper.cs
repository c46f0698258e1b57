// Stand-in for the host IDE platform: tells whether a type or an object implements an interface given by its full name.
using System;
using System.Linq;

namespace _3S.ElreVia.Utilities
{
    public static class ReflectionHelper
    {
        public static bool CheckImplementsInterface(Type type, string stInterfaceName)
        {
            return type != null && (type.FullName == stInterfaceName || type.GetInterfaces().Any(i => i.FullName == stInterfaceName));
        }

        public static bool CheckImplementsInterface(object obj, string stInterfaceName)
        {
            return obj != null && CheckImplementsInterface(obj.GetType(), stInterfaceName);
        }
    }
}
