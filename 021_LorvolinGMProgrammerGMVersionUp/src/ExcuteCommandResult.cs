namespace Lorvolin.GMProgrammer.GMVersionUp
{
    /// <summary>
    /// The outcome of one controller command: its flag, the value the controller replied and the
    /// message to show.
    /// </summary>
    public class ExcuteCommandResult
    {
        public bool Result { get; set; }

        public uint ResultUint { get; set; }

        public string Message { get; set; }
    }
}
