/*
 * Offers a context-menu list with one entry per alarm group name returned by
 * AlarmInstanceUtilities.GetAllAlarmGroupObject. The host turns a chosen entry's index into a
 * one-element argument array through CreateBatchArguments. ExecuteBatch then passes that name to
 * the alarm manager editor controller's ExecuteChangeAlarmGroupCommand. The command shows only in
 * a context menu, and only when the frontmost editor view is also the active view and is an
 * AlarmManagerObjectEditorView.
 */
using System;
using System.Drawing;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.AlarmConfigurationEditors.Common.Commands;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Commands
{
    [TypeGuid("{33206D5B-B4F3-4BC2-B19A-9BD3446C4BBE}")]
    sealed class ChangeAlarmGroupCommand : IListCommand
    {
        #region IListCommand Members

        /// <summary>
        /// Expression-bodied, so the group list is fetched again on every read, including the read
        /// inside CreateBatchArguments.
        /// </summary>
        public string[] Subcommands => AlarmInstanceUtilities.GetAllAlarmGroupObject();

        public string[] CreateBatchArguments(int nIndex)
        {
            string[] subcommands = this.Subcommands;
            // A null list or an index at or past the end yields an empty array; with groups
            // {"A","B"}, index 1 gives {"B"} and index 2 gives {}.
            if (subcommands != null && nIndex < subcommands.Length)
            {
                return new string[] { subcommands[nIndex] };
            }

            return new string[0];
        }

        #endregion

        #region ICommand Members

        public string[] BatchCommand => new string[]{ "AlarmInstance", "ChangeAlarmGroup" };

        public string Description => Strings.ChangeAlarmGroupCommandDescription;

        public string Name => Strings.ChangeAlarmGroupCommandName;

        public Icon SmallIcon => Utils.GetIcon("AlarmGroupSmall");

        public Guid Category => Utils.GetTypeGuid(typeof(AlarmConfigCommandCategory));

        public string ToolTipText => Strings.ChangeAlarmGroupCommandDescription;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public void ExecuteBatch(string[] arguments)
        {
            // Only the first argument is used: it is the group name that CreateBatchArguments put
            // there.
            var controler = AlarmInstanceUtilities.GetAlarmManagerObjectEditorController();
            controler.ExecuteChangeAlarmGroupCommand(arguments[0]);
        }

        public bool IsVisible(bool bContextMenu)
        {
            var bResult = false;
            if (bContextMenu)
            {
                if (APEnvironment.Engine.Frame != null && APEnvironment.Engine.Frame.EditorViewInFront != null)
                {
                    // Comparing against ActiveView keeps the entry hidden when the alarm manager
                    // editor is in front but another view has the focus.
                    if (APEnvironment.Engine.Frame.EditorViewInFront == APEnvironment.Engine.Frame.ActiveView)
                    {
                        bResult = APEnvironment.Engine.Frame.EditorViewInFront is AlarmManagerObjectEditorView;
                    }
                }
            }

            return bResult;
        }

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }
        #endregion
    }
}
