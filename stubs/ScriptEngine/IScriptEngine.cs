// Stand-in for the host IDE platform: the Python engine a script runs in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace _3S.ElreVia.ScriptEngine
{
    public interface IScriptEngine
    {
        object PrepareType(Type type);

        IList<object> CreatePythonTuple(IEnumerable items);
    }
}
