/*
 * Carries the outcome of a command execution: reply bytes, an aborted flag and two error codes,
 * all set once in the constructor and exposed read-only.
 */
namespace Welvarex.OnlineCommunicationHandler
{
  internal class ExecuteCommandReply : IExecuteCommandReply
  {
    private byte[] _reply;
    private bool _aborted;
    private uint _errorId;
    private uint _errorIdSpecific;

    internal ExecuteCommandReply(byte[] reply, bool aborted, uint errorId, uint errorIdSpecific)
    {
      this._reply = reply;
      this._aborted = aborted;
      this._errorId = errorId;
      this._errorIdSpecific = errorIdSpecific;
    }

    public bool Aborted
    {
      get
      {
        return this._aborted;
      }
    }

    public uint ErrorId
    {
      get
      {
        return this._errorId;
      }
    }

    public uint ErrorIdSpecific
    {
      get
      {
        return this._errorIdSpecific;
      }
    }

    /// <summary>
    /// Returns the same array passed to the constructor, not a copy, so changes to its contents are
    /// seen by every holder.
    /// </summary>
    public byte[] Reply
    {
      get
      {
        return this._reply;
      }
    }
  }
}
