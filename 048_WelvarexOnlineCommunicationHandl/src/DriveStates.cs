/*
 * Bundles three drive state words (control mode, status word and slave state), set once in the
 * constructor and read through IDriverStates getters; nothing here decodes their bits.
 */
namespace Welvarex.OnlineCommunicationHandler
{
  internal class DriveStates : IDriverStates
  {
    private ushort _controlMode;
    private ushort _statusWord;
    private ushort _slaveState;

    internal DriveStates(ushort controlMode, ushort statusWord, ushort slaveState)
    {
      this._controlMode = controlMode;
      this._statusWord = statusWord;
      this._slaveState = slaveState;
    }

    public ushort ControlMode
    {
      get
      {
        return this._controlMode;
      }
    }

    public ushort StatusWord
    {
      get
      {
        return this._statusWord;
      }
    }

    public ushort SlaveState
    {
      get
      {
        return this._slaveState;
      }
    }
  }
}
