using _3S.ElreVia.Utilities;
using System.Collections;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Summary description for FixedChoiceTreeTableViewRenderer.
    /// </summary>
    public class FixedChoiceTreeTableViewRenderer : LabelTreeTableViewRenderer
    {
        #region Fields

        private LList<object> _items = new LList<object>();

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of <see cref="FixedChoiceTreeTableViewRenderer"/>.
        /// </summary>
        /// <param name="items">The items.</param>
        public FixedChoiceTreeTableViewRenderer(ICollection items) : base(false, true)
        {
            // Capacity is only an upper bound, since items of the unknown segment type are
            // dropped.
            _items.Capacity = items.Count;
            foreach (object item in items)
            {
                // Dropping items shifts later indexes, so an int cell value indexes this filtered
                // list, not the collection passed in.
                if (item.ToString().Equals(Common.SEGMENTTYPEOFUNKNOWN))
                {
                    // Skip Unknown type
                    continue;
                }
                _items.Add(item);
            }
        }

        #endregion

        #region Overridden: LabelTreeTableViewRenderer

        /// <summary>
        /// Called to convert the value of the cell into a displayable
        /// string.
        /// </summary>
        /// <param name="value">The value or <b>null</b>.</param>
        /// <returns>The corresponding string or <b>null</b>.</returns>
        protected override string ConvertToString(object value)
        {
            // Ints outside the list and types other than int or string give null; strings are
            // shown as given.
            if (value is int && ((int)value) >= 0 && ((int)value) < _items.Count)
            {
                return base.ConvertToString(_items[(int)value]);
            }
            else if (value is string)
            {
                return base.ConvertToString(value);
            }
            else
            {
                return null;
            }
        }

        #endregion
    }
}
