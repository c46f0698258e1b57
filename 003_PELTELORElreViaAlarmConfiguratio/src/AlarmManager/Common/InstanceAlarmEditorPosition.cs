/*
 * Holds a row id and a column index, fixed by the internal constructor and read through the
 * properties of IInstanceAlarmEditorPosition.
 */
namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Common
{
    internal class InstanceAlarmEditorPosition : IInstanceAlarmEditorPosition
    {
        #region Fields

        /// <summary>
        /// Protected rather than readonly, so derived classes can change these values after
        /// construction.
        /// </summary>
        protected int _id;
        protected int _column;

        #endregion

        #region Constructors

        internal InstanceAlarmEditorPosition(int id, int column)
        {
            this._id = id;
            this._column = column;
        }

        #endregion

        #region Properties

        public int Id
        {
            get { return this._id; }
        }

        public int Column
        {
            get { return this._column; }
        }
        #endregion
    }
}
