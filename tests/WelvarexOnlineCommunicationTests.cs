using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Host;
using Welvarex.OnlineCommunicationHandler;
using DriveType = Welvarex.OnlineCommunicationHandler.DriveType;
using Xunit;
using Res = Welvarex.OnlineCommunicationHandler.Properties.Resources;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Tests for the online communication handler against a fake device that records every request
    /// and answers from a table.
    /// </summary>
    public class WelvarexOnlineCommunicationTests
    {
        /// <summary>One tag of a request or a reply: its data and the tags inside it.</summary>
        private class Tag : ITaggedServiceWriter, IComplexNodeWriter, IDataNodeWriter, IServiceTagReader, IServiceReader
        {
            public readonly List<Tag> Tags = new List<Tag>();
            public MemoryStream Data = new MemoryStream();

            public Tag(int id, params Tag[] tags)
            {
                TagId = (ushort)id;
                Tags.AddRange(tags);
            }

            public static Tag Of(int id, byte[] data) => new Tag(id) { Data = new MemoryStream(data) };

            /// <summary>
            /// Each value is cut to 16 bits and stored in machine byte order. On a little-endian
            /// host, Words(id, 0x1234) holds 34 12.
            /// </summary>
            public static Tag Words(int id, params int[] words) => Of(id, words.SelectMany(w => BitConverter.GetBytes((ushort)w)).ToArray());

            public ushort TagId { get; }
            public IServiceHeader Header => null;
            public int UnreadContentSize => (int)(Data.Length - Data.Position);
            public byte[] Bytes => Data.ToArray();
            /// <summary>
            /// Direct children are searched first, then each child's subtree in order; the result
            /// is null if no tag has the id.
            /// </summary>
            public Tag Find(int id) => Tags.FirstOrDefault(t => t.TagId == id) ?? Tags.Select(t => t.Find(id)).FirstOrDefault(t => t != null);

            public IDataNodeWriter AddDataTag(int nTagId, ContentAlignment alignment) => AddComplexTag(nTagId) as Tag;
            public IComplexNodeWriter AddComplexTag(int nTagId) { var tag = new Tag(nTagId); Tags.Add(tag); return tag; }
            public void Write(byte[] data) => Data.Write(data, 0, data.Length);
            public void Write(byte byValue) => Data.WriteByte(byValue);
            public void Write(ushort usValue) => Write(BitConverter.GetBytes(usValue));
            public void Write(int nValue) => Write(BitConverter.GetBytes(nValue));
            public void Write(uint value) => Write(BitConverter.GetBytes(value));
            public void Write(string stValue, System.Text.Encoding encoding) => Write(encoding.GetBytes(stValue));
            public void AlignWithFillByte(byte byFill) { }
            public byte ReadByte() => (byte)Data.ReadByte();
            /// <summary>
            /// The reader is never disposed, so Data stays open, and each read moves Data.Position
            /// on.
            /// </summary>
            public byte[] ReadBytes(int nCount) => new BinaryReader(Data).ReadBytes(nCount);
            public byte[] ReadBytes() => ReadBytes(UnreadContentSize);
            public ushort ReadUShort() => BitConverter.ToUInt16(ReadBytes(2), 0);
            public uint ReadUInt() => BitConverter.ToUInt32(ReadBytes(4), 0);
            public int ReadInt() => (int)ReadUInt();
            public string ReadString(System.Text.Encoding encoding) => encoding.GetString(ReadBytes());
            public IEnumerator<IServiceTagReader> GetEnumerator() => Tags.Cast<IServiceTagReader>().GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>A controller with drives: answers each (service group, service) with the reply tags the test gives.</summary>
        private class Drives : IOnlineDevice
        {
            /// <summary>
            /// Keyed by (service group, service). A pair with no entry makes EndExecuteService
            /// throw.
            /// </summary>
            public readonly Dictionary<(long, int), Tag[]> Replies = new Dictionary<(long, int), Tag[]>();
            /// <summary>
            /// Requests are kept in the order CreateService was called; the tests read the latest
            /// with Last().
            /// </summary>
            public readonly List<(long Group, int Service, Tag Request)> Requests = new List<(long, int, Tag)>();
            /// <summary>
            /// When set, the callback fires about 200 ms later on a pool thread. Otherwise the call
            /// reports synchronous completion and the callback is never invoked.
            /// </summary>
            public bool Late;

            public bool IsConnected => true;
            public ITaggedServiceWriter CreateService(long lServiceGroup, int usCommand) { var tag = new Tag(0); Requests.Add((lServiceGroup, usCommand, tag)); return tag; }
            /// <summary>
            /// Only the Begin/End pair works, so the handler must use the asynchronous path.
            /// </summary>
            public IServiceReader ExecuteService(ITaggedServiceWriter writer) => throw new NotSupportedException();

            public IAsyncResult BeginExecuteService(ITaggedServiceWriter writer, AsyncCallback callback, object state)
            {
                // The call is paired with the most recently created request, so each
                // BeginExecuteService must follow its own CreateService.
                var call = new Call { AsyncState = state, CompletedSynchronously = !Late, Request = Requests.Last() };
                if (Late)
                    Task.Delay(200).ContinueWith(_ => callback(call));
                return call;
            }

            public IServiceReader EndExecuteService(IAsyncResult result)
            {
                var request = ((Call)result).Request;
                // The reply tags are wrapped in a root tag with id 0, as the handler reads them.
                return Replies.TryGetValue((request.Group, request.Service), out Tag[] reply) ? new Tag(0, reply) : throw new InvalidOperationException("no drive");
            }
        }

        private class Call : IAsyncResult
        {
            public (long Group, int Service, Tag Request) Request;
            public object AsyncState { get; set; }
            public bool CompletedSynchronously { get; set; }
            /// <summary>
            /// AsyncWaitHandle is null, so the handler cannot wait on it to learn when a late reply
            /// has arrived.
            /// </summary>
            public bool IsCompleted => true;
            public WaitHandle AsyncWaitHandle => null;
        }

        /// <summary>
        /// Sub tags: 0x02 axis index, 0x03 the 32-bit value 7 read back as IndexTree, 0x04 drive
        /// type (1 gives ECAT, 2 gives RTEX), 0x06 the UTF-8 name read back as ModelNumber.
        /// </summary>
        private static Tag AxisInfo(int axis, int driveType, string name) =>
            new Tag(0x8082, Tag.Of(0x02, new[] { (byte)axis }), Tag.Of(0x03, BitConverter.GetBytes(7)), Tag.Of(0x04, new[] { (byte)driveType }), Tag.Of(0x06, System.Text.Encoding.UTF8.GetBytes(name)));

        /// <summary>
        /// The handler comes from the component manager, so each test starts the host first.
        /// </summary>
        private static IOnlineCommunicationHandler Handler() => ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IOnlineCommunicationHandler>();

        /// <summary>
        /// Gives axis 3 on service group 32833. Later requests to that axis go to this group and
        /// carry the index 3 in their axis tag.
        /// </summary>
        private static IAxis ReadAxis(Drives drives, int group = 32833)
        {
            drives.Replies[(group, 1)] = new[] { new Tag(0x8081, AxisInfo(3, 2, "A6B")) };
            return Handler().EndReadAxesList(Handler().BeginReadAxesList(drives, null, null)).Single();
        }

        [Fact]
        public void ReadAxesListScansEveryServiceGroupAndKeepsEachAxisGroup()
        {
            using (MainWindowTests.StartHost())
            {
                var drives = new Drives();
                drives.Replies[(32768, 1)] = new[] { new Tag(0x8081, AxisInfo(1, 1, "ECAT drive"), AxisInfo(2, 1, "ECAT drive 2")) };
                drives.Replies[(32833, 1)] = new[] { new Tag(0x8081, AxisInfo(3, 2, "A5B")) };
                int callbacks = 0;

                IList<IAxis> axes = Handler().EndReadAxesList(Handler().BeginReadAxesList(drives, r => callbacks++, null));

                // All four groups are asked in this order, even though 32832 and 32834 have no
                // drive and their calls throw.
                Assert.Equal(new long[] { 32768, 32832, 32833, 32834 }, drives.Requests.Select(r => r.Group));
                Assert.Equal(new byte[] { 1, 2, 3 }, axes.Select(a => a.IndexList));
                Assert.Equal(new ushort[] { 32768, 32768, 32833 }, axes.Select(a => a.ServiceGroupId));
                Assert.Equal(new[] { DriveType.ECAT, DriveType.ECAT, DriveType.RTEX }, axes.Select(a => a.DriveType).ToArray());
                Assert.Equal(7u, axes[2].IndexTree);
                Assert.Equal("A5B", axes[2].ModelNumber);
                // One scan over four groups still calls the caller's callback just once.
                Assert.Equal(1, callbacks);
            }
        }

        [Fact]
        public void ExecuteCommandsSendsEachCommandToTheAxisGroupAndReturnsTheReplies()
        {
            using (MainWindowTests.StartHost())
            {
                var drives = new Drives();
                IAxis axis = ReadAxis(drives);
                // The first word is the reply length in bytes (2), followed by the data 0x1234,
                // which comes back as {0x34, 0x12}.
                drives.Replies[(32833, 2)] = new[] { new Tag(0x8084, Tag.Words(0x800B, 2, 0x1234)) };
                var command = new DriveCommand { Command = 0x40, IndexOrTypeCode = 0x6041, SubindexOrIndex = 1, CommandData = new byte[] { 9 } };

                IList<IExecuteCommandReply> replies = Handler().EndExecuteCommands(Handler().BeginExecuteCommands(drives, axis, new IExecuteCommand[] { command }, null, null));

                Tag request = drives.Requests.Last().Request;
                Assert.Equal(new byte[] { 3 }, request.Find(0x8009).Bytes);
                // Command 0x40, a zero byte, index 0x6041 and subindex 1 in little-endian order, a
                // data length of 1, then the data byte 9.
                Assert.Equal(new byte[] { 0x40, 0, 0x41, 0x60, 1, 0, 1, 0, 9 }, request.Find(0x8083).Find(0x800A).Bytes);
                Assert.Equal(new byte[] { 0x34, 0x12 }, replies[0].Reply);
            }
        }

        private class DriveCommand : IExecuteCommand
        {
            public byte Command { get; set; }
            public ushort IndexOrTypeCode { get; set; }
            public ushort SubindexOrIndex { get; set; }
            public byte[] CommandData { get; set; }
        }

        [Fact]
        public void CurrentErrorAndWarningAreReadAndClearedOnTheAxis()
        {
            using (MainWindowTests.StartHost())
            {
                var drives = new Drives();
                IAxis axis = ReadAxis(drives);
                drives.Replies[(32833, 3)] = new[] { Tag.Words(0x800E, 0x0101, 0x0202) };
                drives.Replies[(32833, 4)] = new[] { new Tag(0x8010) };

                ICurrentErrorAndWarning current = Handler().EndReadCurrentErrorAndWarning(Handler().BeginReadCurrentErrorAndWarning(drives, axis, null, null));
                Handler().EndClearCurrentErrorAndWarning(Handler().BeginClearCurrentErrorAndWarning(drives, axis, null, null));

                Assert.Equal(new ushort[] { 0x0101, 0x0202 }, new[] { current.Error, current.Warning });
                // The clear came last, so the read request is the one before it.
                Assert.Equal(new byte[] { 3 }, drives.Requests[drives.Requests.Count - 2].Request.Find(0x800D).Bytes);
                Assert.Equal(new byte[] { 3 }, drives.Requests.Last().Request.Find(0x800F).Bytes);
            }
        }

        [Fact]
        public void ReadDriveStatesReturnsControlModeStatusWordAndSlaveState()
        {
            using (MainWindowTests.StartHost())
            {
                var drives = new Drives();
                IAxis axis = ReadAxis(drives);
                drives.Replies[(32833, 5)] = new[] { Tag.Words(0x8012, 8, 0x1237, 4) };

                IDriverStates states = Handler().EndReadDriveStates(Handler().BeginReadDriveStates(drives, axis, null, null));

                Assert.Equal(new ushort[] { 8, 0x1237, 4 }, new[] { states.ControlMode, states.StatusWord, states.SlaveState });
                Assert.Equal(new byte[] { 3 }, drives.Requests.Last().Request.Find(0x8011).Bytes);
            }
        }

        [Fact]
        public void ClearAMPMultiTurnDataSucceedsOrReportsTheAbortedService()
        {
            using (MainWindowTests.StartHost())
            {
                var drives = new Drives();
                IAxis axis = ReadAxis(drives);
                drives.Replies[(32833, 6)] = new[] { new Tag(0x8085) };
                Handler().EndClearAMPMultiTurnData(Handler().BeginClearAMPMultiTurnData(drives, axis, null, null));
                Assert.Equal(new byte[] { 3 }, drives.Requests.Last().Request.Find(0x8016).Bytes);

                // The words pair up into 32-bit values: (17, 0) gives ErrorId 17 and (4, 0) gives
                // ErrorIdSpecific 4. Of these error replies, only the abort sets Aborted.
                drives.Replies[(32833, 6)] = new[] { Tag.Words(0x8015, 17, 0, 4, 0) };
                var error = Assert.Throws<OnlineCommunicationHandlerServiceErrorException>(() => Handler().EndClearAMPMultiTurnData(Handler().BeginClearAMPMultiTurnData(drives, axis, null, null)));

                Assert.Equal((true, 17u, 4u, Res.ErrorServiceAborted), (error.Aborted, error.ErrorId, error.ErrorIdSpecific, error.Message));
                Assert.Contains(Res.ErrorClearMultiRotationData, SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Select(m => m.Text));
            }
        }

        /// <summary>
        /// The reply arrives after End has started waiting. Each reply tag maps to the named
        /// resource message, and only 0x8017 yields an aborted service error.
        /// </summary>
        [Theory]
        [InlineData(0x8013, "ErrorServiceReturnedError", false)]
        [InlineData(0x8017, "ErrorServiceConflicted", true)]
        [InlineData(0xFF7F, "ErrorUnknownService", false)]
        [InlineData(0x8099, "ErrorInvalidServiceReply", false)]
        public void AnErrorReplyThatArrivesWhileEndWaitsIsThrownByEnd(int tag, string message, bool aborted)
        {
            using (MainWindowTests.StartHost())
            {
                var drives = new Drives();
                IAxis axis = ReadAxis(drives);
                drives.Late = true;
                drives.Replies[(32833, 5)] = new[] { Tag.Words(tag, 1, 0, 0, 0) };

                Exception error = Assert.ThrowsAny<Exception>(() => Handler().EndReadDriveStates(Handler().BeginReadDriveStates(drives, axis, null, null)));

                Assert.Equal(Res.ResourceManager.GetString(message), error.Message);
                Assert.Equal(aborted, (error as OnlineCommunicationHandlerServiceErrorException)?.Aborted ?? false);
            }
        }

        [Fact]
        public void WithoutAConnectedDeviceEndThrowsTheFailureOnceAndThenRefusesTheEndedResult()
        {
            using (MainWindowTests.StartHost())
            {
                // A device for an unknown id is not connected.
                IOnlineDevice none = SystemInstances.OnlineMgr.GetOnlineDevice(Guid.NewGuid());
                var axis = ReadAxis(new Drives());
                IAsyncResult result = Handler().BeginReadDriveStates(none, axis, null, null);

                // The message begins with the fixed text of ErrorReadDriveStates, formatted here
                // with an empty detail.
                var error = Assert.Throws<OnlineCommunicationHandlerException>(() => Handler().EndReadDriveStates(result));
                Assert.StartsWith(string.Format(Res.ErrorReadDriveStates, ""), error.Message);
                // A result can be ended only once; a second End on it is refused.
                Assert.Throws<InvalidOperationException>(() => Handler().EndReadDriveStates(result));
                Assert.Throws<OnlineCommunicationHandlerException>(() => Handler().EndReadAxesList(Handler().BeginReadAxesList(none, null, null)));
            }
        }
    }
}
