/*
 * Editor for the communication Ex unit that wraps a single SerialComPage. The page is created on
 * the first Reload and refreshed by later ones. Pages, Save and Dispose all check for the page
 * first, so calling them before the first Reload does no harm.
 */
namespace Lorvolin.GMProgrammer.GMDigitalIO.SerialCom
{
    using System;

    using _3S.ElreVia.DeviceEditor;

    /// <summary>
    /// 通信Exユニット用のエディタ
    /// </summary>
    internal class ConnectorEditor : IConnectorEditor
    {
        /// <summary>
        /// エディタページ
        /// </summary>
        private SerialComPage serialComPage;

        /// <summary>
        /// コネクターID
        /// </summary>
        public int ConnectorId { get; set; }

        /// <summary>
        /// インストールされているコネクタのコンテナエディタ
        /// </summary>
        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        /// <summary>
        /// プロパティページを表示するか。
        /// </summary>
        public bool HideGenericEditor
        {
            get
            {
                // Always true, so the generic editor is hidden for this connector.
                return true;
            }
        }

        /// <summary>
        /// エディタのページ。
        /// </summary>
        public IEditorPage[] Pages
        {
            get
            {
                // Before the first Reload this is an empty array, not null.
                return this.serialComPage != null ? new IEditorPage[] { this.serialComPage } : new IEditorPage[0];
            }
        }

        /// <summary>
        /// パラメータ編集時に、パラメータの入力フィルター（制御ダイアログに表示するアイテムをカスタマイズするデリゲート）を指定する。
        /// </summary>
        /// <returns></returns>
        public HideParameterDelegate GetParameterFilter()
        {
            // No parameter filter is supplied.
            return null;
        }

        /// <summary>
        /// 現在アイテムに保存されているパラメータを読み込み
        /// </summary>
        public void Reload()
        {
            // The first call only builds the page and hands it this editor through SetEditor. It
            // does not call the page's own Reload, which runs only on later calls.
            if (this.serialComPage == null)
            {
                this.serialComPage = new SerialComPage();
                this.serialComPage.SetEditor(this);
            }
            else
            {
                this.serialComPage.Reload();
            }
        }

        /// <summary>
        /// パラメータ保存
        /// </summary>
        /// <param name="bCommit">強制実行フラグ</param>
        public void Save(bool bCommit)
        {
            // Saving before the first Reload does nothing.
            if (this.serialComPage != null)
            {
                this.serialComPage.Save(bCommit);
            }
        }

        #region IDisposable パターンの実装

        /// <summary>
        /// リソースを破棄する。
        /// </summary>
        public void Dispose()
        {
            this.serialComPage?.Dispose();
        }
        #endregion
    }
}
