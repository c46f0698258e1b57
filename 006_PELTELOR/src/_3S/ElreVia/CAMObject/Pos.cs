using _3S.ElreVia.Core.Objects;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Message with position information
	/// </summary>
	class Msg
	{
		public enum ESeverity
		{
			INFO = 0,
			WARNING = 1,
			ERROR = 2,
		}

		public ESeverity Severity { get; private set; }
		public string Text { get; private set; }
		public Guid ObjectGuid { get; private set; }
		public long Position { get; private set; }

		public Msg(ESeverity severity, string stText, Guid gdObj, long nPosition)
		{
			Severity = severity;
			Text = stText;
			ObjectGuid = gdObj;
			Position = nPosition;
		}

		public override string ToString()
		{
			return Pragma.Message(this);
		}
	}

	/// <summary>
	/// Utilities for message position pragmas and message guid pragmas
	/// </summary>
	static class Pragma
	{
		/// <summary>
		/// For example, 42 gives "{p 42}". Invariant formatting keeps the number independent of the
		/// current culture.
		/// </summary>
		public static string Pos(long lPos)
		{
			return "{p " + lPos.ToString(NumberFormatInfo.InvariantInfo) + "}";
		}

		public static string MessageGuid(Guid gdObj)
		{
			// Doubled braces produce literal braces, giving {messageguid '...'} with the guid in
			// its default hyphenated form.
			return String.Format(NumberFormatInfo.InvariantInfo, "{{messageguid '{0}'}}", gdObj);
		}

		public static string FullPos(Guid gdObj, long lPos)
		{
			return Pragma.MessageGuid(gdObj) + Pragma.Pos(lPos);
		}

		public static string Message(Msg msg)
		{
			string stMessage;
			string stType;
			switch (msg.Severity)
			{
				case Msg.ESeverity.ERROR: stType = "error"; break;
				case Msg.ESeverity.WARNING: stType = "warning"; break;
				case Msg.ESeverity.INFO: stType = "info"; break;
				// An unknown severity fails only in debug builds and falls back to "error".
				default: System.Diagnostics.Debug.Fail("not implemented"); stType = "error"; break;

			}
			string pattern = "{0}\n" + "{{{1} '{2}' show_precompile show_compile}}\n";
			stMessage = String.Format(NumberFormatInfo.InvariantInfo, pattern, FullPos(msg.ObjectGuid, msg.Position), stType, Pragma.STEscape(msg.Text));
			return stMessage;
		}

		/// <summary>
		/// Escapes dollar signs and single quotes in the message text.
		/// </summary>
		public static string STEscape(string st)
		{
			// Each $ or single quote gets a leading $, so "it's $5" becomes "it$'s $$5"; a null
			// string throws.
			StringBuilder sbResult = new StringBuilder(st.Length);
			foreach (char ch in st)
			{
				if (ch == '$' || ch == '\'')
					sbResult.Append("$");
				sbResult.Append(ch);
			}
			return sbResult.ToString();
		}
	}
}
