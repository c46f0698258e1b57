using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// Host command and view Guids the editor answers to, the tappet drawing sizes in pixels, and
	/// the drop-down wiring of the editor's tables.
	/// </summary>
	internal static class Common
	{
		public static readonly Guid GUID_EDITDELETE = Guids.EditDelete;
		public static readonly Guid GUID_EDITUNDO = Guids.EditUndo;
		public static readonly Guid GUID_EDITREDO = Guids.EditRedo;
		public static readonly Guid GUID_TOOLBOXVIEWFACTORY = Guids.ToolBoxViewFactory;
		public static readonly Guid GUID_PROPERTYVIEWFACTORY = Guids.PropertyViewFactory;

		/// <summary>
		/// Half the size of a tappet's cross.
		/// </summary>
		public const int TAPPETSIZE = 10;
		public const int TAPPETARROWSIZE = 4;
		public const int TAPPETTRACKHEIGHT = 50;
		/// <summary>
		/// Width of the strip left of a track that holds its ID box.
		/// </summary>
		public const int TAPPETTEXTWIDTH = 60;

		/// <summary>
		/// A chosen entry of a drop-down list in the table is taken at once, also where the list
		/// gives no dirty notice.
		/// </summary>
		public static void TakeListEntriesAtOnce(DataGridView grid)
		{
			grid.CurrentCellDirtyStateChanged += (s, e) =>
			{
				if (grid.CurrentCell is DataGridViewComboBoxCell)
					grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			};
			EventHandler chosen = (s, e) => grid.EndEdit();
			grid.EditingControlShowing += (s, e) =>
			{
				if (e.Control is ComboBox combo)
				{
					combo.SelectionChangeCommitted -= chosen;
					combo.SelectionChangeCommitted += chosen;
				}
			};
		}
	}
}
