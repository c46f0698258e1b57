namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// Tree状態を表す列挙型
    /// </summary>
    public enum CtrNode
    {
        /// <summary>
        /// 展開
        /// </summary>
        Expand,

        /// <summary>
        /// 折り畳み
        /// </summary>
        Collapse,
        Expanded = Expand,
        Collapsed = Collapse
    }

    /// <summary>
    /// 折りたたまれた時のイベントハンドラ
    /// </summary>
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);

    /// <summary>
    /// 折りたたまれるときのイベントハンドラ
    /// </summary>
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);

    /// <summary>
    /// 展開された時のイベントハンドラ
    /// </summary>
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);

    /// <summary>
    /// 展開されるときのイベントハンドラ
    /// </summary>
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);
}
