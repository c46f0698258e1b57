using System;
using System.Globalization;
using System.Text;
namespace _3S.ElreVia.AxisGroupObject {
  static class Pragma {
    public static string Pos(long lPos) {
      return "{p " + lPos.ToString(NumberFormatInfo.InvariantInfo) + "}";
    }

    public static string MessageGuid(Guid gdObj) {
      return string.Format(NumberFormatInfo.InvariantInfo,
        "{{messageguid '{0}'}}", gdObj);
    }

    public static string FullPos(Guid gdObj, long lPos) {
      return MessageGuid(gdObj) + Pos(lPos);
    }

    /// <summary>
    /// Unknown severities fall back to "error". For example, a WARNING with text "a'b" at position
    /// 12 gives "{messageguid '&lt;guid&gt;'}{p 12}", a newline, "{warning 'a$'b' show_precompile
    /// show_compile}" and a final newline.
    /// </summary>
    public static string Message(Msg msg) {
      string stSeverity = "error";
      switch (msg.Severity) {
        case Msg.ESeverity.ERROR:   stSeverity = "error"; break;
        case Msg.ESeverity.WARNING: stSeverity = "warning"; break;
        case Msg.ESeverity.INFO:    stSeverity = "info"; break;
      }
      // Doubled braces are literal braces in the format string, and {1} and {2} are the severity
      // and the escaped text.
      const string st = "{0}\n{{{1} '{2}' show_precompile show_compile}}\n";
      return string.Format(NumberFormatInfo.InvariantInfo, st,
        FullPos(msg.ObjectGuid, msg.Position), stSeverity,
        STEscape(msg.Text));
    }

    // Escapes '$' and quote characters for use inside an ST string literal.
    public static string STEscape(string st) {
      // Puts '$' before each '$' or single quote, so "$5" becomes "$$5". A null argument throws on
      // st.Length.
      var sb = new StringBuilder(st.Length);
      foreach (char c in st) {
        if (c == '$' || c == '\'') {
          sb.Append('$');
        }
        sb.Append(c);
      }
      return sb.ToString();
    }
  }
}
