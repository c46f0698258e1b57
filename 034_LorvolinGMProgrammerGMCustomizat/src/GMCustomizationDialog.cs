namespace Lorvolin.GMProgrammer.GMCustomizationDialog
{
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Controls;
    using _3S.ElreVia.Controls.Collections;
    using _3S.ElreVia.Controls.Controls;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Windows.Forms;
    using Lorvolin.GMProgrammer.GMCommon;
    using Lorvolin.GMProgrammer.GMCommon.Properties;

    /// <summary> 
    /// Customizes the command customization dialogs.
    /// </summary> 
    [TypeGuid("{41118FE8-02DB-45AF-9706-985449A4F56F}")]
    [SystemInterface("GMCustomizationDialog")]
    public class GMCustomizationDialog
    {
        /// <summary>
        /// Timer used to look for the opened dialogs.
        /// </summary>
        private Timer timer = new Timer();

        /// <summary>
        /// Command GUIDs mapped to the handlers that customize their dialogs.
        /// </summary>
        private Dictionary<Guid, EventHandler> customCmdDialog = new Dictionary<Guid, EventHandler>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GMCustomizationDialog" /> class.
        /// </summary>
        public GMCustomizationDialog()
        {
            // Each entry maps a command to the handler that the timer runs while that command
            // executes.
            customCmdDialog = new Dictionary<Guid, EventHandler>()
            {
                { GMProgrammerGuidDefine.CUSTOMIZECOMMAND, this.GetCustomizationDialogForm },
            };
            // Subscribing is deferred until all system instances exist, because the command
            // manager may not be available yet while this constructor runs.
            ComponentManager.Singleton.AllSystemInstancesCreated += new EventHandler(this.ComponentManager_AllSystemInstancesCreated);
        }

        /// <summary>
        /// Subscribes to the command execution events once all system instances are created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ComponentManager_AllSystemInstancesCreated(object sender, EventArgs e)
        {
            ICommandManager3 commandManager = SystemInstances.Engine.CommandManager as ICommandManager3;
            // If the host's command manager does not support these events, no dialog is ever
            // customized.
            if (commandManager != null)
            {
                commandManager.CommandExecuting += new EventHandler<CommandExecutingEventArgs>(this.OnCommandExecuting);
                commandManager.CommandExecuted += new EventHandler<CommandExecutedEventArgs>(this.OnCommandExecuted);
            }
        }

        /// <summary>
        /// Handler for command out-place execution.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CommandExecutedEventArgs" /> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "'sender' doesn't need to be valid and also don't need to be checked agains null values")]
        void OnCommandExecuted(object sender, CommandExecutedEventArgs e)
        {
            if (this.customCmdDialog.ContainsKey(e.CommandGuid))
            {
                // The command finishes only after its modal dialog closes, so polling ends with
                // the dialog and a later execution starts again from the customization dialog.
                this.timer.Enabled = false; // Make the timer inactive - only the 1st dialog should be modified.
                // Whichever handler is attached now (the mapped one, or GetAddCommandDialog after
                // the swap) is removed, so the next execution starts with the mapped one alone.
                this.timer.Tick -= this.customCmdDialog[e.CommandGuid];
                this.timer.Tick -= new System.EventHandler(this.GetAddCommandDialog);
                this.timer.Stop();
            }
        }

        /// <summary>
        /// Handler for command out-place execution.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CommandExecutingEventArgs" /> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "'sender' doesn't need to be valid and also don't need to be checked agains null values")]
        private void OnCommandExecuting(object sender, CommandExecutingEventArgs e)
        {
            if (this.customCmdDialog.ContainsKey(e.CommandGuid))
            {
                // Run the timer every quarter of second
                this.timer.Interval = 250;
                // Polling is needed because the dialog is shown modally inside the command, so no
                // code runs between its creation and its display except through the timer's
                // message-loop ticks.
                this.timer.Tick += this.customCmdDialog[e.CommandGuid];
                this.timer.Enabled = true;
            }
        }

        /// <summary>
        /// Get and customize form customization dialog
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Failures in customizing are ignored.")]
        private void GetCustomizationDialogForm(object sender, EventArgs e)
        {
            // The active form is expected to be the dialog opened by the command; while it is not
            // shown yet, this tick does nothing and the next one tries again.
            Form form = Form.ActiveForm;

            if (form != null)
            {
                // Dialog types are matched by name because they are internal to the host; any
                // dialog whose type name does not match is skipped and the timer simply ticks
                // again.
                if (form.GetType().ToString().Contains("_3S.CoDeSys.Frame.CustomizationDialog2"))
                {
                    try
                    {
                        Type formType = form.GetType();
                        FieldInfo[] fields = formType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);

                        foreach (FieldInfo field in fields)
                        {
                            // Both the keyboard panel and the icon panel get the same category
                            // filtering; CustomizeCommandPanel tells them apart by the control
                            // name.
                            if (field.Name.Equals("_keyboardCommandPanel") || field.Name.Equals("_cmdIconCommandPanel2"))
                            {
                                // Remove unnecessary command category
                                object gmcomponentsCategory = field.GetValue(form);
                                CustomizeCommandPanel(gmcomponentsCategory);
                            }

                            // Remove Assign Icon button from "Change Icon".
                            if (field.Name.Equals("_cmdIconLargeIconAssignButton")
                                || field.Name.Equals("_cmdIconLargeIconRemoveButton")
                                || field.Name.Equals("_cmdIconLargeIconLabel")
                                || field.Name.Equals("label5")) // language independent Large Icon
                            {
                                object cmdLargeIconControl = field.GetValue(form);
                                ((Control)cmdLargeIconControl).Visible = false;
                            }

                            if (field.Name.Equals("label4")) // Small Icon, change Icon design label to market specific
                            {
                                object cmdSmallIconLabel = field.GetValue(form);
                                ((Label)cmdSmallIconLabel).Text = Resources.CmdIconSmallIconLabel;
                            }
                        }
                    }
                    catch { }                                                                
                    finally
                    {
                        // The swap happens in finally, so even a failed customization moves the
                        // timer on to the add-command dialog and stops retrying this one. The
                        // customization dialog is edited only once per command execution.
                        this.timer.Tick -= new System.EventHandler(this.GetCustomizationDialogForm);
                        this.timer.Tick += new System.EventHandler(this.GetAddCommandDialog);
                    }
                }
            }
        }

        /// <summary>
        /// Get form and customize "Add Command"
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Failures in customizing are ignored.")]
        private void GetAddCommandDialog(object sender, EventArgs e)
        {
            Form addCommandForm = Form.ActiveForm;

            if (addCommandForm != null)
            {
                if (addCommandForm.GetType().ToString().Contains("_3S.CoDeSys.Frame.AddCommandDialog"))
                {
                    try
                    {
                        // Get the add command dialog as a type
                        Type addCommandType = addCommandForm.GetType();

                        // Get the field _commandPanel
                        FieldInfo cmdPanelField = addCommandType.GetField("_commandPanel", BindingFlags.NonPublic | BindingFlags.Instance);

                        if (cmdPanelField != null)
                        {
                            // Remove unnecessary command category
                            object commandPanel = cmdPanelField.GetValue(addCommandForm);
                            CustomizeCommandPanel(commandPanel);
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Removes unnecessary categories from a command panel and watches its selection.
        /// </summary>
        /// <param name="commandPanel">The command panel.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Failures in customizing are ignored.")]
        private void CustomizeCommandPanel(object commandPanel)
        {
            if (commandPanel != null)
            {
                try
                {
                    Type controlType = commandPanel.GetType();

                    // Fields are read by private name; if the host renames them, the lookups
                    // return null and the panel is left unchanged.
                    FieldInfo treeTableViewField = controlType.GetField("_categoriesTreeTableView", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (treeTableViewField != null)
                    {
                        List<TreeTableViewNode> nodesToRemove = new List<TreeTableViewNode>();
                        object treeTableView = treeTableViewField.GetValue(commandPanel);
                        Type type = treeTableView.GetType();
                        PropertyInfo nodesProperty = type.GetProperty("Nodes");
                        object nodes = nodesProperty.GetValue(treeTableView);

                        // A node is collected once per matching cell value, so it can appear more
                        // than once in the list.
                        foreach (TreeTableViewNode node in (TreeTableViewNodeCollection)nodes)
                        {
                            foreach (string cat in node.CellValues)
                            {
                                // Matching is on any cell text of a top-level category node;
                                // nested nodes are not examined.
                                if (GMCustomizationCommon.RemoveCategoryList.Contains(cat))
                                {
                                    // Change CMD icon is supported for GM components
                                    // This is a special case for "GM Components" category
                                    // 1. For CMD icon, keep the command whose ID has a mapping to embedded resources
                                    // 2. For CMD dialog, remove all commands of "GM Components" category
                                    if (((Control)commandPanel).Name.Equals("_cmdIconCommandPanel2")
                                        && GMCustomizationCommon.CommandIconSupported.ContainsKey(cat))
                                    {
                                        continue;
                                    }

                                    nodesToRemove.Add(node);
                                }
                            }
                        }

                        // Nodes are removed after the enumeration ends because removing them while
                        // iterating would change the collection being enumerated.
                        foreach (TreeTableViewNode nodeToRemove in nodesToRemove)
                        {
                            nodeToRemove.Remove();
                        }
                    }

                    EventInfo eventInfo = controlType.GetEvent("SelectionChanged");
                    // SelectionChanged is subscribed so commands are filtered each time a category
                    // is picked, since the commands list is refilled on selection. The add-command
                    // dialog is customized on every tick, so an earlier subscription is removed
                    // first and the panel keeps one.
                    eventInfo.RemoveEventHandler(commandPanel, new EventHandler(this.CommandPanelSelectionChanged));
                    eventInfo.AddEventHandler(commandPanel, new EventHandler(this.CommandPanelSelectionChanged));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Removes unnecessary commands of the selected category.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Failures in customizing are ignored.")]
        private void CommandPanelSelectionChanged(object sender, EventArgs e)
        {
            Control sender_control = sender as Control;
            // Child controls are looked up by their control name, which is expected to match the
            // field name.
            TreeTableView categoriesTreeTableView = sender_control != null ? sender_control.Controls["_categoriesTreeTableView"] as TreeTableView : null;
            if ((categoriesTreeTableView != null) && (categoriesTreeTableView.SelectedNodes.Count > 0))
            {
                // Only the first selected category is considered.
                foreach (string cat in categoriesTreeTableView.SelectedNodes[0].CellValues)
                {
                    if (GMCustomizationCommon.RemoveCommandList.ContainsKey(cat))
                    {
                        TreeTableView commandsTreeTableView = sender_control.Controls["_commandsTreeTableView"] as TreeTableView;
                        if (commandsTreeTableView != null)
                        {
                            try
                            {
                                List<TreeTableViewNode> nodesToRemove = new List<TreeTableViewNode>();
                                foreach (TreeTableViewNode node in commandsTreeTableView.Nodes)
                                {
                                    foreach (IconLabelTreeTableViewCellData cell in node.CellValues)
                                    {
                                        // A command node is removed when any of its label cells is
                                        // listed for the selected category.
                                        if (GMCustomizationCommon.RemoveCommandList[cat].Contains(cell.Label.ToString()))
                                        {
                                            nodesToRemove.Add(node);
                                        }
                                    }
                                }

                                foreach (TreeTableViewNode nodeToRemove in nodesToRemove)
                                {
                                    nodeToRemove.Remove();
                                }

                                // Once one matching category value has been handled, the others
                                // are skipped so the list is not filtered twice.
                                break;
                            }
                            catch { }
                        }
                    }
                }
            }
        }
    }
}
