// Stand-in for the host IDE platform: a plug-in told when its dependencies have been injected.

namespace _3S.ElreVia.Core.ComponentModel
{
    public interface IDependencyInjectable
    {
        void InjectionComplete();
    }
}
