// Stand-in for the host IDE platform: the state of a watched variable.

namespace _3S.ElreVia.Core.Online
{
    public enum VarRefState
    {
        Ok,
        OK = Ok,
        Valid = Ok,
    }
}
