using System.ComponentModel;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// 折りたたまれた時のイベント引数
    /// </summary>
    public class CollapsedEventArgs : System.EventArgs
    {
        public CollapsedEventArgs(TreeGridNode node)
        {
            Node = node;
        }

        public TreeGridNode Node { get; }
    }

    /// <summary>
    /// 折りたたまれるときのイベント引数
    /// </summary>
    public class CollapsingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Unlike CollapsedEventArgs, these carry the Cancel flag of CancelEventArgs for the node
        /// that is about to collapse.
        /// </summary>
        public CollapsingEventArgs(TreeGridNode node)
        {
            Node = node;
        }

        public TreeGridNode Node { get; }
    }

    /// <summary>
    /// 展開された時のイベント引数
    /// </summary>
    public class ExpandedEventArgs : System.EventArgs
    {
        public ExpandedEventArgs(TreeGridNode node)
        {
            Node = node;
        }

        public TreeGridNode Node { get; }
    }

    /// <summary>
    /// 展開されるときのイベント引数
    /// </summary>
    public class ExpandingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Unlike ExpandedEventArgs, these carry the Cancel flag of CancelEventArgs for the node
        /// that is about to expand.
        /// </summary>
        public ExpandingEventArgs(TreeGridNode node)
        {
            Node = node;
        }

        public TreeGridNode Node { get; }
    }
}
