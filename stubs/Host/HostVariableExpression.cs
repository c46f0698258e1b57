// Stand-in for the host IDE platform: a variable access found in an expression; its text is the access path.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostVariableExpression : IExpression
    {
        private readonly string access;

        internal HostVariableExpression(string stAccess)
        {
            access = stAccess;
        }

        public override string ToString()
        {
            return access;
        }
    }
}
