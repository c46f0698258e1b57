/*
 * Edits an HSC connector through a single HSCPage that is created lazily on the first Reload call.
 * Pages, Save and Dispose all act on that page, and until it exists they do nothing or return an
 * empty array. Reload must therefore run before the editor shows or saves anything.
 * HideGenericEditor is always true, and GetParameterFilter always returns null.
 */
using System;
using _3S.ElreVia.DeviceEditor;

namespace Lorvolin.GMProgrammer.GMMainUnit.HSC
{
    /// <summary>
    /// HSCのエディタ
    /// </summary>
    class ConnectorEditor : IConnectorEditor, IDisposable
    {
        #region プロパティ

        /// <summary>
        /// IConnectorEditor メンバ
        /// </summary>
        public int ConnectorId
        {
            get;
            set;
        }

        /// <summary>
        /// IConnectorEditor メンバ
        /// </summary>
        public IConnectorEditorFrame ConnectorEditorFrame
        {
            get;
            set;
        }

        /// <summary>
        /// IConnectorEditor メンバ
        /// </summary>
        public bool HideGenericEditor
        {
            get { return true; }
        }

        /// <summary>
        /// IConnectorEditor メンバ
        /// </summary>
        public IEditorPage[] Pages
        {
            get
            {
                // A new array is built on each call, and before the first Reload it holds no
                // pages.
                if (this.hscPage != null)
                {
                    return new IEditorPage[] { this.hscPage };
                }
                else
                {
                    return new IEditorPage[0];
                }
            }
        }

        #endregion

        #region メンバ関数

        /// <summary>
        /// IConnectorEditor メンバ
        /// </summary>
        public HideParameterDelegate GetParameterFilter()
        {
            return null;
        }

        /// <summary>
        /// IConnectorEditor メンバ
        /// </summary>
        public void Reload()
        {
            // The first call creates the page and passes it this editor, and every later call only
            // reloads that same page.
            if (this.hscPage == null)
            {
                this.hscPage = new HSCPage();
                this.hscPage.SetEditor(this);
            }
            else
            {
                this.hscPage.Reload();
            }
        }

        /// <summary>
        /// IConnectorEditor メンバ
        /// </summary>
        public void Save(bool bCommit)
        {
            // Without a page there is nothing to save, so a Save before Reload is silently
            // ignored.
            if (this.hscPage != null)
            {
                this.hscPage.Save(bCommit);
            }
        }

        /// <summary>
        /// IDisposable メンバ
        /// </summary>
        public void Dispose()
        {
            if (this.hscPage != null)
            {
                this.hscPage.Dispose();
            }
        }

        #endregion

        #region メンバ変数

        /// <summary> エディタのページ </summary>
        private HSCPage hscPage;

        #endregion
    }
}
