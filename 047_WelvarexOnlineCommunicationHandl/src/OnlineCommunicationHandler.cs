/*
 * Declares the contract for talking to drive axes on an online device, along with the exception
 * types and data interfaces it uses. Each operation is split into a Begin call and an End call.
 * The Begin call takes the device, usually an axis, a callback and a state object, and returns an
 * IAsyncResult. That result is then handed to the matching End call to obtain the outcome. Axes
 * obtained from EndReadAxesList are the values passed to the per-axis operations.
 */
using System.Collections.Generic;
using _3S.ElreVia.Core.Online;

namespace Welvarex.OnlineCommunicationHandler
{
    public class OnlineCommunicationHandlerException : System.ApplicationException
    {
        public OnlineCommunicationHandlerException(string message) : base(message)
        {
        }
        public OnlineCommunicationHandlerException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The aborted flag and both error ids are set only in the constructors and are exposed
    /// read-only.
    /// </summary>
    public class OnlineCommunicationHandlerServiceErrorException : System.ApplicationException
    {
        bool _aborted;
        uint _errorId;
        uint _errorIdSpecific;

        public OnlineCommunicationHandlerServiceErrorException(bool aborted, uint errorId, uint errorIdSpecific, string message) : base(message)
        {
            _aborted = aborted;
            _errorId = errorId;
            _errorIdSpecific = errorIdSpecific;
        }

        public OnlineCommunicationHandlerServiceErrorException(bool aborted, uint errorId, uint errorIdSpecific, string message, System.Exception innerException) : base(message, innerException)
        {
            _aborted = aborted;
            _errorId = errorId;
            _errorIdSpecific = errorIdSpecific;
        }

        public bool Aborted { get { return _aborted; } }
        public uint ErrorId { get { return _errorId; } }
        public uint ErrorIdSpecific { get { return _errorIdSpecific; } }
    }

    /// <summary>
    /// Stored as a ushort; None is 0, so it is also the default value of an uninitialized
    /// DriveType.
    /// </summary>
    public enum DriveType : ushort
    {
        None = 0,
        ECAT = 1,
        RTEX = 2
    }

    public interface IAxis
    {
        byte IndexList { get; }
        uint IndexTree { get; }
        DriveType DriveType { get; }
        ushort ID { get; }
        string ModelNumber { get; }
        string SerialNumber { get; }
        string InstancePath { get; }
        ushort ServiceGroupId { get; }
    }

    /// <summary>
    /// Instances are sent as an array through BeginExecuteCommands, with the payload carried as raw
    /// bytes in CommandData.
    /// </summary>
    public interface IExecuteCommand
    {
        byte Command { get; }
        ushort IndexOrTypeCode { get; }
        ushort SubindexOrIndex { get; }
        byte[] CommandData { get; }
    }

    /// <summary>
    /// Aborted, ErrorId and ErrorIdSpecific mirror the three values held by
    /// OnlineCommunicationHandlerServiceErrorException, alongside the raw Reply bytes.
    /// </summary>
    public interface IExecuteCommandReply
    {
        byte[] Reply { get; }
        bool Aborted { get; }
        uint ErrorId { get; }
        uint ErrorIdSpecific { get; }
    }

    public interface ICurrentErrorAndWarning
    {
        ushort Error { get; }
        ushort Warning { get; }
    }

    public interface IDriverStates
    {
        ushort ControlMode { get; }
        ushort StatusWord { get; }
        ushort SlaveState { get; }
    }

    public interface IOnlineCommunicationHandler
    {
        /// <summary>
        /// Each End method expects the IAsyncResult returned by its own Begin method, not one from
        /// another operation.
        /// </summary>
        System.IAsyncResult BeginReadAxesList(IOnlineDevice onlineDevice, System.AsyncCallback callback, object state);
        IList<IAxis> EndReadAxesList(System.IAsyncResult result);

        System.IAsyncResult BeginExecuteCommands(IOnlineDevice onlineDevice, IAxis axis, IExecuteCommand[] commands, System.AsyncCallback callback, object state);
        IList<IExecuteCommandReply> EndExecuteCommands(System.IAsyncResult result);

        System.IAsyncResult BeginReadCurrentErrorAndWarning(IOnlineDevice onlineDevice, IAxis axis, System.AsyncCallback callback, object state);
        ICurrentErrorAndWarning EndReadCurrentErrorAndWarning(System.IAsyncResult result);

        System.IAsyncResult BeginClearCurrentErrorAndWarning(IOnlineDevice onlineDevice, IAxis axis, System.AsyncCallback callback, object state);
        /// <summary>
        /// Though it returns nothing, calling this End method is still how the caller learns the
        /// clear operation has finished.
        /// </summary>
        void EndClearCurrentErrorAndWarning(System.IAsyncResult result);

        System.IAsyncResult BeginClearAMPMultiTurnData(IOnlineDevice onlineDevice, IAxis axis, System.AsyncCallback callback, object state);
        void EndClearAMPMultiTurnData(System.IAsyncResult result);

        System.IAsyncResult BeginReadDriveStates(IOnlineDevice onlineDevice, IAxis axis, System.AsyncCallback callback, object state);
        IDriverStates EndReadDriveStates(System.IAsyncResult result);
    }
}
