// Stand-in for the host IDE platform: finds the variables an IEC expression reads by scanning it: an
// identifier, with its component accesses when asked, that is not called as a function.
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{5D7B2E94-1C60-4A3F-8E2B-6F09A4D7C318}")]
    public class HostExpressionFinder : IExpressionFinder
    {
        public IEnumerable<IExpression> FindVariableAccesses(string stExpression, bool bCompleteAccess)
        {
            var tokens = new List<HostToken>();
            var scanner = new HostScanner(stExpression);
            for (scanner.GetNext(out IToken token); ((HostToken)token).Text.Length > 0; scanner.GetNext(out token))
            {
                tokens.Add((HostToken)token);
            }
            var accesses = new List<IExpression>();
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].Type != TokenType.Identifier || (i > 0 && tokens[i - 1].Text == "."))
                {
                    continue;
                }
                string access = tokens[i].Text;
                int next = i + 1;
                while (bCompleteAccess && next + 1 < tokens.Count && tokens[next].Text == "." && tokens[next + 1].Type == TokenType.Identifier)
                {
                    access += "." + tokens[next + 1].Text;
                    next += 2;
                }
                if (next >= tokens.Count || tokens[next].Text != "(")
                {
                    accesses.Add(new HostVariableExpression(access));
                }
            }
            return accesses;
        }
    }
}
