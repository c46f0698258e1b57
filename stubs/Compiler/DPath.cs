// Stand-in for the host IDE platform: a namespace path that qualifies a name, written as its parts each followed by a dot ("" for none).

namespace _3S.ElreVia.Compiler
{
    public class DPath
    {
        private readonly string[] parts;

        public DPath(params string[] parts)
        {
            this.parts = parts ?? new string[0];
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            foreach (string stPart in parts)
            {
                if (!string.IsNullOrEmpty(stPart))
                {
                    sb.Append(stPart).Append('.');
                }
            }
            return sb.ToString();
        }
    }
}
