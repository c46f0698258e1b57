// Stand-in for the host IDE platform: the scope of an evaluation in the empty precompile information.
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.Host
{
    public class HostEvaluationContext : IEvaluationContext
    {
    }
}
