// Stand-in for the host IDE platform: a script object that is a node of a project's tree.

namespace _3S.ElreVia.ScriptEngine.BasicFunctionality
{
    public interface IScriptTreeObject : IScriptObject
    {
        int handle { get; }
    }
}
