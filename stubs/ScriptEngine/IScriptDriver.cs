// Stand-in for the host IDE platform: a plug-in that hands objects to the scripts the host runs.

namespace _3S.ElreVia.ScriptEngine
{
    public interface IScriptDriver
    {
        void OnDriverLoad(IScriptExecutor executor);
    }
}
