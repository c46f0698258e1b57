/*
 * Hooks into the host's startup events and, once the UI is ready, reacts whenever the editor view
 * in front changes by starting or stopping two 250 ms timers. One timer polls the active form for
 * two kinds of dialog, hides their filter controls and prunes rows from their trees. The other
 * keeps a mailbox panel hidden while an editor with one of two captions is in front. The wiring
 * must happen in order: the constructor waits for all system instances, that handler waits for UI
 * readiness, and only then are view changes observed. Controls are found by fixed names and child
 * indices, and any failure is swallowed by empty catches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using _3S.ElreVia.Core.Components;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.VisualEditor;
using _3S.ElreVia.Core;

namespace Lorvolin.GMProgrammer.GMCustomizationDialogVisualization
{
    [TypeGuid("{D170FB3D-A7D3-4310-8D9D-C69D47E35BEB}")]
    [SystemInterface("GMCustomizationDialogVisualization")]
    public class GMCustomizationDialogVisualization
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so its handlers can change controls
        /// directly.
        /// </summary>
        Timer visuTimer = new System.Windows.Forms.Timer();
        Timer panelTimer = new System.Windows.Forms.Timer();
        public GMCustomizationDialogVisualization()
        {
            // Construction only registers a handler; nothing touches Engine until every system
            // instance exists.
            ComponentManager.Singleton.AllSystemInstancesCreated += ComponentManager_AllSystemInstancesCreated;
        }

        void ComponentManager_AllSystemInstancesCreated(object sender, EventArgs e)
        {
            Engine.UIReady += OnUIReady;
        }
        void OnUIReady()
        {
            // Unsubscribes itself so a repeated UIReady cannot attach a second view-change
            // handler.
            Engine.UIReady -= OnUIReady;
            // If the frame does not implement this interface, no view change is ever observed and
            // neither timer ever starts.
            IFrame18 frame = Engine.Frame as IFrame18;
            if (frame != null)
            {
                frame.ActiveViewChanged += Frame_ActiveViewChanged;
            }

        }
        private void Frame_ActiveViewChanged(object sender, EventArgs e)
        {
            
            if (Engine.Frame.EditorViewInFront is ICompoundVisualEditor)
            {
                // The Enabled check stops Tick being subscribed again when switching between two
                // visual editors, which would run the handler twice per tick.
                if (!visuTimer.Enabled)
                {
                    visuTimer.Interval = 250;
                    visuTimer.Tick += GetFormInVisualEditor;
                    visuTimer.Enabled = true;
                }

            }
            else
            {
                // Removing the handler here means the next start adds exactly one subscription
                // again.
                visuTimer.Enabled = false;
                visuTimer.Tick -= GetFormInVisualEditor;
                visuTimer.Stop();
            }

            // With no editor in front, the null-conditional makes both comparisons false, so the
            // panel timer stops.
            if (Engine.Frame.EditorViewInFront?.Caption == "EtherCAT_Master_SoftMotion" ||
                Engine.Frame.EditorViewInFront?.Caption == "EtherCAT_Master")
            {
                if (!panelTimer.Enabled)
                {
                    panelTimer.Interval = 250;
                    panelTimer.Tick += PanelMailboxVisible;
                    panelTimer.Enabled = true;
                }

            }
            else
            {
                panelTimer.Enabled = false;
                panelTimer.Tick -= PanelMailboxVisible;
                panelTimer.Stop();
            }

        }
        private void PanelMailboxVisible(object sender, EventArgs e)
        {
            // Re-checked on each tick so a control of another editor is never touched.
            if (Engine.Frame.EditorViewInFront?.Caption == "EtherCAT_Master_SoftMotion" ||
                Engine.Frame.EditorViewInFront?.Caption == "EtherCAT_Master")
            {
                // The mailbox panel is reached by a fixed child path where every level is index 0;
                // if the editor's layout changes, a missing level throws, and the empty catch
                // below skips that tick, so nothing is hidden.
                try
                {
                    // If any level along the path yields null, GetType is skipped and
                    // IsAssignableFrom(null) returns false, so nothing happens.
                    if (typeof(Panel).IsAssignableFrom(Engine.Frame.EditorViewInFront
                        .Control?.Controls[0]?.Controls[0]?.Controls[0].Controls[0]?.Controls[0]?.Controls["_panelMailbox"]?.GetType()))
                    {
                        var panel = (Panel)Engine.Frame.EditorViewInFront
                        .Control?.Controls[0]?.Controls[0]?.Controls[0]?.Controls[0]?.Controls[0]?.Controls["_panelMailbox"];

                        // This runs on every 250 ms tick while the editor is in front; the handler is
                        // attached once, and any attempt to show the panel sets it back to hidden.
                        panel.VisibleChanged -= HidePanel;
                        panel.VisibleChanged += HidePanel;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Setting Visible to false raises VisibleChanged again, but on an already hidden control
        /// the repeated set changes nothing, so this does not loop.
        /// </summary>
        private void HidePanel(object sender, EventArgs e)
        {
            ((Control)sender).Visible = false;
        }
        private void GetFormInVisualEditor(object sender, EventArgs e)
        {
            
            // ActiveForm is null while the application is not in the foreground, and then this
            // tick does nothing.
            Form frseForm = Form.ActiveForm;
            // The dialog is recognised by comparing its full type name as text.
            if (frseForm != null &&
                frseForm.GetType().ToString().Equals("_3S.CoDeSys.VisualEditor.Frameselection.FrameSelectionEditor"))
            {
                try
                {
                    // The string indexer returns null for a missing name, so the pattern fails; a
                    // missing intermediate control throws instead and the catch ends the tick.
                    if (frseForm.Controls["_splitContainer"] is SplitContainer splitContainer &&
                        splitContainer.Panel1.Controls["_available"].Controls["_tab"] is TabControl tabMain)
                    {
                        // These controls are hidden again on every tick, so a control that is
                        // shown again is hidden within 250 ms.
                        tabMain.Controls["_tabVisu"].Controls["_byVisu"].Controls["_filter"].Visible = false;
                        tabMain.Controls["_tabVisu"].Controls["_byVisu"].Controls["_deleteFilter"].Visible = false;

                        tabMain.Controls["_tabInstOrType"].Controls["_byTypeInstance"].Controls["_filterPanel"].Visible = false;
                        tabMain.Controls["_tabInstOrType"].Controls["_byTypeInstance"].Controls["_deleteFilter"].Visible = false;
                        // Only one tree is pruned per tick: the first tab's tree when it is
                        // selected, otherwise the second tab's tree.
                        if (tabMain.SelectedIndex == 0 &&
                            tabMain.Controls["_tabVisu"].Controls["_byVisu"].Controls["_availablePanel"]
                                .Controls["VisuNavigatorControl"]?.Controls["_ttv"] is TreeTableView ttvWhitelist)
                        {
                            RemoveVisuTtvNode(ttvWhitelist);
                        }
                        else if (tabMain.Controls["_tabInstOrType"].Controls["_byTypeInstance"].Controls["_availablePanel"]
                                .Controls["VisuNavigatorControl"]?.Controls["_ttv"] is TreeTableView ttvBlacklist)
                        {
                            RemoveVisuTtvNode(ttvBlacklist);
                        }
                    }
                }
                catch { }
            }
            else if (frseForm != null &&
                frseForm.GetType().ToString().StartsWith("_3S.CoDeSys.VisualElem.InputConfigurationEditor"))
            {
                try
                {
                    if (frseForm.Controls["_ttvAvailableActions"] is TreeTableView tree)
                    {
                        try
                        {
                            // Matches are collected first, because removing during the foreach
                            // would change the collection being enumerated.
                            List<TreeTableViewNode> nodes = new List<TreeTableViewNode>();

                            foreach (TreeTableViewNode node in tree.Nodes)
                            {
                                foreach (var cell in node.CellValues)
                                {
                                    if (cell != null &&
                                        cell is IconLabelTreeTableViewCellData data)
                                    {
                                        // Labels are compared with resource strings, so the rows
                                        // removed follow whichever resource values are loaded.
                                        if (((object)data.Label).ToString().Equals(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.VisualInputConfig_ExeCmd) ||
                                        ((object)data.Label).ToString().Equals(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.VisualInputConfig_SWFrame) ||
                                        ((object)data.Label).ToString().Equals(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.VisualInputConfig_ExeSTCode) ||
                                        ((object)data.Label).ToString().Equals(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.VisualInputConfig_FileTrans))
                                        {
                                            nodes.Add(node);
                                        }
                                    }
                                }
                            }
                            // Updates are suspended while removing so the tree redraws once, and
                            // the finally block resumes them.
                            tree.BeginUpdate();
                            foreach (var node in nodes)
                            {
                                node.Remove();
                            }
                        }
                        catch { }
                        finally
                        {
                            tree.EndUpdate();
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps only those rows whose navigator cell text equals the primary project's file name
        /// without extension and removes every other row holding such a cell. For example, a
        /// project at …\Line1.project gives "Line1": a row reading "Line1" stays and a row reading
        /// "Other" is removed. Rows that hold no cell of that type are left untouched.
        /// </summary>
        private void RemoveVisuTtvNode(TreeTableView tree)
        {
            try
            {
                List<TreeTableViewNode> nodes = new List<TreeTableViewNode>();

                foreach (TreeTableViewNode node in tree.Nodes)
                {
                    foreach (var cell in node.CellValues)
                    {
                        if (cell != null &&
                            cell.GetType().ToString().Equals("_3S.CoDeSys.VisualEditor.VisuNavigator.VisuNodeData"))
                        {
                            Type type = cell.GetType();
                            // The text is read through reflection from a non-public field; if the
                            // field is not found, no row is removed.
                            FieldInfo textField = type.GetField("_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (textField != null)
                            {
                                object value = textField.GetValue(cell);
                                if (value != null && value is string text)
                                {
                                    // With no primary project the access throws before any removal
                                    // starts, and the catch leaves the tree unchanged.
                                    string name = Path.GetFileNameWithoutExtension(Engine.Projects.PrimaryProject.Path);

                                    // string.Equals is ordinal and case-sensitive, so "line1"
                                    // would not match "Line1".
                                    if (!text.Equals(name))
                                    {
                                        nodes.Add(node);
                                    }
                                }
                            }

                        }

                    }
                }
                tree.BeginUpdate();
                foreach (var node in nodes)
                {
                    node.Remove();
                }
            }
            catch { }
            finally
            {
                tree.EndUpdate();
            }
        }
    }
}
