using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Host;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMVersionUp;
using Xunit;
using Res = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;

namespace GMProgrammer.Tests
{
    public class GMVersionUpTests
    {
        /// <summary>A controller that answers each request with the tags the test's function gives.</summary>
        private class Controller : IOnlineDevice3
        {
            /// <summary>
            /// Called once per request. Tests replace it between calls to change the controller's
            /// replies.
            /// </summary>
            public Func<Request, Dictionary<int, byte[]>> Answer;
            public readonly List<Request> Requests = new List<Request>();

            public bool IsConnected { get; private set; } = true;

            /// <summary>
            /// Each service starts as a Request, so the test can inspect its group, command and
            /// written tags.
            /// </summary>
            public ITaggedServiceWriter CreateService(long lServiceGroup, int usCommand) => new Request { Group = lServiceGroup, Command = usCommand };

            public IServiceReader ExecuteService(ITaggedServiceWriter writer)
            {
                var request = (Request)writer;
                Requests.Add(request);
                // The reply's header is the request itself, so the group checks apply to the
                // request's own CommandGroup.
                return new Reply { Header = request, Tags = Answer(request) };
            }

            /// <summary>
            /// The async and file members throw, so any use of them on these paths fails the test.
            /// </summary>
            public IAsyncResult BeginExecuteService(ITaggedServiceWriter writer, AsyncCallback callback, object state) => throw new NotSupportedException();

            public IServiceReader EndExecuteService(IAsyncResult result) => throw new NotSupportedException();

            public void SharedConnect(object connectObject) => IsConnected = true;

            public void SharedDisconnect(object connectObject) => IsConnected = false;

            public IDirectoryFunctionService CreateDirFunctionService() => throw new NotSupportedException();

            public IFileDownload CreateFileDownload(Stream stream, string stDestinationPath) => throw new NotSupportedException();

            public object CreateFileUpload(Stream stream, string stRemoteFileName) => throw new NotSupportedException();

            public void Connect() => IsConnected = true;

            public void Disconnect() => IsConnected = false;
        }

        private class Request : ITaggedServiceWriter, IServiceHeader
        {
            public long Group;
            public int Command;
            public readonly Dictionary<int, byte[]> Tags = new Dictionary<int, byte[]>();
            /// <summary>
            /// When true, the reply's group lacks the 0x80 flag, so the reply is not treated as an
            /// answer to this request.
            /// </summary>
            public bool WrongReply;

            public IDataNodeWriter AddDataTag(int nTagId, ContentAlignment alignment) => new Tag { Request = this, TagId = (ushort)nTagId };

            public IComplexNodeWriter AddComplexTag(int nTagId) => throw new NotSupportedException();

            /// <summary>
            /// Low 16 bits of the group, with 0x80 set. For example, group 0x16A90105 gives 0x0185.
            /// </summary>
            ushort IServiceHeader.CommandGroup => (ushort)((Group & 0xFFFF) | (WrongReply ? 0 : 0x80));

            ushort IServiceHeader.Command => (ushort)Command;
        }

        private class Reply : IServiceReader
        {
            public IServiceHeader Header { get; set; }
            public Dictionary<int, byte[]> Tags;

            public IEnumerator<IServiceTagReader> GetEnumerator() => Tags.Select(t => (IServiceTagReader)new Tag { TagId = (ushort)t.Key, Data = t.Value }).GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        private class Tag : IServiceTagReader, IDataNodeWriter
        {
            public Request Request;
            public byte[] Data;

            public ushort TagId { get; set; }

            /// <summary>
            /// Reads only the first bytes of the tag, little-endian. Larger payloads are read by
            /// the code under test through ReadBytes.
            /// </summary>
            public int ReadInt() => BitConverter.ToInt32(Data, 0);

            public uint ReadUInt() => BitConverter.ToUInt32(Data, 0);

            public byte[] ReadBytes() => Data;

            public ushort ReadUShort() => BitConverter.ToUInt16(Data, 0);

            public int UnreadContentSize => Data.Length;

            public byte ReadByte() => Data[0];

            public byte[] ReadBytes(int nCount) => Data.Take(nCount).ToArray();

            public IEnumerator<IServiceTagReader> GetEnumerator() => Enumerable.Empty<IServiceTagReader>().GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            public void Write(byte byValue) => Write(new[] { byValue });

            public void Write(ushort usValue) => Write(BitConverter.GetBytes(usValue));

            public string ReadString(System.Text.Encoding encoding) => encoding.GetString(Data);

            /// <summary>
            /// Stores the data under the tag id. A second write to the same tag replaces the first.
            /// </summary>
            public void Write(byte[] data) => Request.Tags[TagId] = data;

            public void Write(string stValue, System.Text.Encoding encoding) => Write(encoding.GetBytes(stValue));

            public void Write(uint value) => Write(BitConverter.GetBytes(value));

            public void Write(int nValue) => Write(BitConverter.GetBytes(nValue));

            /// <summary>
            /// Adds no padding, so the byte assertions see only the data actually written.
            /// </summary>
            public void AlignWithFillByte(byte byFill) { }
        }

        private static readonly FieldInfo OnlineDevice = typeof(OnlineCommunications).GetField("onlineDevice3", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// Packs each int as 4 little-endian bytes. For example, 0x16A90001 becomes 01 00 A9 16.
        /// </summary>
        private static byte[] Words(params int[] words) => words.SelectMany(BitConverter.GetBytes).ToArray();

        /// <summary>
        /// A reply holding only tag 1, the result code.
        /// </summary>
        private static Dictionary<int, byte[]> Result(int result) => new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(result) };

        /// <summary>Runs the test with the controller as the connected online device.</summary>
        private static void Connected(Controller controller, Action test)
        {
            using (MainWindowTests.StartHost())
            {
                // The code under test talks to a private static field, set here by reflection.
                OnlineDevice.SetValue(null, controller);
                try
                {
                    test();
                }
                finally
                {
                    // Reset even on failure, so later tests do not talk to this fake controller.
                    OnlineDevice.SetValue(null, null);
                }
            }
        }

        private static string[] Errors() => SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Where(m => m.Severity == _3S.ElreVia.Core.Messages.Severity.Error).Select(m => m.Text).ToArray();

        [Fact]
        public void VersionUpFromTheMenuSaysNoControllerIsConnectedAndShowsNoDialog()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                var menus = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().ToList();
                ToolStripItem versionUp = menus.Single(m => m.Text == Res.GMCategoryText).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Res.Versionup_CMD);
                SystemInstances.Engine.Projects.CreateProject("Empty.project", true);

                // First click: the project has no device at all.
                versionUp.PerformClick();

                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                Assert.True(GMCommonUtil.AddNewDevice(project.Handle, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, "16A9 0001", "1.0.0.0"), "Device", out Guid _));

                // Second click: the project has a device, but there is no connection. Both clicks
                // must report the same error.
                versionUp.PerformClick();

                Assert.Equal(2, Errors().Count(e => e.StartsWith("No controller is connected")));
                // Neither click may open the dialog.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is VersionUpMainDialog);
            }
        }

        [Fact]
        public void DialogListsTheUnitsOfTheControllerAndOffersTheNewerFirmware()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Verup" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Two versions for one unit, a file matching the other unit's version, a file for a
            // unit the controller does not report, and a non-firmware file.
            foreach (string file in new[] { "AGM1CSRX16T_1.3.0.0.bin", "AGM1CSRX16T_1.1.0.0.bin", "AGM1X64D2_1.0.0.0.bin", "AGM1CSEC16TP_2.0.0.0.bin", "readme.txt" })
            {
                File.WriteAllText(Path.Combine(folder, file), "firmware");
            }

            byte[] header = new byte[32];
            // Each unit entry is 32 bytes: four ints followed by 16 zero bytes. Three all-zero
            // entries lie between the two units. The version word reads from its high byte down,
            // so 0x01020000 is 1.2.0.0.
            byte[] units = Words(1, 0x16A90001, 0x01020000, 1).Concat(new byte[16]).Concat(header).Concat(header).Concat(header)
                .Concat(Words(1, 0x16A90200, 0x01000000, 1)).Concat(new byte[16]).ToArray();
            var controller = new Controller { Answer = r => new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(0), [3] = units } };
            Connected(controller, () =>
            {
                GMOptionsHelper.VersionUpPath = folder;
                // The "AGM1CSEC16TP" file name maps to the product key "AGM1CSEC16T/P".
                Assert.Equal("AGM1CSEC16T/P", new UpdateVersion().UpdateVersionAndProductNo.Keys.Single(k => k.StartsWith("AGM1CSEC")));
                using (var dialog = new VersionUpMainDialog())
                {
                    dialog.Show();
                    var grid = (DataGridView)dialog.Controls.Find("VersionUpdataGridView", true).Single();
                    var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();

                    Assert.Equal(new[] { "Device(AGM1CSRX16T)|AGM1CSRX16T|1.2.0.0|" + Path.Combine(folder, "AGM1CSRX16T_1.3.0.0.bin"), "Slot1_64IN|AGM1X64D2|1.0.0.0|" }, rows);
                    // "No change" comes first, then every file version in ascending order,
                    // including one older than the installed 1.2.0.0.
                    Assert.Equal(new[] { Res.VersionUp_NoChange, "1.1.0.0", "1.3.0.0" }, ((List<VersionItem>)((DataGridViewComboBoxCell)grid.Rows[0].Cells[3]).DataSource).Select(v => v.Version));
                    Assert.True(dialog.Controls.Find("OK_Button", true).Single().Enabled);
                    dialog.Close();
                }

                // Closing the dialog disconnects from the controller.
                Assert.False(controller.IsConnected);
            });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void UpdateStartListsEveryUnitAndCountsOnlyTheChangedOnes()
        {
            var controller = new Controller { Answer = r => Result(0) };
            Connected(controller, () =>
            {
                var devices = new List<DeviceInfo>
                {
                    new DeviceInfo { UnitCode = "16A90001", UpdateVersion = "1.3.0.2" },
                    new DeviceInfo { UnitCode = "16A90200", UpdateVersion = Res.VersionUp_NoChange },
                };

                Assert.True(OnlineCommunications.UpdateStartCommand(devices));

                Request request = controller.Requests.Single();
                // Expected value is 0x16A9 shifted left 16, plus 0x105, i.e. 0x16A90105.
                Assert.Equal((0x16A9L << 16) + 0x105, request.Group);
                Assert.Equal(2, request.Command);
                // Tag 1 counts only the units that change, so 1 of 2.
                Assert.Equal(1, BitConverter.ToInt32(request.Tags[1], 0));
                Assert.Equal(new byte[] { 0x01, 0x00, 0xA9, 0x16, 0x02, 0x00, 0x03, 0x01, 0x00, 0x02, 0xA9, 0x16, 0, 0, 0, 0 }, request.Tags[2].Take(16));
                // The table is always 128 bytes, whatever the number of units.
                Assert.Equal(128, request.Tags[2].Length);

                controller.Answer = r => Result(1);
                // Any nonzero result code means the start failed.
                Assert.False(OnlineCommunications.UpdateStartCommand(devices));
            });
        }

        [Fact]
        public void ProgressPollsOfOneUnitKeepOneEntryWithTheLatestReplyAndErrorCode()
        {
            var controller = new Controller { Answer = r => new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(0), [2] = BitConverter.GetBytes(0), [3] = Words(1, 1) } };
            Connected(controller, () =>
            {
                // The first poll adds one entry for the unit.
                var statuses = OnlineCommunications.GetUpdateStatusCommand(new List<UpdateStatus>());
                controller.Answer = r => new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(4), [2] = BitConverter.GetBytes(1), [3] = Words(1, 1) };

                // The second poll updates that entry with the new reply and error code, instead of
                // adding another.
                UpdateStatus status = OnlineCommunications.GetUpdateStatusCommand(statuses).Single();
                Assert.Equal(4u, status.CommandReply);
                Assert.Equal(1u, status.ErrorCode);
                // The second word is shown with two digits, so 1 becomes "01".
                Assert.Equal(Tuple.Create(1, "01"), status.DeviceStatus);
            });
        }

        [Fact]
        public void ModeCommandsGoAheadOnlyOnAConfirmedReply()
        {
            var controller = new Controller();
            Connected(controller, () =>
            {
                controller.Answer = r => new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(0), [2] = BitConverter.GetBytes(2) };
                // A state value of 2 lets the command go ahead. The value 1 below does not.
                ExcuteCommandResult running = OnlineCommunications.GetGMRunOrStopCommand();
                Assert.True(running.Result);
                Assert.Equal(Res.VersionUp_ModeSwitchMessage, running.Message);

                controller.Answer = r => new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(0), [2] = BitConverter.GetBytes(1) };
                Assert.False(OnlineCommunications.GetGMRunOrStopCommand().Result);

                controller.Answer = r => Result(0);
                Assert.True(OnlineCommunications.UpdateModeChangeCommand().Result);
                // The mode change sends 1 in tag 1, and the reboot below sends 2.
                Assert.Equal(1, BitConverter.ToInt32(controller.Requests.Last().Tags[1], 0));

                controller.Answer = r => Result(0x27);
                // A nonzero result such as 0x27 fails the command.
                Assert.False(OnlineCommunications.UpdateModeChangeCommand().Result);

                controller.Answer = r =>
                {
                    r.WrongReply = true;
                    return Result(0);
                };
                // A reply whose group lacks the 0x80 flag fails the command even though its result
                // is 0.
                Assert.False(OnlineCommunications.UpdateModeChangeCommand().Result);
                Assert.False(OnlineCommunications.RebootCommand(null).Result);

                controller.Answer = r => Result(0);
                Assert.True(OnlineCommunications.RebootCommand(null).Result);
                Assert.Equal(2, BitConverter.ToInt32(controller.Requests.Last().Tags[1], 0));
            });
        }
    }
}
