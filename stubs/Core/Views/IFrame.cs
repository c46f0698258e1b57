// Stand-in for the host IDE platform: the main window: its views, documents and menus.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Core.Views
{
    public interface IFrame
    {
        Form Form { get; }

        IView ActiveView { get; }

        IEditorView EditorViewInFront { get; }

        IViewFactoryManager ViewFactoryManager { get; }

        IMessageService MessageService { get; }

        event ViewEventHandler ViewOpened;

        event ViewEventHandler ViewClosed;

        IView OpenView(Guid factoryGuid, string stInstance);

        IView[] GetViews();

        IView[] GetViews(Guid factoryGuid);

        IEditorView[] GetEditorViews();

        IEditorView[] GetEditorViews(IMetaObjectStub metaObjectStub);

        IEditorView OpenEditorView(IMetaObject metaObject, Guid factoryGuid, string stArguments = null);

        void CloseView(IView view);

        Icon GetIconForObject(IMetaObjectStub metaObjectStub, bool bLarge);

        void DisplayContextMenu(Guid contextMenuGuid, ICommand[] additionalCommands, object context, Control control, Point location);
    }
}
