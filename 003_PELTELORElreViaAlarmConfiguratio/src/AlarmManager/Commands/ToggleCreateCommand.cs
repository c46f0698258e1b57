/*
 * Offers a two-entry context-menu list whose entries are the localized Select and Unselect texts.
 * The host maps a chosen index to a one-element argument array through CreateBatchArguments.
 * ExecuteBatch turns that text back into a bool and hands it to the alarm manager editor
 * controller's ExecuteCreateCommand. Visibility follows the same rule as the alarm group command:
 * context menu only, with an AlarmManagerObjectEditorView both in front and active.
 */
using System;
using System.Drawing;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.AlarmConfigurationEditors.Common.Commands;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Commands
{
    [TypeGuid("{FA3BD639-8F34-4B6B-AC68-7D86402305BD}")]
    sealed class ToggleCreateCommand : IListCommand
    {
        /// <summary>
        /// These texts are both the menu labels and the values ExecuteBatch decodes, so changing
        /// Select after the menu is built would make the chosen label decode as false.
        /// </summary>
        public string Select = Strings.ToggleCreateCommandStateSelect;
        public string Unselect = Strings.ToggleCreateCommandStateUnselect;

        #region IListCommand Members

        /// <summary>
        /// A new array is built on each read, in the fixed order Select at index 0 and Unselect at
        /// index 1.
        /// </summary>
        public string[] Subcommands => new string[] { Select, Unselect };

        public string[] CreateBatchArguments(int nIndex)
        {
            string[] subcommands = this.Subcommands;
            // Index 0 gives {Select}, index 1 gives {Unselect}, and index 2 or more gives an empty
            // array.
            if (subcommands != null && nIndex < subcommands.Length)
            {
                return new string[] { subcommands[nIndex] };
            }

            return new string[0];
        }

        #endregion

        #region ICommand Members

        public string[] BatchCommand => new string[] { "AlarmInstance", "ToggleCreateAlarmCommand" };

        public string Description => Strings.ToggleCreateCommandDescription;

        public string Name => Strings.ToggleCreateCommandName;

        public Icon SmallIcon
        {
            get
            {
                return null;
            }
        }

        public Guid Category => Utils.GetTypeGuid(typeof(AlarmConfigCommandCategory));

        public string ToolTipText => Strings.ToggleCreateCommandDescription;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public void ExecuteBatch(string[] arguments)
        {
            // The string is compared with Select; Unselect or any other text gives false, so index
            // 0 ends as ExecuteCreateCommand(true) and index 1 as ExecuteCreateCommand(false).
            var bValue = arguments[0] == Select;
            var controler = AlarmInstanceUtilities.GetAlarmManagerObjectEditorController();
            controler.ExecuteCreateCommand(bValue);
        }

        public bool IsVisible(bool bContextMenu)
        {
            var bResult = false;
            if (bContextMenu)
            {
                // Both Frame and the view in front are checked for null before they are compared,
                // so the command stays hidden when no editor is open.
                if(APEnvironment.Engine.Frame != null && APEnvironment.Engine.Frame.EditorViewInFront != null)
                {
                    if(APEnvironment.Engine.Frame.EditorViewInFront == APEnvironment.Engine.Frame.ActiveView)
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
