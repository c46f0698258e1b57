using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMSystemData;
using Xunit;
using Res = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// These tests swap the static online device of OnlineCommunications for an in-process fake
    /// controller, and put it back afterwards.
    /// </summary>
    public class GMSystemDataTests
    {
        private static readonly Guid StatusCommand = new Guid("{E7E7445F-ED20-4F72-B0BA-8D1163DD03C0}");
        private static readonly Guid HistoryCommand = new Guid("{AA14EF96-BA05-4F31-8BED-29CE3312A9B6}");

        /// <summary>A host interface answered by one function of the member name and the arguments.</summary>
        private class Fake<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            /// <summary>
            /// State lets the fake device find the Request behind a writer proxy it handed out
            /// earlier.
            /// </summary>
            public object State;

            private Fake(Func<string, object[], object> answer) : base(typeof(T)) => this.answer = answer;

            public static T Of(Func<string, object[], object> answer, object state = null) => (T)new Fake<T>(answer) { State = state }.GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Property getters arrive as "get_Name". No out arguments are returned, so a
                // member with out parameters cannot be faked this way.
                return new ReturnMessage(answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// A Request has no Data until the service writes a data node.
        /// </summary>
        private class Request
        {
            public long Group;
            public int Command;
            public byte[] Data;
        }

        /// <summary>A controller that answers each (service group, command) with the tags the test gives.</summary>
        private class Controller
        {
            /// <summary>
            /// Replies is keyed by (service group, command) and then maps tag id to raw bytes. A
            /// request without an entry throws KeyNotFoundException inside Execute.
            /// </summary>
            public readonly Dictionary<(long, int), Dictionary<int, byte[]>> Replies = new Dictionary<(long, int), Dictionary<int, byte[]>>();
            private readonly List<Request> requests = new List<Request>();
            public bool IsConnected = true;

            /// <summary>
            /// Requests are added and read under one lock and handed out as a copy, so polling
            /// never enumerates the list while a call adds to it.
            /// </summary>
            public List<Request> Requests { get { lock (requests) return requests.ToList(); } }

            public IOnlineDevice3 Device => Fake<IOnlineDevice3>.Of((name, args) =>
            {
                switch (name)
                {
                    case "get_IsConnected": return IsConnected;
                    case "SharedConnect": IsConnected = true; return null;
                    case "SharedDisconnect": IsConnected = false; return null;
                    case "CreateService": return Writer(new Request { Group = (long)args[0], Command = (int)args[1] });
                    // Any other device call runs a service: its first argument is a writer from
                    // CreateService, and the Request is recovered from that proxy's State.
                    default: return Execute((Request)((Fake<ITaggedServiceWriter>)RemotingServices.GetRealProxy(args[0])).State);
                }
            });

            /// <summary>
            /// Every writer member returns a data node writer, and any call on that stores its
            /// first argument as the request data.
            /// </summary>
            private static ITaggedServiceWriter Writer(Request request) =>
                Fake<ITaggedServiceWriter>.Of((name, args) => Fake<IDataNodeWriter>.Of((write, data) => { request.Data = (byte[])data[0]; return null; }), request);

            private IServiceReader Execute(Request request)
            {
                lock (requests) requests.Add(request);
                // For group 0x16A90100 the header command is the request's command and the header
                // group reads 0x0180.
                var header = Fake<IServiceHeader>.Of((name, args) => name == "get_Command" ? (ushort)request.Command : (ushort)((request.Group & 0xFFFF) | 0x80));
                // ReadInt and ReadUInt decode the first four bytes of the tag; any other member
                // gets the raw bytes.
                var tags = Replies[(request.Group, request.Command)].Select(t => Fake<IServiceTagReader>.Of((name, args) =>
                    name == "get_TagId" ? (ushort)t.Key : name == "ReadInt" ? BitConverter.ToInt32(t.Value, 0) : name == "ReadUInt" ? (object)BitConverter.ToUInt32(t.Value, 0) : t.Value)).ToList();
                return Fake<IServiceReader>.Of((name, args) => name == "get_Header" ? header : (object)tags.GetEnumerator());
            }
        }

        /// <summary>
        /// The field is static, so the fake stays in place for every later test until the finally
        /// block clears it.
        /// </summary>
        private static readonly FieldInfo OnlineDevice = typeof(OnlineCommunications).GetField("onlineDevice3", BindingFlags.NonPublic | BindingFlags.Static);

        private static string ErrorTable => Path.Combine(ComponentManager.Singleton.RootFolder, "Common", "ErrorTransfer.csv");

        private static void WriteErrorTable()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ErrorTable));
            // Lines starting with # are headers. Each row holds a code, two numbers, and a name,
            // an operation and a text for each of three languages; the tests read the English
            // columns.
            File.WriteAllLines(ErrorTable, new[] {
                "# code,no,no2,ja name,ja op,ja text,name,operation,text,zh name,zh op,zh text",
                "000000010000000000001FFF00000050,0101,1101,ja,ja,ja,Axis overload,Reduce the load,The axis was overloaded,zh,zh,zh",
                "000000010000000000002FFF00000051,0102,1102,ja,ja,ja,Encoder lost,Check the cable,The encoder signal was lost during motion,zh,zh,zh" });
        }

        private static IProject NewProject()
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, "16A9 0001");
            return project;
        }

        private static byte[] Words(params int[] words) => words.SelectMany(BitConverter.GetBytes).ToArray();

        private static Dictionary<int, byte[]> Ok(int result = 0, int? count = null, byte[] data = null)
        {
            // Tag 1 carries the result, tag 2 the record count and tag 3 the record bytes.
            var tags = new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(result) };
            if (count != null) tags[2] = BitConverter.GetBytes(count.Value);
            if (data != null) tags[3] = data;
            return tags;
        }

        private static bool Pump(Func<bool> done, int milliseconds = 5000)
        {
            // This polls every 25 ms with messages pumped, so 5000 ms allows up to 200 checks; a
            // last check decides the result.
            for (int i = 0; i < milliseconds / 25 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            return done();
        }

        private static List<string> Reported()
        {
            var reported = new List<string>();
            // The handler is never removed; it collects only messages added after this call.
            SystemInstances.MessageStorage.MessageAdded += (category, message) => reported.Add(message.Text);
            return reported;
        }

        [Fact]
        public void OnlineMenuHoldsBothCommandsDisabledOfflineAndTheyReportAMissingErrorTable()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                NewProject();
                var online = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "Online");
                online.ShowDropDown();
                var items = online.DropDownItems.Cast<ToolStripItem>().Where(i => i.Text == Res.CommandName_Status || i.Text == Res.CommandName_SystemDataHistory).ToList();
                Assert.Equal(2, items.Count);
                // With no controller logged in, both commands are disabled.
                Assert.All(items, i => Assert.False(i.Enabled));
                online.HideDropDown();

                List<string> reported = Reported();
                File.Delete(ErrorTable);
                frame.RunCommand(StatusCommand);
                frame.RunCommand(HistoryCommand);
                // Without the table, each command reports FileNotExist followed by the path once.
                Assert.Equal(Enumerable.Repeat(Res.FileNotExist + ErrorTable, 2), reported);

                WriteErrorTable();
                frame.RunCommand(StatusCommand);
                frame.RunCommand(HistoryCommand);
                // Once the table exists, neither command adds a message.
                Assert.Equal(2, reported.Count);
            }
        }

        [Fact]
        public void StatusMonitorShowsTheSmallestErrorAndTheControllerTimeAndItsButtonsSendTheirCodes()
        {
            using (MainWindowTests.StartHost())
            {
                NewProject();
                WriteErrorTable();
                var controller = new Controller();
                byte[] records = Words(0, 0, 0, 0x00008000, 0x100, 7, 1, 0, 0x00001ABC, 0x50);
                controller.Replies[((0x16A9L << 16) + 0x100, 3)] = Ok(data: records);
                controller.Replies[((0x16A9L << 16) + 0x101, 2)] = new Dictionary<int, byte[]> { [1] = BitConverter.GetBytes(0), [2] = Words(2024, 4, 6, 7, 8, 60, 0) };
                controller.Replies[((0x16A9L << 16) + 0x103, 1)] = Ok();
                OnlineDevice.SetValue(null, controller.Device);
                List<string> reported = Reported();
                try
                {
                    using (var view = new SystemDataView())
                    {
                        view.Show();
                        // The view polls command 3 repeatedly, so two requests show the poll has
                        // repeated.
                        Assert.True(Pump(() => controller.Requests.Count(r => r.Command == 3) >= 2));
                        // The reply holds two five-word records, but only one row is expected.
                        Assert.True(Pump(() => view.Controls.Find("EventDataGridView", true).OfType<DataGridView>().Single().Rows.Count == 1));

                        // The poll never writes data.
                        Assert.All(controller.Requests.Where(r => r.Command == 3), r => Assert.Null(r.Data));
                        DataGridViewRow row = view.Controls.Find("EventDataGridView", true).OfType<DataGridView>().Single().Rows[0];
                        Assert.Equal(new object[] { "Axis overload", "Reduce the load" }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                        // The status explanation shows four words as hex, with full-width colons;
                        // the history view uses ": " and the table text.
                        Assert.Equal(Res.InfoHead_ErrorNum + "：0101\r\n\r\n" + Res.InfoHead_explain + "：00000001 00000000 00001ABC 00000050", view.Controls.Find("Explain", true).Single().Text);
                        // The month word 4 appears as May, and a seconds word of 60 appears as 59.
                        Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 59).ToString(Res.DateFormat), view.Controls.Find("PLCTime", true).Single().Text);

                        ((Button)view.Controls.Find("rtexResetButton", true).Single()).PerformClick();
                        ((Button)view.Controls.Find("errClearButton", true).Single()).PerformClick();
                        // Both buttons use command 1 of group +0x103; the reset sends 1 and the
                        // clear sends 2, each as four bytes.
                        Assert.Equal(new[] { BitConverter.GetBytes(1), BitConverter.GetBytes(2) }, controller.Requests.Where(r => r.Group == (0x16A9L << 16) + 0x103).Select(r => r.Data));
                        Assert.Equal(new[] { Res.RTEXResetRun, Res.ErrClearRun }, reported);
                        view.Close();
                        // Closing the view disconnects the shared connection.
                        Assert.False(controller.IsConnected);
                        // Messages are pumped for a full second so that whatever the closed view
                        // still has queued runs while the fake is in place.
                        Pump(() => false, 1000);
                    }
                }
                finally
                {
                    OnlineDevice.SetValue(null, null);
                }
            }
        }

        [Theory]
        [InlineData(0x00000000, unchecked((int)0xC1000000), "CodesysError", "0300")]
        [InlineData(0x00000000, 0x11000000, "SystemError", "0002")]
        [InlineData(0x00004000, 0x00000001, "SystemError", "0002")]
        [InlineData(0x00008000, 0x00000001, "UnknownError", "UnknownError")]
        public void ACodeMissingFromTheTableIsNamedByItsFlags(int third, int fourth, string name, string number)
        {
            using (MainWindowTests.StartHost())
            {
                WriteErrorTable();
                // Five words per code, with the first two zero; the flags sit in the third and
                // fourth words.
                StatusInfo info = OnlineCommunications.AnalyseCode(new CommandInfo { Bytes = Words(0, 0, 0, third, fourth) });

                Assert.Equal(Res.ResourceManager.GetString(name), info.ErrorName);
                // When no resource has the name, the expected number is the literal itself, such
                // as "0300".
                Assert.Equal(Res.ResourceManager.GetString(number) ?? number, info.ErrorNum);
                Assert.Equal(string.Format("00000000 00000000 {0:X8} {1:X8}", third, fourth), info.Explain);
            }
        }

        [Fact]
        public void HistoryShowsALongExplanationFromTheTableAsWritten()
        {
            using (MainWindowTests.StartHost())
            {
                WriteErrorTable();
                // ErrorNum 1 with nine words is one history record.
                SystemDataInfo info = OnlineCommunications.AnalyseSystemDataCode(new CommandInfo { ErrorNum = 1, Bytes = Words(0, 1, 0, 0x00002ABC, 0x51, 0, 0, 0, 0) }).Single();

                Assert.Equal("Encoder lost", info.ErrorName);
                // The explanation is the table's text column, not its operation column.
                Assert.Equal("The encoder signal was lost during motion", info.Explain);
            }
        }

        [Fact]
        public void HistoryListsTheNewestRecordFirstAndReportsAFailedClear()
        {
            using (MainWindowTests.StartHost())
            {
                NewProject();
                WriteErrorTable();
                var controller = new Controller();
                // History records are nine words; word 0 is seconds since 1970 UTC, shown in local
                // time.
                byte[] records = Words(1000000000, 1, 0, 0x00001ABC, 0x50, 0, 0, 0, 0).Concat(Words(1100000000, 0, 0, 0x00008000, 1, 0, 0, 0, 0)).ToArray();
                controller.Replies[((0x16A9L << 16) + 0x100, 1)] = Ok(count: 2, data: records);
                controller.Replies[((0x16A9L << 16) + 0x100, 2)] = Ok(result: 5);
                OnlineDevice.SetValue(null, controller.Device);
                List<string> reported = Reported();
                try
                {
                    using (var view = new SystemDataHisView())
                    {
                        view.Show();
                        var grid = (DataGridView)view.Controls.Find("SystemDataGridView", true).Single();
                        DateTime newest = new DateTime(1970, 1, 1).AddSeconds(1100000000).ToLocalTime();
                        // 1100000000 is the later time, so the second record comes first. A code
                        // not in the table shows UnknownError.
                        Assert.Equal(new[] { newest.ToString(Res.DateFormat), Res.UnknownError, new DateTime(1970, 1, 1).AddSeconds(1000000000).ToLocalTime().ToString(Res.DateFormat), "Axis overload" },
                            grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
                        grid.ClearSelection();
                        grid.Rows[1].Selected = true;
                        Assert.Equal(Res.InfoHead_ErrorNum + ": 0101 \r\n\r\n" + Res.InfoHead_explain + ": The axis was overloaded", view.Controls.Find("Explain", true).Single().Text);

                        ((CheckBox)view.Controls.Find("UTCCheckBox", true).Single()).Checked = true;
                        // With the UTC box checked, the same time is shown as universal time.
                        Assert.Equal(newest.ToUniversalTime().ToString(Res.DateFormat), grid.Rows[0].Cells[0].Value);

                        ((Button)view.Controls.Find("historyClearButton", true).Single()).PerformClick();
                        // A clear result of 5 is reported as HistoryClearFailed.
                        Assert.Equal(new[] { Res.HistoryClearFailed }, reported);
                        view.Close();
                    }
                    Assert.False(controller.IsConnected);
                }
                finally
                {
                    OnlineDevice.SetValue(null, null);
                }
            }
        }
    }
}
