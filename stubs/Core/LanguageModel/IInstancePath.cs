// Stand-in for the host IDE platform: where an instance of a function block lives in an application.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IInstancePath
    {
        string InstancePath { get; }
    }
}
