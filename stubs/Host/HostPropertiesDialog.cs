// Stand-in for the host IDE platform: the properties dialog of a project object: one page per registered properties editor view factory that accepts the object; OK and Apply save the pages and commit the object.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    public class HostPropertiesDialog : Form, IEditor
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly Button ok = new Button { Text = "OK" };
        private readonly Button apply = new Button { Text = "Apply", Enabled = false };
        private readonly List<IEditor> pages = new List<IEditor>();
        private IMetaObject metaObject;

        public HostPropertiesDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.AddRange(new Control[] { apply, cancel, ok });
            ok.Click += (s, e) =>
            {
                Save(true);
                DialogResult = DialogResult.OK;
            };
            apply.Click += (s, e) =>
            {
                Save(true);
                Reload();
            };
            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        public int PageCount => pages.Count;

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            metaObject = null;
            pages.Clear();
            tabs.TabPages.Clear();
            IMetaObjectStub stub = SystemInstances.ObjectMgr.GetMetaObjectStub(nProjectHandle, objectGuid);
            Text = "Properties - " + stub.Name;
            Size size = new Size(300, 200);
            IViewFactoryManager factories = SystemInstances.Engine.Frame.ViewFactoryManager;
            foreach (Guid factoryGuid in factories.GetEditorViewFactories(stub.ObjectType, stub.EmbeddedObjectTypes))
            {
                IEditorViewFactory factory = factories.GetEditorViewFactory(factoryGuid);
                IPropertiesEditorView view = (factory as IPropertiesEditorViewFactory)?.Create(stub);
                if (!(view is IEditor page))
                {
                    continue;
                }
                if (view is IPropertiesEditorView2 view2)
                {
                    view2.Initialize(this, ok, apply);
                }
                else
                {
                    view.Initialize(this);
                }
                size = new Size(Math.Max(size.Width, view.Control.Width + 16), Math.Max(size.Height, view.Control.Height + 16));
                view.Control.Dock = DockStyle.Fill;
                var tab = new TabPage(factory.Name) { Name = view.Control.Name };
                tab.Controls.Add(view.Control);
                tabs.TabPages.Add(tab);
                pages.Add(page);
            }
            ClientSize = new Size(size.Width + 8, size.Height + 70);
        }

        public void Reload()
        {
            metaObject = null;
            pages.ForEach(page => page.Reload());
        }

        /// <summary>
        /// The object the pages change, fetched once until the dialog saves.
        /// </summary>
        public IMetaObject GetObjectToModify()
        {
            if (metaObject == null)
            {
                metaObject = SystemInstances.ObjectMgr.GetObjectToModify(ProjectHandle, ObjectGuid);
            }
            return metaObject;
        }

        public void Save(bool bCommit)
        {
            pages.ForEach(page => page.Save(bCommit));
            if (metaObject != null)
            {
                SystemInstances.ObjectMgr.SetObject(metaObject, bCommit, this);
            }
            metaObject = null;
        }
    }
}
