/*
 * Hosts a single AnalogPluseIOPage for a connector and forwards the editor lifecycle to it. The
 * page does not exist until the first Reload call, which creates it and hands it this editor.
 * Later Reload calls refresh the existing page instead. Until that first Reload, Pages is an empty
 * array and Save and Dispose do nothing.
 */
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.DeviceEditor;

namespace Lorvolin.GMProgrammer.GMDigitalIO.AnalogPulseIO
{
    /// <summary>
    /// HSC呼び出し
    /// </summary>
    internal class ConnectorEditor : IConnectorEditor
    {
        /// <summary>
        /// AnalogPulseIOページ
        /// </summary>
        private AnalogPluseIOPage hscPage;

        /// <summary>
        /// コネクタID
        /// </summary>
        public int ConnectorId { get; set; }

        /// <summary>
        /// 接続エディタフレーム
        /// </summary>
        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        /// <summary>
        /// エディタ可視？
        /// </summary>
        public bool HideGenericEditor
        {
            get
            {
                // Always true, so the host shows only the custom page in place of its generic
                // parameter editor.
                return true;
            }
        }

        /// <summary>
        /// ページ
        /// </summary>
        public IEditorPage[] Pages
        {
            get
            {
                if (hscPage != null)
                {
                    return new IEditorPage[] { hscPage };
                }
                else
                {
                    return new IEditorPage[0];
                }
            }
        }

        /// <summary>
        /// フィルター呼び出し
        /// </summary>
        /// <returns>nullを返却</returns>
        public HideParameterDelegate GetParameterFilter()
        {
            // A null filter means no parameter is hidden from this editor.
            return null;
        }

        /// <summary>
        /// 再読み込み
        /// </summary>
        public void Reload()
        {
            // The page is built on the first call, so that call is what makes Pages non-empty.
            if (hscPage == null)
            {
                hscPage = new AnalogPluseIOPage();
                // The page gets this editor so it can reach ConnectorId and ConnectorEditorFrame.
                hscPage.SetEditor(this);
            }
            else
            {
                // Repeat calls reuse the same page and only refresh its contents.
                hscPage.Reload();
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="bCommit">OKボタン押下時</param>
        public void Save(bool bCommit)
        {
            if (hscPage != null)
            {
                hscPage.Save(bCommit);
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public void Dispose()
        {
            if (hscPage != null)
            {
                this.hscPage.Dispose();
            }
        }
    }
}
