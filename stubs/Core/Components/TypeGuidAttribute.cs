// Stand-in for the host IDE platform: the attribute that gives each plug-in class its Guid.
using System;
using System.Linq;

namespace _3S.ElreVia.Core.Components
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
    public class TypeGuidAttribute : Attribute
    {
        public TypeGuidAttribute(string guid)
        {
            Guid = new Guid(guid);
        }

        public Guid Guid { get; }

        public static TypeGuidAttribute FromType(Type type)
        {
            return type?.GetCustomAttributes(typeof(TypeGuidAttribute), false).OfType<TypeGuidAttribute>().FirstOrDefault();
        }

        public static TypeGuidAttribute FromObject(object obj)
        {
            return obj == null ? null : FromType(obj.GetType());
        }
    }
}
