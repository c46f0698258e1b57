using System;
namespace _3S.ElreVia.AxisGroupObject {
  class Msg {
    public enum ESeverity
      { INFO, WARNING, ERROR }

    public ESeverity Severity { get; private set; }
    public string Text { get; private set; }
    public Guid ObjectGuid { get; private set; }
    public long Position { get; private set; }

    public Msg(ESeverity severity, string stText, Guid gdObj, long nPosition) {
      Severity = severity;
      Text = stText;
      ObjectGuid = gdObj;
      Position = nPosition;
    }

    public override string ToString() {
      return Pragma.Message(this);
    }
  }
}
