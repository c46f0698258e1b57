// Stand-in for the host IDE platform: raised when the engine changes state (UI ready, exiting).

namespace _3S.ElreVia.Core
{
    public delegate void EngineStateHandler();
}
