// Stand-in for the host IDE platform: runs a script; the drivers give it their objects as globals.

namespace _3S.ElreVia.ScriptEngine
{
    public interface IScriptExecutor
    {
        IScriptEngine Engine { get; }

        void ProvideObjectForScript(string stName, object obj);
    }
}
