/*
 * Lets a caller reach the WinForms DataGridView that an implementing object exposes.
 */
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon.Control
{
    /// <summary>
    /// データグリッドビュー向けのインターフェース
    /// </summary>
    public interface IDataGridView
    {
        DataGridView DataGridView { get; }
    }
}
