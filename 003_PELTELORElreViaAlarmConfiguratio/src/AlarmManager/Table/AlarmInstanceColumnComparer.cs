/*
 * Sorts InstanceAlarmNodeBase rows by the value one column returns from GetValue. Column 0
 * compares path strings, columns 1 and 2 compare adapter names, and column 3 compares the flag's
 * text. Descending order negates the result.
 */
using System;
using System.Collections;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Table
{
    /// <summary>
    /// Compares values in two specified TreeTableViewNodes using specified column.
    /// </summary>
    internal sealed class AlarmInstanceColumnComparer : IComparer
    {
        #region Fields

        private readonly int _iColumn;
        private readonly bool _bAscending;

        #endregion

        internal AlarmInstanceColumnComparer(int iColumnIndex, bool bAscending)
        {
            _iColumn = iColumnIndex;
            _bAscending = bAscending;
        }

        #region IComparer members

        public int Compare(object x, object y)
        {
            // The arguments are cast to InstanceAlarmNodeBase, so any other object type throws
            // InvalidCastException.
            var nodeA = (InstanceAlarmNodeBase)x;
            var nodeB = (InstanceAlarmNodeBase)y;
            var iReturn = 0;
	        string valueA;
	        
            // Column indexes outside 0 to 3 leave the result at 0, so all rows compare equal.
            switch (_iColumn)
            {
                case 0: //AlarmReference
                    valueA = (string)nodeA.GetValue(_iColumn);
                    var valueB = (string)nodeB.GetValue(_iColumn);
                    iReturn = valueA.CompareTo(valueB);
                    break;
                case 1: //AlarmGroupTemplate
                case 2: //AlarmGroup
                    valueA = ((IAlarmGroupAdapter)nodeA.GetValue(_iColumn)).Name;
                    var valueB1 = ((IAlarmGroupAdapter)nodeB.GetValue(_iColumn)).Name;
                    iReturn = valueA.CompareTo(valueB1);
                    break;
                case 3: //CreateAlarm
                    // bool.ToString gives "True" or "False", so ascending order puts rows with
                    // CreateAlarm off before rows with it on.
                    valueA = ((bool)nodeA.GetValue(_iColumn)).ToString();
                    var valueB2 = ((bool)nodeB.GetValue(_iColumn)).ToString();
                    iReturn = valueA.CompareTo(valueB2);
            	break;
            }

            // Negating the result reverses the order; with "False" before "True", descending puts
            // enabled rows first.
            if (!_bAscending) iReturn = -iReturn;

            return iReturn;
        }

        #endregion
    }

}
