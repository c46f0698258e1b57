/*
 * Carries an alarm code and a warning code, both set once in the constructor; the Error property
 * exposes the value passed as alarm.
 */
namespace Welvarex.OnlineCommunicationHandler
{
  internal class CurrentErrorAndWarning : ICurrentErrorAndWarning
  {
    private ushort _alarm;
    private ushort _warning;

    internal CurrentErrorAndWarning(ushort alarm, ushort warning)
    {
      this._alarm = alarm;
      this._warning = warning;
    }

    public ushort Error
    {
      get
      {
        return this._alarm;
      }
    }

    public ushort Warning
    {
      get
      {
        return this._warning;
      }
    }
  }
}
