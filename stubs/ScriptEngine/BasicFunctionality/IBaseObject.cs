// Stand-in for the host IDE platform: an object of the host's script interface that extenders can add to.

namespace _3S.ElreVia.ScriptEngine.BasicFunctionality
{
    public interface IBaseObject<T> where T : IBaseObject<T>
    {
    }
}
