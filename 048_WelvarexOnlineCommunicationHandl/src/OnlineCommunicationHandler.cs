/*
 * Wraps device services for drive axes in the Begin/End asynchronous pattern. Each Begin method
 * encodes a tagged request, hands it to the IOnlineDevice with a private completion handler and
 * returns a per-operation result object. The matching End method blocks on that object's wait
 * handle, then returns the decoded data or rethrows the stored exception. Completion handlers
 * decode the reply tags into the result object and call SetCompleted, which signals the handle
 * and, when completion is asynchronous, invokes the caller's callback. Reading the axes list
 * chains one request per entry of AVAILABLE_SERVICEGROUPS, driven by the result's Step counter.
 * End can be called only once per result, because it closes and clears the handle and a second
 * call fails in Validate.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Online;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;
using System.Threading;
using System.Windows.Forms;
using Welvarex.OnlineCommunicationHandler.Properties;

namespace Welvarex.OnlineCommunicationHandler
{
	/// <summary>
	/// The handler itself holds only the service-group list. All per-operation state lives in the
	/// result objects, which travel to the completion handlers as AsyncState.
	/// </summary>
	[TypeGuid("{7A9C2B13-C613-432B-BDBA-4F90AC198758}"),
	SystemInterface("Welvarex.OnlineCommunicationHandler.IOnlineCommunicationHandler")]
	public class OnlineCommunicationHandler : IOnlineCommunicationHandler
	{

		#region Attributes & Constants
		// Class Variables and Constants

		internal const ushort SERVICEGROUP_WELVAREX = 32768;
		/// <summary>
		/// The service group ids sit next to each other: 32832, 32833 and 32834 follow one another.
		/// SERVICEGROUP_WELVAREX is 64 below them.
		/// </summary>
		internal const ushort SERVICEGROUP_RTEX = 32832;
		internal const ushort SERVICEGROUP_MINAS_A5B = 32833;
		internal const ushort SERVICEGROUP_MINAS_A6B = 32834;
		/// <summary>
		/// The order of this list is the scan order of ExecuteReadAxesList. Step 0 queries
		/// SERVICEGROUP_WELVAREX and Step 3 queries SERVICEGROUP_MINAS_A6B, and the scan ends once
		/// Step reaches Count, which is 4. Axes in the list returned by EndReadAxesList therefore
		/// come out grouped in this order.
		/// </summary>
		internal readonly LList<ushort> AVAILABLE_SERVICEGROUPS = new LList<ushort>()
		{
			SERVICEGROUP_WELVAREX,
			SERVICEGROUP_RTEX,
			SERVICEGROUP_MINAS_A5B,
			SERVICEGROUP_MINAS_A6B
		};

		#endregion // Class Variables and Constants

		#region Structs

		// Structs and internal classes
		// The class OnlineCommunicationHandlerWaitHandle is used to overwrite the standard-WaitOne-Method.
		// In the overwritten methods, the Application.DoEvents-method is called by every call of this method.
		// This misuse of the operating system can be done, because it is not supposed that CoDeSys can generate any requests during a online
		//communication operation. For an application with a new threads for WPF, this become more and more critical about the thread lock.		
		internal class OnlineCommunicationHandlerWaitHandle : EventWaitHandle
		{

			#region Constructor

			// Constructor
			//		initialState	:
			internal OnlineCommunicationHandlerWaitHandle(bool initialState) : base(initialState, EventResetMode.ManualReset)
			{ }

			#endregion // Constructor

			#region Methods
			// Methods

			public override bool WaitOne()
			{
				// Waiting in short slices lets messages be pumped between them. The limit is 6000
				// slices of 5 ms each, plus whatever time DoEvents spends handling queued
				// messages, so the real wait can run past 30 seconds when the UI is busy.
				for (int i = 0; i < 6000; ++i)
				{
					// Wait for 5ms.
					if (WaitOne(5, false)) // The WaitOne-Method is reduplicated, because the WaitOne-Method of this class can be called from the interface.
					{
						break;
					}
					// If the communication operation doesn't complete in the time 'i' is done, the connection will be treat as broken, if 'i' gets 5999, e.g if this method runs 30 sec long.
					if (i == 5999)
						return false;
				}
				// This line is reached only through the break, so true means the handle was
				// signalled. The handle is manual-reset and stays signalled, so a handle that was
				// set before End is called passes on the first slice.
				return true;
			}

			/// <summary>
			/// Every timed wait first runs Application.DoEvents. Queued Windows Forms events are
			/// therefore handled on the thread that is blocked in End, and UI handlers can run in
			/// the middle of an End call.
			/// </summary>
			public override bool WaitOne(int millisecondsTimeout, bool exitContext)
			{
				Application.DoEvents();
				return base.WaitOne(millisecondsTimeout, exitContext);
			}

			/// <summary>
			/// This overload pumps messages the same way. The parameterless WaitOne above uses only
			/// the int overload.
			/// </summary>
			public override bool WaitOne(TimeSpan timeout, bool exitContext)
			{
				Application.DoEvents();
				return base.WaitOne(timeout, exitContext);
			}

			#endregion // Methods
		}

		#endregion // Structs

		#region Classes

		// Classes/Representations of the callback-information to identify the completed method...
		internal abstract class AbstractAsyncResult : IAsyncResult
		{

			#region Attributes

			// Attributes

			protected IOnlineDevice _onlineDevice;
			/// <summary>
			/// The callback is invoked only when SetCompleted is told the completion was not
			/// synchronous.
			/// </summary>
			protected AsyncCallback _callback;
			protected object _state;
			protected bool _completedSynchronously;
			protected bool _completed;
			/// <summary>
			/// The handle is created unsignalled and manual-reset. SetCompleted sets it, End waits
			/// on it, and Dispose closes it and nulls the field, after which Validate throws.
			/// </summary>
			protected OnlineCommunicationHandlerWaitHandle _waitHandle = new OnlineCommunicationHandlerWaitHandle(false);
			/// <summary>
			/// Null means success. End rethrows a non-null value only after the wait has ended and
			/// the handle has been released.
			/// </summary>
			protected Exception _exception = null;

			#endregion // Attributes

			#region Constructors

			// Constructors

			internal AbstractAsyncResult(IOnlineDevice onlineDevice, AsyncCallback callback, object state)
			{
				// The device is kept so the completion handler can call EndExecuteService on it,
				// and so the axis scan can send its next request on the same device.
				_onlineDevice = onlineDevice;
				_callback = callback;
				_state = state;
			}

			#endregion // Constructors

			#region Properties

			// Properties

			public object AsyncState
			{
				get
				{
					return _state;
				}
			}

			/// <summary>
			/// The handle is exposed as WaitHandle, but WaitOne() is virtual. End's call through
			/// this property therefore reaches the message-pumping 30-second override, not the
			/// plain blocking wait.
			/// </summary>
			public WaitHandle AsyncWaitHandle
			{
				get
				{
					return _waitHandle;
				}
			}

			public bool CompletedSynchronously
			{
				get
				{
					return _completedSynchronously;
				}
				set
				{
					_completedSynchronously = value;
				}
			}

			public bool IsCompleted
			{
				get
				{
					return _completed;
				}
			}

			internal IOnlineDevice OnlineDevice
			{
				get
				{
					return _onlineDevice;
				}
			}

			internal Exception Exception
			{
				get
				{
					return _exception;
				}
				set
				{
					_exception = value;
				}
			}

			#endregion // Properties

			#region Public Methods

			// Marks the operation as completed and notifies the callback.
			internal void SetCompleted(bool bSynchronous, Exception ex)
			{
				// The exception and flags are written before the handle is set, so the thread
				// released in End reads the final outcome. The method can run more than once on
				// the same result: each call overwrites the exception and, when the completion is
				// asynchronous, invokes the callback again.
				_exception = ex;
				_completed = true;
				_completedSynchronously = bSynchronous;
				_waitHandle.Set();
				// When bSynchronous is true the callback is skipped. This happens when a Begin
				// method catches its own failure, so that failure is reported only through the End
				// method.
				if (this._callback != null && !bSynchronous)
					_callback(this);
			}

			#endregion // Public Methods

			#region Private / Protected

			// Private / Protected Methods / Finalizer
			// Checks ths invariants for the valid state for this communication-handler.
			internal void Validate()
			{
				// The handle is null only after Dispose has run. This check therefore turns a
				// second End call on the same result into an InvalidOperationException.
				if (this._waitHandle == null)
					throw new System.InvalidOperationException();
			}

			// Frees the WaitHandle.
			internal void Dispose()
			{
				// End calls this after the wait. Only the handle is released, so the decoded data
				// on the result object stays readable for the return statement.
				if (_waitHandle != null)
					_waitHandle.Close();

				_waitHandle = null;
			}

			#endregion // Private / Protected

		}

		/// <summary>
		/// One object carries the whole axis scan across several requests. Step indexes
		/// AVAILABLE_SERVICEGROUPS, Axes collects the axes of every group, and the same instance is
		/// passed as AsyncState for each request in the chain.
		/// </summary>
		internal class ReadAxesListAsyncResult : AbstractAsyncResult
		{

			#region Attributes

			// Attributes
			private LList<IAxis> _axes;
			/// <summary>
			/// Step starts at 0, so the first request goes to the first group in the list. Only
			/// OnReadAxesListStepCompleted advances it.
			/// </summary>
			private int _step = 0;

			#endregion // Attributes

			#region Constructors

			internal ReadAxesListAsyncResult(IOnlineDevice onlineDevice, AsyncCallback callback, object state)
				: base(onlineDevice, callback, state)
			{
				_axes = new LList<IAxis>();
			}

			#endregion // Constructors

			#region Properties

			// Properties

			internal LList<IAxis> Axes
			{
				get
				{
					return _axes;
				}
				set
				{
					_axes = value;
				}
			}

			internal int Step
			{
				get
				{
					return _step;
				}
				set
				{
					_step = value;
				}
			}

			#endregion // Properties
		}

		/// <summary>
		/// Replies fill up in the order of the reply sub-tags as OnExecuteCommandsCompleted decodes
		/// them. End returns this same list instance.
		/// </summary>
		internal class ExecuteCommandAsyncResult : AbstractAsyncResult
		{

			#region Attributes

			// Attributes
			private IAxis _axis;
			private LList<IExecuteCommandReply> _replies;

			#endregion // Attributes

			#region Constructors

			internal ExecuteCommandAsyncResult(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state)
				: base(onlineDevice, callback, state)
			{
				_axis = axis;
				_replies = new LList<IExecuteCommandReply>();
			}

			#endregion // Constructors

			#region Properties

			// Properties

			internal IAxis Axis
			{
				get
				{
					return _axis;

				}
			}

			internal LList<IExecuteCommandReply> Replies
			{
				get
				{
					return _replies;

				}
				set
				{
					_replies = value;
				}
			}

			#endregion // Properties
		}

		/// <summary>
		/// Error and Warning stay 0 unless a current-error-and-warning tag is decoded from the
		/// reply.
		/// </summary>
		internal class ReadCurrentErrorAndWarningAsyncResult : AbstractAsyncResult
		{

			#region Attributes

			// Attributes

			private IAxis _axis;
			private ushort _error;
			private ushort _warning;

			#endregion // Attributes

			#region Constructors

			internal ReadCurrentErrorAndWarningAsyncResult(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state)
				: base(onlineDevice, callback, state)
			{
				_axis = axis;
				_error = 0;
				_warning = 0;
			}

			#endregion // Constructors

			#region Properties

			// Properties

			internal IAxis Axis
			{
				get
				{
					return _axis;

				}
			}

			internal ushort Error
			{
				get
				{
					return _error;
				}
				set
				{
					_error = value;
				}
			}

			internal ushort Warning
			{
				get
				{
					return _warning;
				}
				set
				{
					_warning = value;
				}
			}

			#endregion // Properties
		}

		/// <summary>
		/// This result holds only the axis. The clear service returns no data, so success is
		/// signalled only by a null exception after the wait.
		/// </summary>
		internal class ClearCurrentErrorAndWarningAsyncResult : AbstractAsyncResult
		{

			#region Attributes

			// Attributes

			private IAxis _axis;

			#endregion // Attributes

			#region Constructors

			internal ClearCurrentErrorAndWarningAsyncResult(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state) : base(onlineDevice, callback, state)
			{
				_axis = axis;
			}

			#endregion // Constructors

			#region Properties

			// Properties

			internal IAxis Axis
			{
				get
				{
					return _axis;
				}
			}

			#endregion // Properties
		}

		internal class ClearAMPMultiTurnDataAsyncResult : AbstractAsyncResult
		{

			#region Attributes

			// Attributes
			private IAxis _axis;

			#endregion // Attributes

			#region Constructors

			internal ClearAMPMultiTurnDataAsyncResult(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state) : base(onlineDevice, callback, state)
			{
				_axis = axis;
			}

			#endregion // Constructors

			#region Properties

			// Properties

			internal IAxis Axis
			{
				get
				{
					return _axis;
				}
			}

			#endregion // Properties
		}

		/// <summary>
		/// ControlMode, StatusWord and SlaveState keep the default of 0 unless a drive-states tag
		/// is decoded. End then returns them together as a DriveStates.
		/// </summary>
		internal class ReadDriveStatesAsyncResult : AbstractAsyncResult
		{

			#region Attributes

			// Attributes

			private IAxis _axis;
			private ushort _controlMode;
			private ushort _statusWord;
			private ushort _slaveState;

			#endregion // Attributes

			#region Constructors

			internal ReadDriveStatesAsyncResult(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state)
				: base(onlineDevice, callback, state)
			{
				_axis = axis;
			}

			#endregion // Constructors

			#region Properties

			// Properties

			internal IAxis Axis
			{
				get
				{
					return _axis;

				}
			}

			internal ushort ControlMode
			{
				get
				{
					return _controlMode;
				}
				set
				{
					_controlMode = value;
				}
			}

			internal ushort StatusWord
			{
				get
				{
					return _statusWord;
				}
				set
				{
					_statusWord = value;
				}
			}

			internal ushort SlaveState
			{
				get
				{
					return _slaveState;
				}
				set
				{
					_slaveState = value;
				}
			}

			#endregion // Properties
		}

		#endregion // Classes

		#region Public Methods

		// Returns the Axes which are currently connect.
		public IAsyncResult BeginReadAxesList(IOnlineDevice onlineDevice, AsyncCallback callback, object state)
		{
			// This starts the chain at Step 0. Unlike the other Begin methods there is no try
			// block here, because ExecuteReadAxesList catches its own failures.
			ReadAxesListAsyncResult onlineCommResult = new ReadAxesListAsyncResult(onlineDevice, callback, state);
			ExecuteReadAxesList(onlineCommResult);
			// The result is returned while the scan may still be running. EndReadAxesList waits
			// until every group has been queried or the scan has failed.
			return onlineCommResult;
		}

		public IList<IAxis> EndReadAxesList(IAsyncResult result)
		{
			// Check result.
			if (result == null)
				throw new System.ArgumentNullException("result");

			// A result from any other Begin method fails this cast. That case is also reported as
			// an ArgumentNullException, the same as a null result.
			ReadAxesListAsyncResult onlineCommResult = result as ReadAxesListAsyncResult;

			// Is the cast not successful?
			if (onlineCommResult == null)
				throw new System.ArgumentNullException("result");

			// Throws if End has already run on this result.
			onlineCommResult.Validate();
			// This blocks for up to about 30 seconds while pumping UI messages. A wait that runs
			// out counts as a broken connection.
			if (!onlineCommResult.AsyncWaitHandle.WaitOne())
				throw new OnlineCommunicationHandlerException(Resources.ErrorDeviceNotConnected);
			// The handle is disposed before the exception check, so it is released on the error
			// path as well.
			onlineCommResult.Dispose();

			if (onlineCommResult.Exception != null)
				throw onlineCommResult.Exception;

			// The list holds the axes of every group whose reply could be decoded. A group whose
			// reply failed contributes nothing, and an empty list means no group reported an axis.
			return onlineCommResult.Axes;
		}

		// Executes the commands on the given axis.
		public IAsyncResult BeginExecuteCommands(IOnlineDevice onlineDevice, IAxis axis, IExecuteCommand[] commands, AsyncCallback callback, object state)
		{
			// The result is created before the try, so a failure while encoding or sending can
			// still be recorded on it and returned to the caller.
			ExecuteCommandAsyncResult onlineCommResult = new ExecuteCommandAsyncResult(onlineDevice, axis, callback, state);

			try
			{
				// The request goes to the axis's own service group, and the service id selects the
				// operation within that group.
				ITaggedServiceWriter serviceWriter = onlineDevice.CreateService((long)axis.ServiceGroupId, (byte)OnlineService.OS_EXECUTE_COMMANDS);
				// All commands sit inside one complex tag. The axis-id data tag comes first,
				// followed by one data tag per command in array order.
				IComplexNodeWriter commandsNodeWriter = ((IComplexNodeWriter)serviceWriter).AddComplexTag((int)OnlineServiceTags.OS_EC_COMMANDS_TAG);
				IDataNodeWriter axisIdNodeWriter = commandsNodeWriter.AddDataTag((int)OnlineServiceTags.OS_EC_AXIS_ID_TAG, ContentAlignment.Align40);
				// The axis ids are written as IndexList, and fill bytes then pad the tag to its
				// alignment.
				axisIdNodeWriter.Write(axis.IndexList);
				axisIdNodeWriter.AlignWithFillByte((byte)0);

				IAsyncResult result;
				// A null commands array throws here and is reported through the catch below. An
				// empty array sends only the axis-id tag.
				foreach (IExecuteCommand command in commands)
				{
					IDataNodeWriter commandNodeWriter = commandsNodeWriter.AddDataTag((int)OnlineServiceTags.OS_EC_COMMAND_TAG, ContentAlignment.Align40);
					// Each command is laid out as: the command, one zero byte, IndexOrTypeCode,
					// SubindexOrIndex, the data length as a ushort, the data itself, then fill
					// bytes. For example, 3 bytes of CommandData are written as a length of 3
					// followed by those 3 bytes.
					commandNodeWriter.Write(command.Command);
					commandNodeWriter.Write((byte)0);
					commandNodeWriter.Write(command.IndexOrTypeCode);
					commandNodeWriter.Write(command.SubindexOrIndex);
					commandNodeWriter.Write((ushort)command.CommandData.Length);
					commandNodeWriter.Write(command.CommandData);
					commandNodeWriter.AlignWithFillByte((byte)0);
				}

				// The result object travels as AsyncState, which is how OnExecuteCommandsCompleted
				// finds it again.
				result = onlineDevice.BeginExecuteService(serviceWriter, OnExecuteCommandsCompleted, onlineCommResult);
				// On synchronous completion the handler is called directly here. The handler
				// passes false to SetCompleted, so the caller's callback runs before this Begin
				// method returns.
				if (result.CompletedSynchronously)
					OnExecuteCommandsCompleted(result);
			}

			catch (Exception ex)
			{
				// Any failure while encoding or starting the request, such as a null axis or
				// device, is wrapped with the ErrorExecuteCommand text. The result then completes
				// synchronously, so the callback is skipped and only End rethrows the error.
				onlineCommResult.SetCompleted(true, new OnlineCommunicationHandlerException(String.Format(Resources.ErrorExecuteCommand, ex.Message)));
			}

			return onlineCommResult;
		}

		public IList<IExecuteCommandReply> EndExecuteCommands(IAsyncResult result)
		{
			// Check result.
			if (result == null)
				throw new System.ArgumentNullException("result");

			ExecuteCommandAsyncResult onlineCommResult = result as ExecuteCommandAsyncResult;

			// Is the cast not successful?
			if (onlineCommResult == null)
				throw new System.ArgumentNullException("result");

			onlineCommResult.Validate();
			// This is the same bounded, message-pumping wait as in EndReadAxesList.
			if (!onlineCommResult.AsyncWaitHandle.WaitOne())
				throw new OnlineCommunicationHandlerException(Resources.ErrorDeviceNotConnected);
			onlineCommResult.Dispose();

			if (onlineCommResult.Exception != null)
				throw onlineCommResult.Exception;

			// The list holds one reply per sub-tag of the replies tag, in the order they appeared.
			return onlineCommResult.Replies;
		}

		// Reads the current error and warning of the drive.
		public IAsyncResult BeginReadCurrentErrorAndWarning(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state)
		{
			ReadCurrentErrorAndWarningAsyncResult onlineCommResult = new ReadCurrentErrorAndWarningAsyncResult(onlineDevice, axis, callback, state);

			try
			{
				ITaggedServiceWriter serviceWriter = onlineDevice.CreateService((long)axis.ServiceGroupId, (byte)OnlineService.OS_READ_CURRENT_ERROR_AND_WARNING);
				// Unlike the command request, the axis-id tag is added directly to the service
				// writer, with no enclosing complex tag.
				IDataNodeWriter axisIdNodeWriter = ((IComplexNodeWriter)serviceWriter).AddDataTag((int)OnlineServiceTags.OS_RCEW_AXIS_ID_TAG, ContentAlignment.Align40);
				axisIdNodeWriter.Write(axis.IndexList);
				axisIdNodeWriter.AlignWithFillByte((byte)0);

				// The completion path is the same as in BeginExecuteCommands. If the device
				// completes synchronously, the handler, and with it the caller's callback, runs
				// before this method returns.
				IAsyncResult result = onlineDevice.BeginExecuteService(serviceWriter, OnReadCurrentErrorAndWarningCompleted, onlineCommResult);
				if (result.CompletedSynchronously)
					OnReadCurrentErrorAndWarningCompleted(result);
			}

			catch (Exception ex)
			{
				// Failures before the request is sent complete the result synchronously and carry
				// the ErrorReadCurrentErrorAndWarning text.
				onlineCommResult.SetCompleted(true, new OnlineCommunicationHandlerException(String.Format(Resources.ErrorReadCurrentErrorAndWarning, ex.Message)));
			}

			return onlineCommResult;
		}

		public ICurrentErrorAndWarning EndReadCurrentErrorAndWarning(IAsyncResult result)
		{
			// Check result.
			if (result == null)
				throw new System.ArgumentNullException("result");

			ReadCurrentErrorAndWarningAsyncResult onlineCommResult = result as ReadCurrentErrorAndWarningAsyncResult;

			// Is the cast not successful?
			if (onlineCommResult == null)
				throw new System.ArgumentNullException("result");

			onlineCommResult.Validate();
			if (!onlineCommResult.AsyncWaitHandle.WaitOne())
				throw new OnlineCommunicationHandlerException(Resources.ErrorDeviceNotConnected);
			onlineCommResult.Dispose();

			if (onlineCommResult.Exception != null)
				throw onlineCommResult.Exception;

			// The values are built from the two ushorts the handler read, with error first and
			// warning second.
			return new CurrentErrorAndWarning(onlineCommResult.Error, onlineCommResult.Warning);
		}

		// Clears the current error and warning of the drive.
		public IAsyncResult BeginClearCurrentErrorAndWarning(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state)
		{
			ClearCurrentErrorAndWarningAsyncResult onlineCommResult = new ClearCurrentErrorAndWarningAsyncResult(onlineDevice, axis, callback, state);

			try
			{
				ITaggedServiceWriter serviceWriter = onlineDevice.CreateService((long)axis.ServiceGroupId, (byte)OnlineService.OS_CLEAR_CURRENT_ERROR_AND_WARNING);
				// The request is a single axis-id tag, encoded the same way as in the other axis
				// services.
				IDataNodeWriter axisIdNodeWriter = ((IComplexNodeWriter)serviceWriter).AddDataTag((int)OnlineServiceTags.OS_CCEW_AXIS_ID_TAG, ContentAlignment.Align40);
				axisIdNodeWriter.Write(axis.IndexList);
				axisIdNodeWriter.AlignWithFillByte((byte)0);

				IAsyncResult result = onlineDevice.BeginExecuteService(serviceWriter, OnClearCurrentErrorAndWarningCompleted, onlineCommResult);
				if (result.CompletedSynchronously)
					OnClearCurrentErrorAndWarningCompleted(result);
			}

			catch (Exception ex)
			{
				// As in the other Begin methods, this catch records the error without invoking the
				// callback.
				onlineCommResult.SetCompleted(true, new OnlineCommunicationHandlerException(String.Format(Resources.ErrorClearCurrentErrorAndWarning, ex.Message)));
			}

			return onlineCommResult;
		}

		public void EndClearCurrentErrorAndWarning(IAsyncResult result)
		{
			// Check result.
			if (result == null)
				throw new System.ArgumentNullException("result");

			ClearCurrentErrorAndWarningAsyncResult onlineCommResult = result as ClearCurrentErrorAndWarningAsyncResult;

			// Is the cast not successful?
			if (onlineCommResult == null)
				throw new System.ArgumentNullException("result");

			onlineCommResult.Validate();
			if (!onlineCommResult.AsyncWaitHandle.WaitOne())
				throw new OnlineCommunicationHandlerException(Resources.ErrorDeviceNotConnected);
			onlineCommResult.Dispose();

			// The method returns nothing; success is simply the absence of a stored exception.
			if (onlineCommResult.Exception != null)
				throw onlineCommResult.Exception;
		}

		// Clears the multi turn data of the drive (AMP only).
		public IAsyncResult BeginClearAMPMultiTurnData(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state)
		{
			ClearAMPMultiTurnDataAsyncResult onlineCommResult = new ClearAMPMultiTurnDataAsyncResult(onlineDevice, axis, callback, state);

			try
			{
				// This uses the same single axis-id request as the clear-error service. Only the
				// service id and the tag id differ.
				ITaggedServiceWriter serviceWriter = onlineDevice.CreateService((long)axis.ServiceGroupId, (byte)OnlineService.OS_CLEAR_AMP_MULTITURN_DATA);
				IDataNodeWriter axisIdNodeWriter = ((IComplexNodeWriter)serviceWriter).AddDataTag((int)OnlineServiceTags.OS_CMTD_AXIS_ID_TAG, ContentAlignment.Align40);
				axisIdNodeWriter.Write(axis.IndexList);
				axisIdNodeWriter.AlignWithFillByte((byte)0);

				IAsyncResult result = onlineDevice.BeginExecuteService(serviceWriter, OnClearAMPMultiTurnDataCompleted, onlineCommResult);
				if (result.CompletedSynchronously)
					OnClearAMPMultiTurnDataCompleted(result);
			}

			catch (Exception ex)
			{
				// Failures before the request is sent carry the ErrorClearAMPMultiTurnData text.
				onlineCommResult.SetCompleted(true, new OnlineCommunicationHandlerException(String.Format(Resources.ErrorClearAMPMultiTurnData, ex.Message)));
			}

			return onlineCommResult;
		}

		public void EndClearAMPMultiTurnData(IAsyncResult result)
		{
			// Check result.
			if (result == null)
				throw new System.ArgumentNullException("result");

			ClearAMPMultiTurnDataAsyncResult onlineCommResult = result as ClearAMPMultiTurnDataAsyncResult;

			// Is the cast not successful?
			if (onlineCommResult == null)
				throw new System.ArgumentNullException("result");

			onlineCommResult.Validate();
			if (!onlineCommResult.AsyncWaitHandle.WaitOne())
				throw new OnlineCommunicationHandlerException(Resources.ErrorDeviceNotConnected);
			onlineCommResult.Dispose();

			if (onlineCommResult.Exception != null)
				throw onlineCommResult.Exception;
		}

		// Reads the current states of the drive (AMP only).
		public IAsyncResult BeginReadDriveStates(IOnlineDevice onlineDevice, IAxis axis, AsyncCallback callback, object state)
		{
			ReadDriveStatesAsyncResult onlineCommResult = new ReadDriveStatesAsyncResult(onlineDevice, axis, callback, state);

			try
			{

				ITaggedServiceWriter serviceWriter = onlineDevice.CreateService((long)axis.ServiceGroupId, (byte)OnlineService.OS_READ_DRIVE_STATES);
				// This request uses the generic OS_AXIS_ID_TAG rather than an axis tag specific to
				// this service.
				IDataNodeWriter axisIdNodeWriter = ((IComplexNodeWriter)serviceWriter).AddDataTag((int)OnlineServiceTags.OS_AXIS_ID_TAG, ContentAlignment.Align40);
				axisIdNodeWriter.Write(axis.IndexList);
				axisIdNodeWriter.AlignWithFillByte((byte)0);

				IAsyncResult result = onlineDevice.BeginExecuteService(serviceWriter, OnReadDriveStatesCompleted, onlineCommResult);
				if (result.CompletedSynchronously)
					OnReadDriveStatesCompleted(result);
			}

			catch (Exception ex)
			{
				onlineCommResult.SetCompleted(true, new OnlineCommunicationHandlerException(String.Format(Resources.ErrorReadDriveStates, ex.Message)));
			}

			return onlineCommResult;
		}

		public IDriverStates EndReadDriveStates(IAsyncResult result)
		{

			// Check result.
			if (result == null)
				throw new System.ArgumentNullException("result");

			// Cast by AbstractAsyncResult.
			ReadDriveStatesAsyncResult onlineCommResult = result as ReadDriveStatesAsyncResult;

			// Is the cast not successful?
			if (onlineCommResult == null)
			{
				throw new System.ArgumentNullException("result");
			}

			onlineCommResult.Validate();
			if (!onlineCommResult.AsyncWaitHandle.WaitOne())
				throw new OnlineCommunicationHandlerException(Resources.ErrorDeviceNotConnected);
			onlineCommResult.Dispose();

			if (onlineCommResult.Exception != null)
			{
				throw onlineCommResult.Exception;
			}

			// This line is reached only when no exception was stored, so the three words are the
			// ones decoded from the reply.
			return new DriveStates(onlineCommResult.ControlMode, onlineCommResult.StatusWord, onlineCommResult.SlaveState);
		}

		#endregion // Public Methods

		#region Private / Internal Methods

		// Private / Internal Methods
		private void ExecuteReadAxesList(ReadAxesListAsyncResult onlineCommHandlerResult)
		{
			try
			{
				// Each step sends a drive-info read to the group at index Step. No tags are added
				// to this request.
				ITaggedServiceWriter serviceWriter = onlineCommHandlerResult.OnlineDevice.CreateService((long)AVAILABLE_SERVICEGROUPS[onlineCommHandlerResult.Step], (byte)OnlineService.OS_DRIVEINFO_READ);
				// Completion goes to OnReadAxesListStepCompleted, which advances Step and calls
				// this method again. The groups are therefore queried one after another, never at
				// the same time. When every request completes synchronously, this recursion goes
				// at most four calls deep.
				IAsyncResult result = onlineCommHandlerResult.OnlineDevice.BeginExecuteService(serviceWriter, OnReadAxesListStepCompleted, onlineCommHandlerResult);

				if (result.CompletedSynchronously)
					OnReadAxesListStepCompleted(result);
			}

			catch (Exception ex)
			{
				// A failure to create or send any request ends the whole scan with an error, and
				// End then rethrows it instead of returning axes found earlier. False is passed
				// here, so the caller's callback runs even when this happens inside
				// BeginReadAxesList.
				onlineCommHandlerResult.SetCompleted(false, new OnlineCommunicationHandlerException(ex.Message, ex));
			}
		}

		/// <summary>
		/// Decodes one group's reply, then moves the scan on to the next group. If AsyncState is
		/// not a ReadAxesListAsyncResult, the method returns without advancing. That scan is then
		/// never completed, and End only returns once its wait times out.
		/// </summary>
		private void OnReadAxesListStepCompleted(IAsyncResult result)
		{
			// Get the own online-communication-handler-result from method ExecuteReadAxesList.
			ReadAxesListAsyncResult abstractResult = result.AsyncState as ReadAxesListAsyncResult;

			// Not successful, invalid state, ignore that.
			if (abstractResult == null)
				return;

			// Any exception while ending or decoding the reply is swallowed. The scan goes on to
			// the next group, and that group's error is never reported to End.
			try
			{
				// Ending the service here is what yields the reply reader for this step.
				IServiceReader serviceReader = abstractResult.OnlineDevice.EndExecuteService(result);
				// Only AXISINFO_LIST tags are used. Other top-level tags, including error tags,
				// are skipped without effect.
				foreach (IServiceTagReader tagReader in serviceReader)
				{
					// 0x80 0x81 (AXISINFO_LIST)
					if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_AXISINFO_LIST_TAG)
					{
						// Axes go into a local list and reach Axes only after the whole list tag
						// has been read. An exception midway therefore drops all axes of that list
						// tag, while earlier list tags in the same reply keep theirs.
						LList<IAxis> readAxes = new LList<IAxis>();
						// Sub-tags other than AXISINFO are ignored.
						foreach (IServiceTagReader axisInfoTagReader in tagReader)
						{
							// 0x80 0x82 (AXISINFO)
							if ((OnlineServiceTags)axisInfoTagReader.TagId == OnlineServiceTags.OS_AXISINFO_TAG)
							{
								// Reset the attributes first.
								byte axisNumber = 255;
								// These defaults remain for any sub-tag the drive leaves out: axis
								// number 255, station UInt32.MaxValue, drive type 0, error state
								// UInt16.MaxValue and empty names.
								uint station = UInt32.MaxValue;
								DriveType driveType = 0;
								ushort errorState = UInt16.MaxValue;
								string displayName = string.Empty;
								string esiName = string.Empty;
								string vendor = string.Empty;
								// Unknown sub-tags are skipped. If a sub-tag appears twice, the
								// later value wins.
								foreach (IServiceTagReader axisInfoSubTagReader in axisInfoTagReader)
								{
									// 0x02
									if ((OnlineServiceTags)axisInfoSubTagReader.TagId == OnlineServiceTags.OS_AXIS_NUMBER_TAG)
										axisNumber = axisInfoSubTagReader.ReadByte();
									// 0x03
									else if ((OnlineServiceTags)axisInfoSubTagReader.TagId == OnlineServiceTags.OS_STATION_ADDRESS_TAG)
										station = (uint)axisInfoSubTagReader.ReadInt();
									// 0x04
									else if ((OnlineServiceTags)axisInfoSubTagReader.TagId == OnlineServiceTags.OS_DRIVE_TYPE_TAG)
										driveType = (DriveType)axisInfoSubTagReader.ReadByte();
									// 0x05
									else if ((OnlineServiceTags)axisInfoSubTagReader.TagId == OnlineServiceTags.OS_ERROR_TAG)
										errorState = axisInfoSubTagReader.ReadUShort();
									// 0x06
									else if ((OnlineServiceTags)axisInfoSubTagReader.TagId == OnlineServiceTags.OS_DISPLAY_NAME_TAG)
										displayName = axisInfoSubTagReader.ReadString(System.Text.Encoding.UTF8);
									// 0x07
									else if ((OnlineServiceTags)axisInfoSubTagReader.TagId == OnlineServiceTags.OS_ESI_NAME_TAG)
										esiName = axisInfoSubTagReader.ReadString(System.Text.Encoding.UTF8);
									// 0x08
									else if ((OnlineServiceTags)axisInfoSubTagReader.TagId == OnlineServiceTags.OS_VENDOR_NAME_TAG)
										vendor = axisInfoSubTagReader.ReadString(System.Text.Encoding.UTF8);
								}
								// Each axis is given AVAILABLE_SERVICEGROUPS[Step], the group that
								// answered. This value is read before Step is advanced further
								// down.
								readAxes.Add(new Axis(axisNumber, station, driveType, errorState, displayName, esiName, vendor, AVAILABLE_SERVICEGROUPS[abstractResult.Step]));
							}
						}
						// All axes are scanned and all available axes are added to the axes-list of the onlineCommHandlerResult.
						abstractResult.Axes.AddRange(readAxes);
					}
				}
			}
			catch
			{
				// No drive found in ServiceGroup. --> means: no axes available.
			}

			// This is always true after the early return above, so every reply, whether decoded or
			// failed, advances the scan.
			if (abstractResult != null)
			{
				abstractResult.Step++;
				// Step takes the values 1, 2 and 3 to start the next requests. At 4 it equals
				// Count, the scan completes with a null exception, and End returns whatever Axes
				// holds at that point.
				if (abstractResult.Step < AVAILABLE_SERVICEGROUPS.Count)
					ExecuteReadAxesList(abstractResult);
				else
					abstractResult.SetCompleted(false, null);
			}
		}

		/// <summary>
		/// Turns the reply into Replies or a stored exception. Each recognised top-level tag calls
		/// SetCompleted, so if several arrive, the last one decides what End sees. A reply with no
		/// tags never completes the result, and End then waits until its time limit.
		/// </summary>
		private void OnExecuteCommandsCompleted(IAsyncResult result)
		{
			// Get the own online-communication-handler-result from method BeginExecuteCommands.
			ExecuteCommandAsyncResult abstractResult = result.AsyncState as ExecuteCommandAsyncResult;

			// Not successful, invalid state, ignore that.
			if (abstractResult == null)
				return;

			try
			{
				// Exceptions from EndExecuteService land in the catch below and keep their message
				// and inner exception.
				IServiceReader serviceReader = abstractResult.OnlineDevice.EndExecuteService(result);
				foreach (IServiceTagReader tagReader in serviceReader)
				{
					// 0x80 0x84 (EC_REPLIES_TAG)
					if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_EC_REPLIES_TAG)
					{
						byte[] data = null;
						bool isDiscreteVariable = false;
						uint typeCode = 0;
						uint variableAddress = 0;
						// Every sub-tag yields exactly one reply, even an unknown one, which then
						// carries null data, false and zeros. The replies keep the order of the
						// sub-tags.
						foreach (IServiceTagReader replyTagReader in tagReader)
						{
							// The values are reset for each sub-tag, so nothing decoded for one
							// reply carries over into the next.
							data = null;
							isDiscreteVariable = false;
							typeCode = 0;
							variableAddress = 0;

							// 0x80 0x0B
							if ((OnlineServiceTags)replyTagReader.TagId == OnlineServiceTags.OS_EC_REPLY_BYTE_STRING_TAG)
							{
								ushort dataLength = replyTagReader.ReadUShort();	// Read the length of the data.
								// The data is the next dataLength bytes; for example, a length of
								// 2 yields a 2-byte array.
								data = replyTagReader.ReadBytes(dataLength);
							}
							// 0x80 0x14
							else if ((OnlineServiceTags)replyTagReader.TagId == OnlineServiceTags.OS_EC_VARIABLE_INFO_TAG)
							{
								// Marks the reply as a discrete variable. The type code and the
								// address are each read only if four bytes remain, and otherwise
								// stay 0.
								isDiscreteVariable = true;

								if(replyTagReader.UnreadContentSize >= 4)
									typeCode = replyTagReader.ReadUInt();

								if(replyTagReader.UnreadContentSize >= 4)
									variableAddress = replyTagReader.ReadUInt();
							}
							// 0x80 0x0C
							else if ((OnlineServiceTags)replyTagReader.TagId == OnlineServiceTags.OS_EC_VARIABLE_ADDRESS_TAG)
							{
								// Here the type code is read without a size check; only the
								// address is optional.
								typeCode = replyTagReader.ReadUInt();

								if (replyTagReader.UnreadContentSize >= 4)
									variableAddress = replyTagReader.ReadUInt();
							}
							abstractResult.Replies.Add(new ExecuteCommandReply(data, isDiscreteVariable, typeCode, variableAddress));
						}
						// The result completes only after all sub-tags are decoded, so End sees
						// the complete list.
						abstractResult.SetCompleted(false, null);
					}
					// 0x80 0x15 (ABORTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_ABORTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						// Both codes are optional. With only 4 bytes left, just errorCode is read
						// and detailErrorCode stays 0; with 8 bytes, both are read.
						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						// The first argument is true for abort and conflict replies and false for
						// the service-error reply.
						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceAborted));
					}
					// 0x80 0x13 (SERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						// Unlike in abort and conflict replies, the error code is read here
						// without a size check; only the detail code is optional.
						errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(false, errorCode, detailErrorCode, Resources.ErrorServiceReturnedError));
					}
					// 0xFF 0x7F (Syntax Error-Tag)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SYNTAXERROR_TAG)
					{
						ushort serviceError = tagReader.ReadUShort();
						// Unknown service and unknown service group share one message. Every other
						// syntax-error code maps to ErrorServiceFailed.
						if (serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE || serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE_GROUP)
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorUnknownService));
						else
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorServiceFailed));
					}
					// 0x80 0x17 (CONFLICTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_CONFLICTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceConflicted));
					}
					else // no valid tag found, called method ends here with error.
					{
						// Any other top-level tag is treated as an invalid reply and completes the
						// result with an error.
						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorInvalidServiceReply));
					}
				}
			}
			catch (Exception ex)
			{
				// Set method completed as error.
				abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(ex.Message, ex));
			}
		}

		/// <summary>
		/// Handles the reply the same way as OnExecuteCommandsCompleted, with the
		/// current-error-and-warning tag as the success case.
		/// </summary>
		private void OnReadCurrentErrorAndWarningCompleted(IAsyncResult result)
		{
			// Get the own online-communication-handler-result from method BeginReadCurrentErrorAndWarning.
			ReadCurrentErrorAndWarningAsyncResult abstractResult = result.AsyncState as ReadCurrentErrorAndWarningAsyncResult;

			// Not successful, invalid state, ignore that.
			if (abstractResult == null)
				return;

			try
			{
				IServiceReader serviceReader = abstractResult.OnlineDevice.EndExecuteService(result);
				foreach (IServiceTagReader tagReader in serviceReader)
				{
					// 0x80 0x0E (CURRENTERRORANDWARNING_TAG)
					if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_CURRENTERRORANDWARNING_TAG)
					{
						// Error is read before Warning, so the two ushorts must appear in that
						// order in the tag.
						abstractResult.Error = tagReader.ReadUShort();
						abstractResult.Warning = tagReader.ReadUShort();
						abstractResult.SetCompleted(false, null);
					}
					// 0x80 0x15 (ABORTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_ABORTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceAborted));
					}
					// 0x80 0x13 (SERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(false, errorCode, detailErrorCode, Resources.ErrorServiceReturnedError));
					}
					// 0xFF 0x7F (Syntax Error-Tag)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SYNTAXERROR_TAG)
					{
						ushort serviceError = tagReader.ReadUShort();
						if (serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE || serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE_GROUP)
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorUnknownService));
						else
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorServiceFailed));
					}
					// 0x80 0x17 (CONFLICTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_CONFLICTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceConflicted));
					}
					else // no valid tag found, called method ends here with error.
						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorInvalidServiceReply));
				}
			}
			catch (Exception ex)
			{
				// Set method completed as error.
				abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(ex.Message, ex));
			}
		}

		/// <summary>
		/// Success here is an OK tag whose payload is not read. The error tags are decoded as in
		/// the other handlers.
		/// </summary>
		private void OnClearCurrentErrorAndWarningCompleted(IAsyncResult result)
		{
			// Get the own online-communication-handler-result from method BeginClearCurrentErrorAndWarning.
			ClearCurrentErrorAndWarningAsyncResult abstractResult = result.AsyncState as ClearCurrentErrorAndWarningAsyncResult;

			// Not successful, invalid state, ignore that.
			if (abstractResult == null)
				return;

			try
			{
				IServiceReader serviceReader = abstractResult.OnlineDevice.EndExecuteService(result);
				foreach (IServiceTagReader tagReader in serviceReader)
				{
					// 0x80 0x10 (OK_TAG)
					if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_OK_TAG)
						abstractResult.SetCompleted(false, null);
					// 0x80 0x15 (ABORTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_ABORTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceAborted));
					}
					// 0x80 0x13 (SERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(false, errorCode, detailErrorCode, Resources.ErrorServiceReturnedError));
					}
					// 0xFF 0x7F (Syntax Error-Tag)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SYNTAXERROR_TAG)
					{
						ushort serviceError = tagReader.ReadUShort();
						if (serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE || serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE_GROUP)
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorUnknownService));
						else
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorServiceFailed));
					}
					// 0x80 0x17 (CONFLICTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_CONFLICTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceConflicted));
					}
					else // no valid tag found, called method ends here with error.
						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorInvalidServiceReply));
				}
			}
			catch (Exception ex)
			{
				// Set method completed as error.
				abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(ex.Message, ex));
			}
		}

		/// <summary>
		/// Any tag other than STATEMENT_SUCCESSFUL, including unrecognised ones, completes the
		/// result with an error and also reports a message through Engine.MessageService.
		/// </summary>
		private void OnClearAMPMultiTurnDataCompleted(IAsyncResult result)
		{
			// Get the own online-communication-handler-result from method BeginClearAMPMultiTurnData.
			ClearAMPMultiTurnDataAsyncResult abstractResult = result.AsyncState as ClearAMPMultiTurnDataAsyncResult;

			// Not successful, invalid state, ignore that.
			if (abstractResult == null)
				return;

			try
			{
				IServiceReader serviceReader = abstractResult.OnlineDevice.EndExecuteService(result);
				foreach (IServiceTagReader tagReader in serviceReader)
				{
					// 0x80 0x85 (STATEMENT_SUCCESSFUL)
					if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_STATEMENT_SUCCESSFUL)
						abstractResult.SetCompleted(false, null);
					else
					{
						// 0x80 0x15 (ABORTERROR_TAG)
						if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_ABORTERROR_TAG)
						{
							// Reset the attributes first.
							uint errorCode = 0;
							uint detailErrorCode = 0;

							if (tagReader.UnreadContentSize >= 4)
								errorCode = tagReader.ReadUInt();
							if (tagReader.UnreadContentSize >= 4)
								detailErrorCode = tagReader.ReadUInt();

							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceAborted));
						}
						// 0x80 0x13 (SERROR_TAG)
						else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SERROR_TAG)
						{
							// Reset the attributes first.
							uint errorCode = 0;
							uint detailErrorCode = 0;

							errorCode = tagReader.ReadUInt();
							if (tagReader.UnreadContentSize >= 4)
								detailErrorCode = tagReader.ReadUInt();

							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(false, errorCode, detailErrorCode, Resources.ErrorServiceReturnedError));
						}
						// 0xFF 0x7F (Syntax Error-Tag)
						else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SYNTAXERROR_TAG)
						{
							ushort serviceError = tagReader.ReadUShort();
							if (serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE || serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE_GROUP)
								abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorUnknownService));
							else
								abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorServiceFailed));
						}
						// 0x80 0x17 (CONFLICTERROR_TAG)
						else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_CONFLICTERROR_TAG)
						{
							// Reset the attributes first.
							uint errorCode = 0;
							uint detailErrorCode = 0;

							if (tagReader.UnreadContentSize >= 4)
								errorCode = tagReader.ReadUInt();
							if (tagReader.UnreadContentSize >= 4)
								detailErrorCode = tagReader.ReadUInt();

							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceConflicted));
						}
						else // no valid tag found, called method ends here with error.
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorInvalidServiceReply));

						// This runs after SetCompleted, so a thread waiting in End may already
						// have been released by the time the message is reported. The message is
						// reported once for each failing tag.
						Engine.MessageService.Error(Resources.ErrorClearMultiRotationData);
					}
				}
			}
			catch (Exception ex)
			{
				// Set method completed as error.
				abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(ex.Message, ex));
			}
		}

		/// <summary>
		/// Uses the same reply handling as the other handlers, with the drive-states tag as the
		/// success case.
		/// </summary>
		private void OnReadDriveStatesCompleted(IAsyncResult result)
		{
			// Get the own online-communication-handler-result from method BeginReadDriveStates.
			ReadDriveStatesAsyncResult abstractResult = result.AsyncState as ReadDriveStatesAsyncResult;

			// Not successful, invalid state, ignore that.
			if (abstractResult == null)
				return;

			try
			{
				IServiceReader serviceReader = abstractResult.OnlineDevice.EndExecuteService(result);
				foreach (IServiceTagReader tagReader in serviceReader)
				{
					// 0x80 0x12 (DSTATES_TAG)
					if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_DSTATES_TAG)
					{
						// The read order is control mode, then status word, then slave state, and
						// EndReadDriveStates passes the values to DriveStates in that same order.
						abstractResult.ControlMode = tagReader.ReadUShort();
						abstractResult.StatusWord = tagReader.ReadUShort();
						abstractResult.SlaveState = tagReader.ReadUShort();
						abstractResult.SetCompleted(false, null);
					}
					// 0x80 0x15 (ABORTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_ABORTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceAborted));
					}
					// 0x80 0x13 (SERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(false, errorCode, detailErrorCode, Resources.ErrorServiceReturnedError));
					}
					// 0x80 0x17 (CONFLICTERROR_TAG)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_CONFLICTERROR_TAG)
					{
						// Reset the attributes first.
						uint errorCode = 0;
						uint detailErrorCode = 0;

						if (tagReader.UnreadContentSize >= 4)
							errorCode = tagReader.ReadUInt();
						if (tagReader.UnreadContentSize >= 4)
							detailErrorCode = tagReader.ReadUInt();

						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerServiceErrorException(true, errorCode, detailErrorCode, Resources.ErrorServiceConflicted));
					}
					// 0xFF 0x7F (Syntax Error-Tag)
					else if ((OnlineServiceTags)tagReader.TagId == OnlineServiceTags.OS_SYNTAXERROR_TAG)
					{
						ushort serviceError = tagReader.ReadUShort();
						if (serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE || serviceError == (ushort)OnlineServiceError.OS_UNKNOWN_SERVICE_GROUP)
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorUnknownService));
						else
							abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorServiceFailed));
					}
					else // no valid tag found, called method ends here with error.
						abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(Resources.ErrorInvalidServiceReply));
				}
			}
			catch (Exception ex)
			{
				// Set method completed as error.
				abstractResult.SetCompleted(false, new OnlineCommunicationHandlerException(ex.Message, ex));
			}
		}

		#endregion // Private / Internal Methods
	}
}
