/*
 * Defines the command category that groups the cam file commands. Its Guid is read at run time
 * from the class's own TypeGuid attribute, and each command returns it as its Category.
 */
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.CAMEditor
{
	[TypeGuid("{D5742EFC-F5E7-4afa-80AA-70F0D0946949}")]
	public class CAMCommandCategory : ICommandCategory
	{
		#region Implementation of ICommandCategory

		public static Guid Guid
		{
			get { return ((TypeGuidAttribute)(typeof(CAMCommandCategory).GetCustomAttributes(typeof(TypeGuidAttribute), false)[0])).Guid; }
		}

		public string Description
		{
			get { return Strings.CamCategoryDescription; }
		}

		public string Text
		{
			get { return Strings.CamCategoryText; }
		}
		#endregion
	}
}
