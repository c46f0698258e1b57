/*
 * Lets a caller reach the TreeGridView that an implementing object exposes.
 */
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// ツリーグリッドビュー向けのインターフェース
    /// </summary>
    public interface ITreeGridView
    {
        TreeGridView TreeGridView { get; }
    }
}
