// Stand-in for the host IDE platform: the component manager the program creates; creating it sets ComponentManager.Singleton.

namespace _3S.ElreVia.Core.Components
{
    public class ComponentManager5 : ComponentManager
    {
    }
}
