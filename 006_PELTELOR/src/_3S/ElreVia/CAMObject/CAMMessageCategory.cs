/*
 * Supplies one shared message category, with the text "Cam" and no icon.
 */
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Message object source defined for cam engine and typecheck algorithms
	/// </summary>
	[TypeGuid("{DE128929-86DD-4c5e-82C8-09AA2F3D8ABE}")]
	public class CAMMessageCategory : IMessageCategory
	{
		static private CAMMessageCategory s_instance;

		/// <summary>
		/// The instance is created on the first read, and every later read returns that same
		/// object.
		/// </summary>
		static public CAMMessageCategory Instance
		{
			get
			{
				if (s_instance == null)
					s_instance = new CAMMessageCategory();
				return s_instance;
			}
		}

		#region IMessageCategory Members

		public string Text
		{
			get { return "Cam"; }
		}

		public Icon Icon
		{
			get { return null; }
		}

		#endregion
	}
}
