using System;

namespace Lorvolin.GMProgrammer.GMVersionUp
{
    /// <summary>
    /// One reply of the update progress query: the command reply, the error code and the unit
    /// index with its status code ("02" done, "03" failed).
    /// </summary>
    public class UpdateStatus
    {
        public uint CommandReply { get; set; }

        public uint ErrorCode { get; set; }

        public Tuple<int, string> DeviceStatus { get; set; }
    }
}
