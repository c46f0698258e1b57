// Stand-in for the host IDE platform: a string builder of the host utilities.
using System.Text;

namespace _3S.ElreVia.Utilities
{
    public class LStringBuilder
    {
        private readonly StringBuilder builder;

        public LStringBuilder()
        {
            builder = new StringBuilder();
        }

        public LStringBuilder(int capacity)
        {
            builder = new StringBuilder(capacity);
        }

        public LStringBuilder Append(char c)
        {
            builder.Append(c);
            return this;
        }

        public LStringBuilder Append(string s)
        {
            builder.Append(s);
            return this;
        }

        public int Length => builder.Length;

        public LStringBuilder AppendLine(string s)
        {
            builder.AppendLine(s);
            return this;
        }

        public override string ToString()
        {
            return builder.ToString();
        }

        public LStringBuilder AppendFormat(string format, params object[] args) { builder.AppendFormat(format, args); return this; }
    }
}
