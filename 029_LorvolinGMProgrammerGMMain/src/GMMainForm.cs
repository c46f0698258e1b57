using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Host;

namespace Lorvolin.GMProgrammer.GM.Main
{
    /// <summary>
    /// The main window (GMProgrammerGuidDefine.GUIDMAINFORM): a menu built from the registered
    /// commands by category, the primary project's objects in a tree, the views as documents and
    /// the message area fed by the message service.
    /// </summary>
    [TypeGuid("{6B8D8E26-27AB-4CED-A9A3-ECECCEC50FAE}")]
    public class GMMainForm : Form, IFrame18
    {
        // The menus wrap to a further row when they do not fit the window's width.
        private readonly MenuStrip menuStrip = new MenuStrip { LayoutStyle = ToolStripLayoutStyle.Flow };
        private readonly TreeView projectTree = new TreeView { Dock = DockStyle.Fill };
        private readonly TabControl documents = new TabControl { Dock = DockStyle.Fill };
        // Tool views docked at the right (tool box, properties) sit beside the documents, so the
        // active document stays in front while they are open.
        private readonly TabControl toolViews = new TabControl { Dock = DockStyle.Fill };
        /// <summary>
        /// Panel2 holds the tool views and stays collapsed until the first right-docked view opens.
        /// Its width stays fixed when the window resizes.
        /// </summary>
        private readonly SplitContainer documentArea = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2, Panel2Collapsed = true };
        private readonly ListView messageList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly StatusStrip statusStrip = new StatusStrip();
        /// <summary>
        /// Every open view, document or tool, with the guid of the factory that created it.
        /// </summary>
        private readonly Dictionary<IView, Guid> viewFactories = new Dictionary<IView, Guid>();
        /// <summary>
        /// Each editor view with the project handle and object guid it edits. Every key here is
        /// also a key of viewFactories: OpenEditorView adds to both and CloseView removes from
        /// both.
        /// </summary>
        private readonly Dictionary<IEditorView, Tuple<int, Guid>> editedObjects = new Dictionary<IEditorView, Tuple<int, Guid>>();

        public GMMainForm()
        {
            Text = DisplayMessage.Caption;
            Size = new Size(1024, 720);
            StartPosition = FormStartPosition.CenterScreen;
            messageList.Columns.Add("Category", 120);
            messageList.Columns.Add("Severity", 90);
            messageList.Columns.Add("Description", 700);
            // Horizontal: tree and documents above, messages below. The message area keeps its
            // height on resize.
            var workArea = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, FixedPanel = FixedPanel.Panel2 };
            // The project tree keeps its width on resize.
            var mainArea = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            mainArea.Panel1.Controls.Add(projectTree);
            documentArea.Panel1.Controls.Add(documents);
            documentArea.Panel2.Controls.Add(toolViews);
            mainArea.Panel2.Controls.Add(documentArea);
            workArea.Panel1.Controls.Add(mainArea);
            workArea.Panel2.Controls.Add(messageList);
            // The fill area is added first and the strips last, because docking is laid out from
            // the last-added control back. In any other order, the strips would overlap the fill
            // area.
            Controls.Add(workArea);
            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            Load += (s, e) =>
            {
                // Set on Load, once the sizes are final. A 600-pixel work area puts the splitter
                // at 450.
                workArea.SplitterDistance = workArea.Height * 3 / 4;
                mainArea.SplitterDistance = 240;
            };
            projectTree.NodeMouseDoubleClick += (s, e) => OpenObject(e.Node.Tag as IMetaObjectStub);
            projectTree.AfterSelect += (s, e) => SelectNode(e.Node.Tag as IMetaObjectStub);
            documents.SelectedIndexChanged += (s, e) => ActiveViewChanged?.Invoke(this, EventArgs.Empty);
            // A middle click on a document's tab closes the document.
            documents.MouseUp += (s, e) =>
            {
                // MouseUp gives no page, so the tab headers are hit-tested. Only the middle button
                // closes.
                TabPage page = documents.TabPages.Cast<TabPage>().FirstOrDefault(p => documents.GetTabRect(documents.TabPages.IndexOf(p)).Contains(e.Location));
                if (e.Button == MouseButtons.Middle && page != null)
                {
                    // The page's Tag is the view set in AddView.
                    CloseView((IView)page.Tag);
                }
            };
            SystemInstances.MessageStorage.MessageAdded += OnMessageAdded;
            ((IMessageStorage2)SystemInstances.MessageStorage).MessagesCleared += OnMessagesCleared;
            SystemInstances.ObjectMgr.ObjectAdded += (s, e) => RefreshProjectTree();
            SystemInstances.ObjectMgr.ObjectRemoved += (s, e) => RefreshProjectTree();
            SystemInstances.ObjectMgr.ObjectModified += (s, e) =>
            {
                RefreshProjectTree();
                // An editor of the object reloads it when someone else (a command, another
                // editor) has changed it.
                foreach (var edited in editedObjects.Where(v => v.Value.Item1 == e.ProjectHandle && v.Value.Item2 == e.ObjectGuid && v.Key.Editor != e.Editor).ToList())
                {
                    edited.Key.Editor.Reload();
                }
            };
            SystemInstances.Engine.Projects.PrimaryProjectSwitched += (oldProject, newProject) => RefreshProjectTree();
            SystemInstances.ObjectMgr.ProjectClosing += (s, e) =>
            {
                // The editors of a closed project's objects close with it.
                foreach (IEditorView view in editedObjects.Where(v => v.Value.Item1 == e.ProjectHandle).Select(v => v.Key).ToList())
                {
                    CloseView(view);
                }
            };
            BuildMenu();
            BuildStatusBar();
        }

        public event ViewEventHandler ViewOpened;

        public event ViewEventHandler ViewClosed;

        public event EventHandler ActiveViewChanged;

        public Form Form => this;

        public IView ActiveView => documents.SelectedTab?.Tag as IView;

        public IEditorView EditorViewInFront => ActiveView as IEditorView;

        public IViewFactoryManager ViewFactoryManager { get; } = new HostViewFactoryManager();

        public IMessageService MessageService => SystemInstances.Engine.MessageService;

        internal TreeView ProjectTree => projectTree;

        internal StatusStrip StatusBar => statusStrip;

        public IView OpenView(Guid factoryGuid, string stInstance)
        {
            // At most one view per factory: an open one is brought to the front instead of
            // creating another.
            IView view = GetViews(factoryGuid).FirstOrDefault();
            if (view == null)
            {
                view = ComponentManager.Singleton.CreateInstance<IViewFactory>(factoryGuid).Create();
                AddView(view, factoryGuid);
            }
            TabControl tabs = TabsOf(view);
            // First cannot fail here, because AddView always adds a page for the view.
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => p.Tag == view);
            return view;
        }

        public IView[] GetViews()
        {
            return viewFactories.Keys.ToArray();
        }

        public IView[] GetViews(Guid factoryGuid)
        {
            return viewFactories.Where(v => v.Value == factoryGuid).Select(v => v.Key).ToArray();
        }

        public IEditorView[] GetEditorViews()
        {
            return editedObjects.Keys.ToArray();
        }

        public IEditorView[] GetEditorViews(IMetaObjectStub metaObjectStub)
        {
            return editedObjects.Where(v => v.Value.Item1 == metaObjectStub.ProjectHandle && v.Value.Item2 == metaObjectStub.ObjectGuid).Select(v => v.Key).ToArray();
        }

        public IEditorView OpenEditorView(IMetaObject metaObject, Guid factoryGuid, string stArguments = null)
        {
            // An object can have one editor per factory, and an existing one is reused.
            // viewFactories[v.Key] relies on every edited view being registered there.
            IEditorView view = editedObjects.Where(v => v.Value.Item1 == metaObject.ProjectHandle && v.Value.Item2 == metaObject.ObjectGuid && viewFactories[v.Key] == factoryGuid).Select(v => v.Key).FirstOrDefault();
            if (view == null)
            {
                IEditorViewFactory factory = ViewFactoryManager.GetEditorViewFactory(factoryGuid);
                // When no editor factory is registered for the guid, nothing opens and the result
                // is null.
                if (factory == null)
                {
                    return null;
                }
                view = factory.Create();
                // The object is assigned before the first Reload, so the editor loads this object.
                view.SetObject(metaObject.ProjectHandle, metaObject.ObjectGuid);
                view.Editor?.Reload();
                // Registered before AddView raises ViewOpened, so handlers already find the view
                // in GetEditorViews.
                editedObjects.Add(view, Tuple.Create(metaObject.ProjectHandle, metaObject.ObjectGuid));
                AddView(view, factoryGuid);
            }
            documents.SelectedTab = documents.TabPages.Cast<TabPage>().First(p => p.Tag == view);
            return view;
        }

        public void CloseView(IView view)
        {
            TabControl tabs = TabsOf(view);
            TabPage page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == view);
            // A view that is not open is ignored, and ViewClosed is not raised.
            if (page == null)
            {
                return;
            }
            // Another tab is selected first: Mono's tab control keeps the index of a removed selected tab and fails on it.
            tabs.SelectedIndex = tabs.SelectedTab == page && tabs.TabCount > 1 ? (tabs.SelectedIndex == 0 ? 1 : tabs.SelectedIndex - 1) : tabs.SelectedIndex;
            tabs.TabPages.Remove(page);
            // The tool pane collapses again once its last view closes.
            documentArea.Panel2Collapsed = toolViews.TabCount == 0;
            viewFactories.Remove(view);
            if (view is IEditorView editorView)
            {
                editedObjects.Remove(editorView);
            }
            // Raised only after the view has left both maps.
            ViewClosed?.Invoke(this, new ViewEventArgs(view));
        }

        public Icon GetIconForObject(IMetaObjectStub metaObjectStub, bool bLarge)
        {
            return null;
        }

        public void DisplayContextMenu(Guid contextMenuGuid, ICommand[] additionalCommands, object context, Control control, Point location)
        {
            var menu = new ContextMenuStrip();
            // The additional commands come first, keyed by their TypeGuid attribute, then the
            // visible registered commands.
            var commands = (additionalCommands ?? new ICommand[0]).Select(c => new KeyValuePair<Guid, ICommand>(TypeGuidAttribute.FromObject(c).Guid, c));
            foreach (var command in commands.Concat(GetMenuCommands().Where(c => c.Value.IsVisible(true))))
            {
                Guid commandGuid = command.Key;
                if (command.Value is IListCommand listCommand)
                {
                    var item = new ToolStripMenuItem(command.Value.Name);
                    string[] subcommands = listCommand.Subcommands;
                    for (int i = 0; i < subcommands.Length; i++)
                    {
                        // A for loop shares one variable across iterations, so it is copied to
                        // give each item its own subcommand index.
                        int nIndex = i;
                        item.DropDownItems.Add(subcommands[i], null, (s, e) => RunListCommand(commandGuid, nIndex));
                    }
                    menu.Items.Add(item);
                }
                else
                {
                    menu.Items.Add(command.Value.Name, null, (s, e) => RunCommand(commandGuid));
                }
            }
            menu.Show(control, location);
        }

        internal void RunCommand(Guid commandGuid)
        {
            // A failing command is reported as an error message instead of escaping the click
            // handler.
            try
            {
                ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteStandardCommand(commandGuid, false);
            }
            catch (Exception exception)
            {
                MessageService.Error(exception.Message);
            }
        }

        private void RunListCommand(Guid commandGuid, int nIndex)
        {
            try
            {
                ((ICommandManager2)SystemInstances.Engine.CommandManager).ExecuteListCommand(commandGuid, nIndex, false);
            }
            catch (Exception exception)
            {
                MessageService.Error(exception.Message);
            }
        }

        private void AddView(IView view, Guid factoryGuid)
        {
            var page = new TabPage(view.Caption) { Tag = view };
            view.Control.Dock = DockStyle.Fill;
            page.Controls.Add(view.Control);
            // Add throws for a view that is already open, before any tab page is added.
            viewFactories.Add(view, factoryGuid);
            TabsOf(view).TabPages.Add(page);
            if (documentArea.Panel2Collapsed && toolViews.TabCount > 0)
            {
                documentArea.Panel2Collapsed = false;
                // The tool pane opens about 280 pixels wide, but the documents keep at least
                // Panel1MinSize. In a 1000-pixel area, the splitter goes to 720.
                documentArea.SplitterDistance = Math.Max(documentArea.Panel1MinSize, documentArea.Width - 280);
            }
            // Shown before it is announced, so a view that listens from its handle hears its own opening.
            TabsOf(view).SelectedTab = page;
            ViewOpened?.Invoke(this, new ViewEventArgs(view));
        }

        private TabControl TabsOf(IView view)
        {
            // Right-docked views go to the tool tabs, and all others to the documents.
            return view.DefaultDockingPosition == DockingPosition.Right ? toolViews : documents;
        }

        internal void OpenObject(IMetaObjectStub stub)
        {
            if (stub == null)
            {
                return;
            }
            Guid factoryGuid = ViewFactoryManager.GetDefaultEditorViewFactory(stub.ObjectType, stub.EmbeddedObjectTypes);
            // An empty guid means no default editor exists for the object's type.
            if (factoryGuid == Guid.Empty)
            {
                MessageService.Information("No editor is registered for " + stub.Name + ".");
                return;
            }
            OpenEditorView(SystemInstances.ObjectMgr.GetObjectToRead(stub.ProjectHandle, stub.ObjectGuid), factoryGuid);
        }

        private static void SelectNode(IMetaObjectStub stub)
        {
            if (SystemInstances.Engine.Projects.PrimaryProject is HostProject project)
            {
                ISVNode node = stub == null ? null : SystemInstances.ObjectMgr.GetStructuredView(stub.ProjectHandle, Guid.Empty).GetNode(stub.ObjectGuid);
                // A null stub, or an object missing from the structured view, clears the project's
                // selection.
                project.SelectedSVNodes = node == null ? new ISVNode[0] : new[] { node };
            }
        }

        private List<KeyValuePair<Guid, ICommand>> GetMenuCommands()
        {
            PlugInCache cache = ComponentManager.Singleton.PlugInCache;
            // Every registered command except customized standard commands.
            return cache.GetTypesFast(typeof(ICommand).FullName, null)
                .Where(g => !typeof(ICustomizedStandardCommand).IsAssignableFrom(cache.GetType(g)))
                .Select(g => new KeyValuePair<Guid, ICommand>(g, SystemInstances.Engine.CommandManager.GetCommand(g)))
                .ToList();
        }

        private void BuildMenu()
        {
            var menus = new Dictionary<Guid, ToolStripMenuItem>();
            foreach (Guid categoryGuid in ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(ICommandCategory).FullName, null))
            {
                var category = ComponentManager.Singleton.CreateInstance<ICommandCategory>(categoryGuid);
                menus[categoryGuid] = new ToolStripMenuItem(category.Text) { ToolTipText = category.Description };
            }
            foreach (var entry in GetMenuCommands())
            {
                ICommand command = entry.Value;
                // A command whose category is not registered gets a menu titled with the category
                // guid.
                if (!menus.TryGetValue(command.Category, out ToolStripMenuItem menu))
                {
                    menu = new ToolStripMenuItem(command.Category.ToString());
                    menus[command.Category] = menu;
                }
                ICommand item = command;
                Guid commandGuid = entry.Key;
                var menuItem = new ToolStripMenuItem(command.Name, command.SmallIcon?.ToBitmap()) { ToolTipText = command.ToolTipText };
                // A list command only runs through its subcommands, so its item has no click
                // handler.
                if (!(command is IListCommand))
                {
                    menuItem.Click += (s, e) => RunCommand(commandGuid);
                }
                menu.DropDownItems.Add(menuItem);
                // Visibility, state and subcommands are refreshed each time the menu opens. A
                // disabled list command keeps its previous subcommands.
                menu.DropDownOpening += (s, e) =>
                {
                    menuItem.Visible = item.IsVisible(false);
                    menuItem.Enabled = item.Enabled;
                    menuItem.Checked = (item as IToggleCommand)?.Checked ?? false;
                    if (item is IListCommand listCommand && menuItem.Enabled)
                    {
                        menuItem.DropDownItems.Clear();
                        string[] subcommands = listCommand.Subcommands;
                        for (int i = 0; i < subcommands.Length; i++)
                        {
                            int nIndex = i;
                            menuItem.DropDownItems.Add(subcommands[i], null, (s2, e2) => RunListCommand(commandGuid, nIndex));
                        }
                    }
                };
                command.AddedToUI();
            }
            // OrderBy is stable, so "File" comes first and the other menus keep the dictionary's
            // order.
            menuStrip.Items.AddRange(menus.Values.OrderBy(m => m.Text == "File" ? 0 : 1).ToArray());
        }

        private void BuildStatusBar()
        {
            var customizations = ComponentManager.Singleton.CreateInstances<ICustomizedStatusField>().ToList();
            foreach (Guid fieldGuid in ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IStatusField).FullName, null))
            {
                var field = ComponentManager.Singleton.CreateInstance<IStatusField>(fieldGuid);
                ICustomizedStatusField customization = customizations.FirstOrDefault(c => c.OriginalStatusFieldGuid == fieldGuid);
                // A customization can hide a field. Otherwise its width and colours replace the
                // field's own.
                if (customization != null && !customization.IsVisible(field))
                {
                    continue;
                }
                statusStrip.Items.Add(new ToolStripStatusLabel(field.Text)
                {
                    Name = fieldGuid.ToString(),
                    AutoSize = false,
                    Width = customization?.GetWidth(field) ?? field.Width,
                    BackColor = customization?.GetBackColor(field) ?? field.BackColor,
                    ForeColor = customization?.GetForeColor(field) ?? field.ForeColor,
                });
            }
        }

        private void RefreshProjectTree()
        {
            // Events can arrive on other threads, so the rebuild is posted to the UI thread and
            // runs later.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(RefreshProjectTree));
                return;
            }
            // The selection is remembered by object guid, which is also each node's key, so Find
            // can restore it at any depth after the rebuild.
            string stSelected = (projectTree.SelectedNode?.Tag as IMetaObjectStub)?.ObjectGuid.ToString();
            projectTree.BeginUpdate();
            projectTree.Nodes.Clear();
            IProject project = SystemInstances.Engine.Projects.PrimaryProject;
            if (project != null)
            {
                TreeNode root = projectTree.Nodes.Add(project.ProjectName);
                IObjectManager objectManager = SystemInstances.ObjectMgr;
                Guid[] objectGuids = objectManager.GetAllObjects(project.Handle);
                // An object that is a sub-object of another is shown only under its parent. Hidden
                // object types are left out at the top level only.
                var subObjectGuids = new HashSet<Guid>(objectGuids.SelectMany(g => objectManager.GetMetaObjectStub(project.Handle, g).SubObjectGuids));
                foreach (Guid objectGuid in objectGuids.Where(g => !subObjectGuids.Contains(g) && !typeof(IHiddenObject).IsAssignableFrom(objectManager.GetMetaObjectStub(project.Handle, g).ObjectType)))
                {
                    AddObjectNode(root.Nodes, objectManager.GetMetaObjectStub(project.Handle, objectGuid));
                }
                projectTree.ExpandAll();
                projectTree.SelectedNode = stSelected == null ? null : projectTree.Nodes.Find(stSelected, true).FirstOrDefault();
            }
            projectTree.EndUpdate();
            // The project's selection follows the rebuilt tree, and is empty when the object is
            // gone.
            SelectNode(projectTree.SelectedNode?.Tag as IMetaObjectStub);
        }

        private void AddObjectNode(TreeNodeCollection nodes, IMetaObjectStub stub)
        {
            TreeNode node = nodes.Add(stub.ObjectGuid.ToString(), stub.Name);
            node.Tag = stub;
            foreach (Guid subObjectGuid in stub.SubObjectGuids)
            {
                AddObjectNode(node.Nodes, SystemInstances.ObjectMgr.GetMetaObjectStub(stub.ProjectHandle, subObjectGuid));
            }
        }

        private void OnMessageAdded(IMessageCategory category, IMessage message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MessageAddedEventHandler(OnMessageAdded), category, message);
                return;
            }
            // The Tag holds the category, so OnMessagesCleared can remove its messages.
            messageList.Items.Add(new ListViewItem(new[] { category.Text, message.Severity.ToString(), message.Text }) { Tag = category });
        }

        // A category's messages leave the message area when the storage clears them.
        private void OnMessagesCleared(IMessageCategory category)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MessagesClearedEventHandler(OnMessagesCleared), category);
                return;
            }
            // ToList copies the items first, so they can be removed while looping.
            foreach (ListViewItem item in messageList.Items.Cast<ListViewItem>().Where(i => i.Tag == category).ToList())
            {
                messageList.Items.Remove(item);
            }
        }
    }
}
