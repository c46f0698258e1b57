using System;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// Host command and view Guids the editor answers to, and the tappet drawing sizes in pixels.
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
	}
}
