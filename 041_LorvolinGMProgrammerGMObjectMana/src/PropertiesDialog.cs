/*
 * Modal properties dialog for one project object. The caller supplies the object with SetObject
 * and builds the view with Reload. Reload runs Initialize, which fills the title and the common
 * tab, then rebuilds the extra tabs from properties editor views allowed for the SpecifiedObject,
 * keeping each view in editors. Reload and Save pass through to every editor in that list.
 * metaObject caches either a read-only or a modifiable copy of the object and is shared by the
 * editors through GetObjectToRead and GetObjectToModify. OK renames the object if its name
 * changed, and Apply saves with commit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.Core.Views;
using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.Refactoring;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
	/// <summary>
	/// オブジェクトプロパティダイアログ
	/// </summary>
	public class PropertiesDialog : Form, IEditor, IModalEditorView
    {
        #region フィールド

        /// <summary>
        /// 横間隔
        /// </summary>
        private static readonly int HORZMARGIN = 16;
        /// <summary>
        /// 縦間隔
        /// </summary>
        private static readonly int VERTMARGIN = 16;

        /// <summary>
        /// Objectのguid
        /// </summary>
        private Guid objectGuid;
        /// <summary>
        /// Project情報
        /// </summary>
        private int nProjectHandle;
        /// <summary>
        /// IMetaObject対象情報
        /// </summary>
        private IMetaObject metaObject;
        /// <summary>
        /// フォーム名
        /// </summary>
        private string strOriginalText;
        /// <summary>
        /// 指定オブジェクト情報
        /// </summary>
        private SpecifiedObject speciFiedObject;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Panel _buttonPanel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage _commonTabPage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox _iconPictureBox;
        private System.Windows.Forms.TextBox _nameTextBox;
        private System.Windows.Forms.TextBox _fullNameTextBox;
        private System.Windows.Forms.Label _fullNameLabel;
        private System.Windows.Forms.Label _openWithLabel;
        private System.Windows.Forms.TextBox _openWithTextBox;
        private System.Windows.Forms.Label _objectTypeLabel;
        private System.Windows.Forms.TextBox _objectTypeTextBox;

        /// <summary>
        /// プロパティ情報
        /// </summary>
        private List<IEditor> editors = new List<IEditor>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion フィールド

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="specified"></param>
        public PropertiesDialog(SpecifiedObject specified)
        {
            // The title is captured after InitializeComponent has applied resources, so Initialize
            // can prefix the localized title to the object's full name.
            InitializeComponent();
            this.speciFiedObject = specified;
            this.strOriginalText = this.Text;
        }
        #endregion コンストラクタ

        #region プロパティ

        /// <summary>
        /// プロジェクト処理情報
        /// </summary>
		public int ProjectHandle
		{
			get { return nProjectHandle; }
        }

        /// <summary>
        /// オブジェクトguid情報
        /// </summary>
		public Guid ObjectGuid
		{
			get { return objectGuid; }
        }

        /// <summary>
        /// フォーム情報
        /// </summary>
        public Form Form
        {
            get { return this; }
        }


        /// <summary>
        /// Editor情報
        /// </summary>
        public IEditor Editor
        {
            get { return this;  }
        }

        /// <summary>
        /// 読み込む対象のObjectを取得
        /// </summary>
        /// <returns></returns>
        public IMetaObject GetObjectToRead()
		{
			// The cache is cleared by SetObject, Reload and Save; if GetObjectToModify ran first,
			// this returns the modifiable copy.
			if (metaObject == null)
				metaObject = APEnvironment.ObjectMgr.GetObjectToRead(nProjectHandle, objectGuid);
            return metaObject;
		}
        #endregion プロパティ

        #region メソッド
        /// <summary>
        /// 変更を識別可能な Object を返します。
        /// </summary>
        /// <returns></returns>
        public IMetaObject GetObjectToModify()
        {
            try
            {
                // A cached read-only copy is replaced by a modifiable one, while a cached
                // modifiable copy is reused; UpdateControlStates then refreshes the Apply button.
                // Any exception yields null.
                if (metaObject == null || !metaObject.IsToModify)
                    metaObject = APEnvironment.ObjectMgr.GetObjectToModify(nProjectHandle, objectGuid);
		        UpdateControlStates();
                return metaObject;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// オブジェクト情報を再読み込みします．
        /// </summary>
        public void Reload()
		{
			// The cache is cleared so the object is fetched again. Initialize replaces editors
			// with newly created views before each of them reloads.
			metaObject = null;
			Initialize();
			editors.ForEach(editor => editor.Reload());
		}

        /// <summary>
        /// オブジェクト登録処理
        /// </summary>
        /// <param name="nProjectHandle"></param>
        /// <param name="objectGuid"></param>
		public void SetObject(int nProjectHandle, Guid objectGuid)
		{
			this.nProjectHandle = nProjectHandle;
			this.objectGuid = objectGuid;
			metaObject = null;
		}

        /// <summary>
        /// 登録処理
        /// </summary>
        /// <param name="bCommit"></param>
		public void Save(bool bCommit)
		{
			try
			{
				// If any editor throws, List.ForEach stops, so later editors are not saved; the
				// error is shown and the object write-back below is done without commit.
				editors.ForEach(editor => editor.Save(bCommit));
			}
			catch(Exception ex)
			{
				APEnvironment.Engine.MessageService.Error(ex.Message);
				bCommit = false;
			}

			// Write-back happens only when some editor requested a modifiable copy through
			// GetObjectToModify.
			if(metaObject != null && metaObject.IsToModify)
			{
				APEnvironment.ObjectMgr.SetObject(metaObject, bCommit, Editor);
				// After a committed write, only editors that implement IObjectPropertiesControl
				// are told the changes were committed.
				if (bCommit)
					editors.ForEach
					(	editor =>
						{
							IObjectPropertiesControl control = editor as IObjectPropertiesControl;
							if (control != null)
								control.ChangesCommitted();
						}
					);
			}
			// The cache is dropped so UpdateControlStates bases the Apply button on a freshly read
			// object.
			metaObject = null;
			UpdateControlStates();
		}
        /// <summary>
        /// プロパティタブのアクティブ化処理
        /// </summary>
        /// <param name="stTabName"></param>
        internal void SetActiveTab(string stTabName)
        {
            try
            {
                // Does nothing when there are no tabs or no tab with that name; exceptions are
                // swallowed.
                if(this.tabControl == null || this.tabControl.TabPages == null || this.tabControl.TabPages.Count <= 0)
                {
                    return;
                }

                for(int i = 0; i < this.tabControl.TabPages.Count; i++)
                {
                    // Tab names equal the view control names assigned in SetupTabPageControl; the
                    // common tab keeps its designer name.
                    if(this.tabControl.TabPages[i].Name == stTabName)
                    {
                        this.tabControl.SelectTab(i);
                        break;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion メソッド

        #region privateメソッド
        /// <summary>
        /// オブジェクト情報を初期化
        /// </summary>
		private void Initialize()
        {
            IMetaObjectStub metaObjectStub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProjectHandle, objectGuid);

            // Example: a resource title "Properties" and full name "App.POU" give "Properties -
            // App.POU".
            this.Text = string.Format("{0} - {1}", strOriginalText, APEnvironment.ObjectMgr.GetFullName(metaObjectStub.ProjectHandle, metaObjectStub.ObjectGuid));

			// The common tab is filled before the extra tabs are rebuilt and the Apply button is
			// refreshed.
			SetupCommonPage(metaObjectStub);
			SetupTabPageControl(metaObjectStub);
			UpdateControlStates();
        }

        /// <summary>
        /// 表示項目の生成
        /// </summary>
        /// <param name="metaObjectStub">表示対象Object</param>
		private void SetupTabPageControl(IMetaObjectStub metaObjectStub)
        {
            // The common tab's size is the baseline; the deltas record how far the largest view
            // exceeds it and start at 0, so the dialog never shrinks.
            int widthDelta = 0, heightDelta = 0, width = _commonTabPage.Width, height = _commonTabPage.Height;

            // Every tab except the common one is removed and disposed; ToList takes a snapshot so
            // the collection can change while iterating. editors is cleared to match.
            tabControl.TabPages.Cast<TabPage>().ToList().Where(p => p.Name != _commonTabPage.Name).ToList().ForEach(p => { this.tabControl.TabPages.Remove(p); p.Dispose(); });
            editors.Clear();

            List<string> lstShowItems;


            // A SpecifiedObject with no entry gets no extra tabs and no resize.
            if (GMProgrammerDefine.PROPERTYTABDISPLAYSITEMS.TryGetValue(this.speciFiedObject, out lstShowItems))
            {
                foreach (Guid id in APEnvironment.Engine.Frame.ViewFactoryManager.GetEditorViewFactories(metaObjectStub.ObjectType, metaObjectStub.EmbeddedObjectTypes))
                {
                    IEditorViewFactory factory = APEnvironment.Engine.Frame.ViewFactoryManager.GetEditorViewFactory(id);
                    // Only properties view factories are used; an exception while creating or
                    // initializing a view skips that factory alone.
                    if (factory is IPropertiesEditorViewFactory)
                        try
                        {
                            IPropertiesEditorView view = ((IPropertiesEditorViewFactory)factory).Create(metaObjectStub);
                            // Only views whose control name appears in the allowed list for this
                            // SpecifiedObject get a tab.
                            if (view is IEditor && lstShowItems.Contains(view.Control.Name))
                            {
                                // Views that implement IPropertiesEditorView2 also receive the OK
                                // and Apply buttons.
                                IPropertiesEditorView2 view2 = view as IPropertiesEditorView2;
                                if (view2 != null)
                                    view2.Initialize(this, btnOK, btnApply);
                                else
                                    view.Initialize(this);
                                view.Control.Dock = DockStyle.Fill;
                                TabPage pg = new TabPage() { Text = factory.Name, Name = view.Control.Name, Padding = new Padding(HORZMARGIN, VERTMARGIN, HORZMARGIN, VERTMARGIN) };
                                pg.Controls.Add(view.Control);
                                tabControl.TabPages.Add(pg);
                                // Example: the common tab is 400 wide and a view is 450 wide, so
                                // 450 + 2*16 - 400 = 82 and the dialog grows by 82.
                                widthDelta = Math.Max(widthDelta, view.Control.Width + 2 * HORZMARGIN - width);
                                heightDelta = Math.Max(heightDelta, view.Control.Height + 2 * VERTMARGIN - height);
                                editors.Add((IEditor)view);
                            }
                        }
                        catch { }
                }
                                                
                if (widthDelta > 0 || heightDelta > 0)
                {
                    // The dialog grows by the largest overflow in each direction and is recentred
                    // on its parent.
                    Size = new Size(Size.Width + widthDelta, Size.Height + heightDelta);
                    CenterToParent();
                }
            }
		}

        /// <summary>
        /// 共通項目の表示
        /// </summary>
        /// <param name="metaObjectStub"></param>
        private void SetupCommonPage(IMetaObjectStub metaObjectStub)
        {
            IObjectFactory factory = null;
            IEditorViewFactory openWithFactory = APEnvironment.Engine.Frame.ViewFactoryManager.GetEditorViewFactory(APEnvironment.Engine.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(metaObjectStub.ObjectType, metaObjectStub.EmbeddedObjectTypes));
            // The object type is taken from the object's own factory resolver when it has one,
            // otherwise from the first factory registered for its type; with neither, the field is
            // left empty.
            if (typeof(IObjectFactoryResolver).IsAssignableFrom(metaObjectStub.ObjectType)
                && APEnvironment.ObjectMgr.GetObjectToRead(metaObjectStub.ProjectHandle, metaObjectStub.ObjectGuid).Object is IObjectFactoryResolver factoryResolver)
            {
                factory = factoryResolver.ObjectFactory;
            }
            if (factory == null)
            {
                IObjectFactory[] factories = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactories(metaObjectStub.ObjectType);
                if (factories.Length > 0)
                    factory = factories[0];
            }

            // The icon from the call with true is used first; the call with false is the fallback.
            Icon icon = APEnvironment.Engine.Frame.GetIconForObject(metaObjectStub, true) ?? APEnvironment.Engine.Frame.GetIconForObject(metaObjectStub, false);
            if (icon != null)
            {
                _iconPictureBox.Image = Bitmap.FromHicon(icon.Handle);
            }

            _nameTextBox.Text = metaObjectStub.Name;
            _fullNameTextBox.Text = APEnvironment.ObjectMgr.GetFullName(metaObjectStub.ProjectHandle, metaObjectStub.ObjectGuid);
            _objectTypeTextBox.Text = factory != null ? factory.Name : string.Empty;
            _openWithTextBox.Text = openWithFactory != null ? openWithFactory.Name : string.Empty;
        }

        /// <summary>
        /// コントロール類のENABLE状態を更新
        /// </summary>
		private void UpdateControlStates()
        {
            IMetaObject metaObject = GetObjectToRead();
            // The name box is editable only when the object allows renaming.
            _nameTextBox.ReadOnly = !metaObject.Object.CanRename;
			// Apply is enabled only while the cached object is a modifiable copy.
			btnApply.Enabled = metaObject != null && metaObject.IsToModify;
        }
        #endregion privateメソッド

        #region ボタンイベントハンドラ

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void BtnOK_Click(object sender, EventArgs e)
		{
            // The OK button already carries DialogResult.OK; setting DialogResult to None below
            // keeps the dialog open. This handler only renames and does not call Save.
            IMetaObjectStub metaObjectStub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProjectHandle, objectGuid);

            // An unchanged name closes the dialog without any rename.
            if (metaObjectStub.Name == _nameTextBox.Text)
                return;

            if (!GMProgrammer.GMCommon.GMCommonUtil.CheckCanReNameObject(metaObject))
            {
                MessageBox.Show(Resources.MSG_CAN_NOT_RENAME, Resources.COMMON_PRODUCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
            }
            else
            {
                try
                {
                    // With no refactoring service, the result is null, the pattern below fails,
                    // and the rename goes ahead directly.
                    AutomaticRefactoringQueryResult? refactoringResult =
                        APEnvironment.RefactoringServiceOrNull?.AutomaticRefactoringHelper.TryQueryAndPerformRenameOfObject(
                            GMProgrammerGuidDefine.GUIDNAVIGATOR, nProjectHandle, objectGuid, _nameTextBox.Text);
                    // Any result other than LetRefactoringPerformModifications keeps the dialog
                    // open and skips RenameObject.
                    if(refactoringResult is AutomaticRefactoringQueryResult queryResult && queryResult != AutomaticRefactoringQueryResult.LetRefactoringPerformModifications)
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }

                    APEnvironment.ObjectMgr.RenameObject(nProjectHandle, objectGuid, _nameTextBox.Text);
                }
                catch (System.Exception ex)
                {
                    // A failed rename shows the error and keeps the dialog open so the name can be
                    // corrected.
                    APEnvironment.Engine.MessageService.Error(ex.Message);
                    DialogResult = DialogResult.None;
                }
            }
  		}

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 適用ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void BtnApply_Click(object sender, EventArgs e) => Save(true);

        #endregion ボタンイベントハンドラ

        /// <summary>
        /// track unmanaged resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here; tab pages removed earlier
            // were already disposed in SetupTabPageControl.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesDialog));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this._buttonPanel = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this._commonTabPage = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this._openWithLabel = new System.Windows.Forms.Label();
            this._openWithTextBox = new System.Windows.Forms.TextBox();
            this._objectTypeLabel = new System.Windows.Forms.Label();
            this._objectTypeTextBox = new System.Windows.Forms.TextBox();
            this._fullNameTextBox = new System.Windows.Forms.TextBox();
            this._fullNameLabel = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._iconPictureBox = new System.Windows.Forms.PictureBox();
            this._buttonPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this._commonTabPage.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.BtnApply_Click);
            // 
            // _buttonPanel
            // 
            resources.ApplyResources(this._buttonPanel, "_buttonPanel");
            this._buttonPanel.Controls.Add(this.btnApply);
            this._buttonPanel.Controls.Add(this.btnOK);
            this._buttonPanel.Controls.Add(this.btnCancel);
            this._buttonPanel.Name = "_buttonPanel";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this._commonTabPage);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // _commonTabPage
            // 
            resources.ApplyResources(this._commonTabPage, "_commonTabPage");
            this._commonTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this._commonTabPage.Controls.Add(this.panel1);
            this._commonTabPage.Name = "_commonTabPage";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this._openWithLabel);
            this.panel1.Controls.Add(this._openWithTextBox);
            this.panel1.Controls.Add(this._objectTypeLabel);
            this.panel1.Controls.Add(this._objectTypeTextBox);
            this.panel1.Controls.Add(this._fullNameTextBox);
            this.panel1.Controls.Add(this._fullNameLabel);
            this.panel1.Controls.Add(this._nameTextBox);
            this.panel1.Controls.Add(this._iconPictureBox);
            this.panel1.Name = "panel1";
            // 
            // _openWithLabel
            // 
            resources.ApplyResources(this._openWithLabel, "_openWithLabel");
            this._openWithLabel.Name = "_openWithLabel";
            // 
            // _openWithTextBox
            // 
            resources.ApplyResources(this._openWithTextBox, "_openWithTextBox");
            this._openWithTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this._openWithTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._openWithTextBox.Name = "_openWithTextBox";
            this._openWithTextBox.ReadOnly = true;
            // 
            // _objectTypeLabel
            // 
            resources.ApplyResources(this._objectTypeLabel, "_objectTypeLabel");
            this._objectTypeLabel.Name = "_objectTypeLabel";
            // 
            // _objectTypeTextBox
            // 
            resources.ApplyResources(this._objectTypeTextBox, "_objectTypeTextBox");
            this._objectTypeTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this._objectTypeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._objectTypeTextBox.Name = "_objectTypeTextBox";
            this._objectTypeTextBox.ReadOnly = true;
            // 
            // _fullNameTextBox
            // 
            resources.ApplyResources(this._fullNameTextBox, "_fullNameTextBox");
            this._fullNameTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this._fullNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._fullNameTextBox.Name = "_fullNameTextBox";
            this._fullNameTextBox.ReadOnly = true;
            // 
            // _fullNameLabel
            // 
            resources.ApplyResources(this._fullNameLabel, "_fullNameLabel");
            this._fullNameLabel.Name = "_fullNameLabel";
            // 
            // _nameTextBox
            // 
            resources.ApplyResources(this._nameTextBox, "_nameTextBox");
            this._nameTextBox.Name = "_nameTextBox";
            // 
            // _iconPictureBox
            // 
            resources.ApplyResources(this._iconPictureBox, "_iconPictureBox");
            this._iconPictureBox.Name = "_iconPictureBox";
            this._iconPictureBox.TabStop = false;
            // 
            // PropertiesDialog
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this._buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertiesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this._buttonPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this._commonTabPage.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._iconPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
