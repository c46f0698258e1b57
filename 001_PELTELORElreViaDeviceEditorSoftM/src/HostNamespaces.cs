// Host namespaces that files of this part name in using directives without using a type of them.
namespace _3S.ElreVia.Core.Application
{
}

namespace _3S.ElreVia.Core.Language
{
}

namespace _3S.ElreVia.Core.Metrics
{
}
