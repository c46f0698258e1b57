// Stand-in for the host IDE platform: a project object as a script sees it.
using System;

namespace _3S.ElreVia.ScriptEngine.BasicFunctionality
{
    public interface IScriptObject : IBaseObject<IScriptObject>
    {
        Guid guid { get; }
    }
}
