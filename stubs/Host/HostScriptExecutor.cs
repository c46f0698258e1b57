// Stand-in for the host IDE platform: runs a Python script (--runscript) with IronPython; the script gets "projects" and the objects the registered script drivers give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ScriptEngine;
using IronPython.Hosting;
using IronPython.Runtime;
using IronPython.Runtime.Types;
using Microsoft.Scripting.Hosting;

namespace _3S.ElreVia.Host
{
    public class HostScriptExecutor : IScriptExecutor, IScriptEngine
    {
        private readonly ScriptScope scope;

        private HostScriptExecutor(Microsoft.Scripting.Hosting.ScriptEngine python)
        {
            Python = python;
            scope = python.CreateScope();
        }

        internal Microsoft.Scripting.Hosting.ScriptEngine Python { get; }

        public IScriptEngine Engine => this;

        public static void RunScript(string stPath)
        {
            var executor = new HostScriptExecutor(IronPython.Hosting.Python.CreateEngine());
            executor.ProvideObjectForScript("projects", new HostScriptProjects(executor));
            foreach (IScriptDriver driver in ComponentManager.Singleton.CreateInstances<IScriptDriver>())
            {
                driver.OnDriverLoad(executor);
            }
            executor.Python.ExecuteFile(stPath, executor.scope);
        }

        public void ProvideObjectForScript(string stName, object obj)
        {
            scope.SetVariable(stName, obj);
        }

        public object PrepareType(Type type)
        {
            return DynamicHelpers.GetPythonTypeFromType(type);
        }

        public IList<object> CreatePythonTuple(IEnumerable items)
        {
            return new PythonTuple(items.Cast<object>().ToArray());
        }
    }
}
