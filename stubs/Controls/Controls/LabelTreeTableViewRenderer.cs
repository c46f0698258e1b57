// Stand-in for the host IDE platform: the label cell renderer of a tree table (plain or path text).

namespace _3S.ElreVia.Controls.Controls
{
    public class LabelTreeTableViewRenderer : ITreeTableViewRenderer
    {
        public static ITreeTableViewRenderer PathString { get; } = new LabelTreeTableViewRenderer(true);

        public LabelTreeTableViewRenderer(bool bPathEllipses)
        {
            PathEllipses = bPathEllipses;
        }

        public bool PathEllipses { get; }
    }
}
