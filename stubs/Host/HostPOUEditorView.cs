// Stand-in for the host IDE platform: the code editor of a POU: its declaration and, for structured text, its implementation as plain text; an edit is written to the object when the text area is left.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.POUEditor;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TextDocument;
using _3S.ElreVia.VarDeclObject;

namespace _3S.ElreVia.Host
{
    public class HostPOUEditorView : UserControl, IEditorView, IEditor, IPOUEditor
    {
        private readonly HostCodeTextBox declaration = new HostCodeTextBox { Dock = DockStyle.Fill };
        private readonly HostCodeTextBox implementation = new HostCodeTextBox { Dock = DockStyle.Fill };

        public HostPOUEditorView()
        {
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(declaration);
            split.Panel2.Controls.Add(implementation);
            Controls.Add(split);
            declaration.Leave += (s, e) => Commit(pou => (pou.Interface as ITextVarDeclObject)?.TextDocument, declaration.Text);
            implementation.Leave += (s, e) => Commit(pou => (pou.Implementation as ISTImplementationObject)?.TextDocument, implementation.Text);
        }

        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        public IEditor Editor => this;

        public IEditorView ImplementationEditorView => this;

        public Control Control => this;

        public Control[] Panes => new Control[] { declaration, implementation };

        public string Caption { get; private set; }

        public string Description => Caption;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Document;

        public DockingPosition PossibleDockingPositions => DockingPosition.Document;

        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            return false;
        }

        public void ExecuteStandardCommand(Guid commandGuid)
        {
            throw new NotSupportedException("The stand-in's code editor runs no standard command.");
        }

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            Reload();
        }

        public void Reload()
        {
            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(ProjectHandle, ObjectGuid);
            var pou = (IPOUObject)metaObject.Object;
            Caption = metaObject.Name;
            declaration.Text = (pou.Interface as ITextVarDeclObject)?.TextDocument.Text ?? string.Empty;
            ITextDocument code = (pou.Implementation as ISTImplementationObject)?.TextDocument;
            implementation.Text = code?.Text ?? string.Empty;
            implementation.ReadOnly = code == null;
        }

        private void Commit(Func<IPOUObject, ITextDocument> document, string stText)
        {
            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(ProjectHandle, ObjectGuid);
            ITextDocument stored = document((IPOUObject)metaObject.Object);
            if (stored == null || stored.Text == stText)
            {
                return;
            }
            metaObject = SystemInstances.ObjectMgr.GetObjectToModify(ProjectHandle, ObjectGuid);
            document((IPOUObject)metaObject.Object).Text = stText;
            SystemInstances.ObjectMgr.SetObject(metaObject, true, this);
        }
    }
}
