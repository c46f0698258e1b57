/*
 * Provides two combo-box cell editors for the alarm instance tree table. The alarm group editor is
 * filled once through SetAlarmGroupes and finds the entry for a cell by comparing names. The
 * template editor rebuilds its entries from the edited row at each BeginEdit and finds the entry
 * by comparing the template objects stored in each item's Tag.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.AlarmConfigurationObjects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Editor
{
    internal sealed class AlarmGroupComboboxTreeTableViewEditor : IconComboBoxTreeTableViewEditor
    {
        /// <summary>
        /// Runs parallel to Items: entry i is the text of Items[i], so an index found here is also
        /// an index into Items; null until SetAlarmGroupes runs, and GetIndexToSelect then returns
        /// -1.
        /// </summary>
        private List<string> _lstComboItems;

        internal AlarmGroupComboboxTreeTableViewEditor(List<IconComboBoxItem> comboBoxItems)
            : base(comboBoxItems)
        {
        }

        #region SetMethods

        internal void SetAlarmGroupes(IAlarmGroupObject[] alarmGroupes)
        {
            // The name list is replaced on every call; for a null argument it stays empty, so no
            // cell value matches afterward.
            _lstComboItems = new List<string>();
            if (alarmGroupes != null)
            {
                this.Items = new IconComboBoxItem[alarmGroupes.Length];
                for (var i = 0; i < alarmGroupes.Length; i++)
                {
                    // The group object itself is kept as the item's Tag, next to its name and the
                    // shared group icon.
                    var item = new IconComboBoxItem(alarmGroupes[i].MetaObject.Name, InstanceAlarmModel.DetermineIcon(), alarmGroupes[i]);
                    Items[i] = item;
                    _lstComboItems.Add(item.Text);
                }
            }
        }

        #endregion

        public override int GetIndexToSelect(object value)
        {
            var iIndexToSelect = -1;
            if (value is IAlarmGroupAdapter && _lstComboItems != null)
            {
                var iIndex = 0;
                bool bItemIsSelected = false;
                var item = ((IAlarmGroupAdapter)value).Name;
                // Linear search for the first exact, case-sensitive name match; with names
                // {"Main","Aux"}, a value named "Aux" gives 1 and "aux" gives -1.
                while (iIndex < _lstComboItems.Count && !bItemIsSelected)
                {
                    if (item.Equals(_lstComboItems[iIndex]))
                    {
                        bItemIsSelected = true;
                        iIndexToSelect = iIndex;
                    }
                    else
                        iIndex++;
                }
            }
            return iIndexToSelect;
        }
    }

    internal sealed class AlarmGroupTemplateComboboxTreeTableViewEditor : IconComboBoxTreeTableViewEditor
    {
        /// <summary>
        /// Holds the list built by the last BeginEdit; before any edit it is null and
        /// GetIndexToSelect returns -1.
        /// </summary>
        private List<IconComboBoxItem> _lstToUse;

        internal AlarmGroupTemplateComboboxTreeTableViewEditor()
            : base(new List<IconComboBoxItem>())
        {
        }

        #region Overwrite-Methods

        public override Control BeginEdit(TreeTableViewNode node, int nColumnIndex, char cImmediate, ref bool bEditComplete)
        {
            // Template choices differ per row, so they are fetched from the row's model node each
            // time editing starts, and Items is replaced before the base call starts the editor.
            var iatn = (node.View.GetModelNode(node)) as InstanceAlarmNodeBase;
            _lstToUse = iatn.GetAlarmGroupTemplateCollection();
            this.Items = _lstToUse.ToArray();

            return base.BeginEdit(node, nColumnIndex, cImmediate, ref bEditComplete);
        }

        public override int GetIndexToSelect(object value)
        {
            if (value is IAlarmGroupTemplateAdapter && _lstToUse != null)
            {
                var iIndex = 0;
                var agto = ((IAlarmGroupTemplateAdapter)value).AlarmGroupTemplateObject;

                // A missing template selects nothing, and items with a null Tag are skipped; the
                // match uses Equals on the template objects, not on the displayed names.
                if (agto == null)
                    return -1;
                while (iIndex < _lstToUse.Count)
                {
                    var agto2 = (IAlarmGroupTemplateObject)_lstToUse[iIndex].Tag;
                    if (agto2 != null && agto.Equals(agto2))
                        return iIndex;
                    iIndex++;
                }
            }
            return -1;
        }

        #endregion
    }
}
