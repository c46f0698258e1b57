// Stand-in for the host IDE platform: asks an object whether its parent and children are allowed, through the CheckRelationships method the object declares (0: allowed); an object that declares none accepts any.
using System.Reflection;

namespace _3S.ElreVia.Core.Objects
{
    public static class ObjectExtensions
    {
        public static int CheckRelationships(this IObject obj, IObject parentObject, params IObject[] childObjects)
        {
            MethodInfo method = obj.GetType().GetMethod("CheckRelationships", new[] { typeof(IObject), typeof(IObject[]) });
            return method == null ? 0 : (int)method.Invoke(obj, new object[] { parentObject, childObjects });
        }
    }
}
