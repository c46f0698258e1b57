// Stand-in for the host IDE platform: finds the variables an IEC expression reads.
using System.Collections.Generic;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.LanguageModelUtilities
{
    public interface IExpressionFinder
    {
        IEnumerable<IExpression> FindVariableAccesses(string stExpression, bool bCompleteAccess);
    }
}
