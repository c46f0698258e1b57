using _3S.ElreVia.ToolBox;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// Selects points, segments and tappets, and drags them.
	/// </summary>
	public class CAMPointerToolBoxItem : IToolBoxItem
	{
		public string Name { get { return Strings.ToolBox_Pointer; } }
		public string Description { get { return Strings.ToolBox_Pointer_Description; } }
	}

	/// <summary>
	/// Inserts a point into the curve where a plot is clicked.
	/// </summary>
	public class CAMPointToolBoxItem : IToolBoxItem
	{
		public string Name { get { return Strings.ToolBox_Point; } }
		public string Description { get { return Strings.ToolBox_Point_Description; } }
	}

	/// <summary>
	/// Inserts a tappet where a tappet track is clicked.
	/// </summary>
	public class CAMTappetToolBoxItem : IToolBoxItem
	{
		public string Name { get { return Strings.ToolBox_Tappet; } }
		public string Description { get { return Strings.ToolBox_Tappet_Description; } }
	}
}
