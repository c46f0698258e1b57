// Stand-in for the host IDE platform: the device editor. For each connector of the device it takes the registered connector editor factories that match it (GetMatch above 0, the best first) and shows their editors' pages as tabs, chosen and ordered by the registered appearance factories; it is the editors' frame, handing them the device's connectors to read or to modify, and it stores the device when it is left or closed. The IDE's generic parameter and I/O mapping pages are not rebuilt.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDeviceEditor : UserControl, IEditorView, IEditor, IConnectorEditorFrame
    {
        private readonly TabControl tabs = new TabControl { Name = "_tabControl", Dock = DockStyle.Fill };

        private readonly List<IConnectorEditor> editors = new List<IConnectorEditor>();

        private List<IEditorPage> shownPages = new List<IEditorPage>();

        private IMetaObject toModify;

        public HostDeviceEditor()
        {
            var panel = new Panel { Name = "_pnlVerticalTabControl", Dock = DockStyle.Fill };
            panel.Controls.Add(tabs);
            Controls.Add(panel);
            tabs.SelectedIndexChanged += (s, e) => ShowSelectedPage();
            Leave += (s, e) => Save(true);
            SystemInstances.OnlineMgr.AfterApplicationLogin += OnOnlineEvent;
            SystemInstances.OnlineMgr.AfterDeviceLogout += OnOnlineEvent;
            SystemInstances.OnlineMgr.OperatingStateChanged += OnOnlineEvent;
            if (SystemInstances.Engine.Frame != null)
            {
                SystemInstances.Engine.Frame.ViewClosed += OnViewClosed;
            }
        }

        public event EventHandler OnlineStateChanged;

        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        /// <summary>The pages shown, in their tabs' order.</summary>
        public IEditorPage[] Pages => shownPages.ToArray();

        /// <summary>The page of the selected tab, or null.</summary>
        public IEditorPage SelectedPage => tabs.SelectedIndex >= 0 ? shownPages[tabs.SelectedIndex] : null;

        public IEditor Editor => this;

        public Control Control => this;

        public Control[] Panes => new Control[] { tabs };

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
            throw new NotSupportedException("The stand-in's device editor runs no standard command.");
        }

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
        }

        /// <summary>The first call makes the connectors' editors; each call has them read the device again and shows their pages.</summary>
        public void Reload()
        {
            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(ProjectHandle, ObjectGuid);
            Caption = metaObject.Name;
            var device = (IDeviceObject)metaObject.Object;
            if (editors.Count == 0)
            {
                List<IConnectorEditorFactory> factories = ComponentManager.Singleton.CreateInstances<IConnectorEditorFactory>().ToList();
                foreach (IConnector connector in device.Connectors)
                {
                    // Every factory that matches the connector adds its editor (a GM page and the SoftMotion
                    // drive pages stand side by side; 036's appearance factories hide what GM leaves out),
                    // the best match first.
                    foreach (IConnectorEditorFactory factory in factories.Select(f => Tuple.Create(f, f.GetMatch(device, connector))).Where(m => m.Item2 > 0).OrderByDescending(m => m.Item2).Select(m => m.Item1))
                    {
                        IConnectorEditor editor = factory.Create(device, connector, null);
                        if (editor != null)
                        {
                            editor.ConnectorId = connector.ConnectorId;
                            editor.ConnectorEditorFrame = this;
                            editors.Add(editor);
                        }
                    }
                }
            }
            editors.ForEach(e => e.Reload());
            ShowPages(device);
        }

        /// <summary>Has each editor write what it holds into the device, and stores the device if it was fetched to modify.</summary>
        public void Save(bool bCommit)
        {
            editors.ForEach(e => e.Save(bCommit));
            if (toModify != null)
            {
                SystemInstances.ObjectMgr.SetObject(toModify, bCommit, this);
                if (bCommit)
                {
                    toModify = null;
                }
            }
        }

        public IConnector GetConnector(int nConnectorId, bool bToModify = false)
        {
            return GetAssociatedDeviceObject(bToModify)?.Connectors.FirstOrDefault(c => c.ConnectorId == nConnectorId);
        }

        /// <summary>The device as stored, or as fetched to modify until the editor stores it.</summary>
        public IDeviceObject GetAssociatedDeviceObject(bool bToModify)
        {
            if (!bToModify)
            {
                return SystemInstances.ObjectMgr.GetObjectToRead(ProjectHandle, ObjectGuid).Object as IDeviceObject;
            }
            if (toModify == null)
            {
                toModify = SystemInstances.ObjectMgr.GetObjectToModify(ProjectHandle, ObjectGuid);
            }
            return toModify.Object as IDeviceObject;
        }

        private void ShowPages(IDeviceObject device)
        {
            List<IAppearancePageFactory2> appearances = ComponentManager.Singleton.CreateInstances<IAppearancePageFactory2>().ToList();
            var pages = new List<IEditorPage>();
            foreach (IConnectorEditor editor in editors)
            {
                IConnector connector = device.Connectors.First(c => c.ConnectorId == editor.ConnectorId);
                pages.AddRange(editor.Pages.Where(p => IsShown(appearances, connector, p)));
            }
            foreach (IAppearancePageFactory2 appearance in appearances)
            {
                if (appearance.SortPages(ProjectHandle, ObjectGuid, pages, out List<IEditorPage> sortedPages) > 0)
                {
                    pages = sortedPages;
                    break;
                }
            }
            int selected = Math.Max(tabs.SelectedIndex, 0);
            tabs.TabPages.Clear();
            shownPages = pages;
            foreach (IEditorPage page in pages)
            {
                // The tab is tagged with the page's type, which pages of other plug-ins look for.
                var tab = new TabPage(page.PageName) { Tag = page.GetType().FullName };
                page.Control.Dock = DockStyle.Fill;
                tab.Controls.Add(page.Control);
                tabs.TabPages.Add(tab);
            }
            tabs.SelectedIndex = Math.Min(selected, tabs.TabCount - 1);
            ShowSelectedPage();
        }

        /// <summary>The answer of the appearance factory that answers with the highest score; a page no factory scores is shown.</summary>
        private bool IsShown(List<IAppearancePageFactory2> appearances, IConnector connector, IEditorPage page)
        {
            bool bShow = true;
            int best = 0;
            foreach (IAppearancePageFactory2 appearance in appearances)
            {
                int score = appearance.ShowEditor(ProjectHandle, ObjectGuid, connector, page, out bool bShowEditor);
                if (score > best)
                {
                    best = score;
                    bShow = bShowEditor;
                }
            }
            return bShow;
        }

        private void ShowSelectedPage()
        {
            for (int i = 0; i < shownPages.Count; i++)
            {
                if (shownPages[i] is IVisibleEditor visible)
                {
                    visible.IsHidden = i != tabs.SelectedIndex;
                }
            }
        }

        private void OnOnlineEvent(object sender, EventArgs e)
        {
            OnlineStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnViewClosed(object sender, ViewEventArgs e)
        {
            if (e.View == this)
            {
                Save(true);
                Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SystemInstances.OnlineMgr.AfterApplicationLogin -= OnOnlineEvent;
                SystemInstances.OnlineMgr.AfterDeviceLogout -= OnOnlineEvent;
                SystemInstances.OnlineMgr.OperatingStateChanged -= OnOnlineEvent;
                if (SystemInstances.Engine.Frame != null)
                {
                    SystemInstances.Engine.Frame.ViewClosed -= OnViewClosed;
                }
                editors.ForEach(e => e.Dispose());
                editors.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
