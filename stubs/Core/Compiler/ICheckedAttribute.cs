// Stand-in for the host IDE platform: a compiler attribute whose value the compiler has the plug-in check.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Core.Compiler
{
    public interface ICheckedAttribute : IAttribute
    {
        bool CheckValue(string value, AttributeScope scope, ISignature signature, IVariable variable, out string error);
    }
}
