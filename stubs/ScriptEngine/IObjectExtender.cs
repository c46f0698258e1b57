// Stand-in for the host IDE platform: a plug-in that adds members to the objects a script sees.
using System;
using System.Collections.Generic;
using _3S.ElreVia.ScriptEngine.BasicFunctionality;

namespace _3S.ElreVia.ScriptEngine
{
    public interface IObjectExtender
    {
        IEnumerable<Type> ExtendableTypes { get; }

        IEnumerable<object> GetExtensions<T>(IExtendedObject<T> extendedObject) where T : IBaseObject<T>;
    }
}
