// Stand-in for the host IDE platform: a script object with the members its extenders added.

namespace _3S.ElreVia.ScriptEngine.BasicFunctionality
{
    public interface IExtendedObject<T> where T : IBaseObject<T>
    {
        T BaseObject { get; }
    }
}
