// Stand-in for the host IDE platform: a variable of a signature.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IVariable
    {
        string OrgName { get; }
        bool HasAttribute(string stAttribute);
        bool HasFlag(VarFlag flag);
        bool GetFlag(VarFlag flag);
        IType Type { get; }
        string Comment { get; }

        IExpression Initial { get; }

        string GetAttributeValue(string stAttribute);
    }
}
