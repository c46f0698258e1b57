/*
 * Hosts a device-editor page that shows a connected controller's clock and lets the user set it.
 * Showing the page (IsHidden false) connects through the primary project's top-level device object
 * and starts a polling loop. The shared asyncProcFlg picks which loop runs, device only or device
 * plus PC clock, and a running loop stops at its next check once the flag changes. Each poll and
 * the Update button run a tagged service on a worker thread: the get service yields a ten-int list
 * of date, time and zone values, and the set service writes one tag per field plus an eight-byte
 * zone tag. Failures go to TerminateProcess, which stops polling, disconnects and shows the
 * not-connected panel. The first successful read also fills the static strings that
 * CreatePrintPainter prints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Printing;

using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;

using _3S.ElreVia.Core.Online;

using Lorvolin.GMProgrammer.GMCommon;

using ContentAlignment = _3S.ElreVia.Core.Online.ContentAlignment;
 
namespace Lorvolin.GMProgrammer.GMTimeSetting {
    /// <summary>
    /// Summary description for TimeSettingPage.
    /// </summary>
    public class TimeSettingPage : UserControl, IEditorPage, IVisibleEditor, IEditorPageAppearance2, IEditorPageAppearance, IPrintable {

        #region Service定義

        /// <summary>
        /// サービスグループ
        /// </summary>
        private const long TEMPVENDORID = 5801L;
        /// <summary>
        /// Request group; CreateService receives it in the low bits, with TEMPVENDORID shifted left
        /// by 16 bits, so both travel in one long.
        /// </summary>
        private const long TEMPSERVICEGROUP = 257L;
        /// <summary>
        /// Group expected in a reply header; a reply under any other group yields an empty list on
        /// get and false on set.
        /// </summary>
        private const long TEMPSERVICEGROUPREPLY = 385L;

        /// <summary>
        /// サービスコマンド
        /// </summary>
        private const int TEMPCOMMANDSETDATETIME = 1;      // 日時設定
        /// <summary>
        /// Used both to request the clock and to check that the reply header answers that request.
        /// </summary>
        private const int TEMPCOMMANDGETDATETIME = 2;      // 日時取得

        /// <summary>
        /// セットタグ番号
        /// </summary>
        private const int TEMPTAGSETYEAR = 1;              // 年
        /// <summary>
        /// Month is sent zero-based: the writer sends Month - 1 and the reader adds 1 back.
        /// </summary>
        private const int TEMPTAGSETMONTH = 2;             // 月
        private const int TEMPTAGSETDAY = 3;               // 日
        private const int TEMPTAGSETHOUR = 4;              // 時
        private const int TEMPTAGSETMINUTE = 5;            // 分
        private const int TEMPTAGSETSECOND = 6;            // 秒
        /// <summary>
        /// Tag carrying eight bytes: four zone digits in reversed order, then the four-byte flag.
        /// </summary>
        private const int TEMPTAGSETTIMEZONE = 7;          // タイムゾーン

        /// <summary>
        /// Result tag in a set reply; its value is compared with RESULTOK without the byte swap
        /// applied to the get reply.
        /// </summary>
        private const int TEMPTAGSETRESULT = 1;            // サービスリザルト

        /// <summary>
        /// ゲットタグ番号
        /// </summary>
        private const int TEMPTAGGETRESULT = 1;            // サービスリザルト
        /// <summary>
        /// Payload holds seven 32-bit values at offsets 0 to 24; the first six are year, zero-based
        /// month, day, hour, minute and second.
        /// </summary>
        private const int TEMPTAGGETDATETIME = 2;          // 日時
        /// <summary>
        /// Payload adds three more ints to the list, making the ten the polling loops require.
        /// </summary>
        private const int TEMPTAGGETDATETIMEZONE = 3;      // タイムゾーン

        /// <summary>
        /// サービスリザルト
        /// </summary>
        private const uint RESULTOK = 0u;                   // 正常終了
        #endregion

        #region 変数宣言

        /// <summary>
        /// 印刷機能用　
        /// </summary>
        private static string printDeviceDate = string.Empty;
        /// <summary>
        /// These print strings are static, so values captured by one page instance feed printing
        /// for every instance; they stay empty until a first successful device read.
        /// </summary>
        private static string printDeviceTime = string.Empty;
        private static string printDeviceTimeZone = string.Empty;

        /// <summary>
        /// Dispose用 
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 表示・非表示フラグ
        /// </summary>
        private bool isHidden = false;

        /// <summary>
        /// PC時刻を使うかどうかのフラグ
        /// </summary>
        private static bool isGetDateTimeByPC = false;

        /// <summary>
        /// 各通信対象ごとに初期化を行う
        /// True：初期化を行う
        /// </summary>
        private bool initFlg = true;

        /// <summary>
        /// オンラインデバイス
        /// </summary>
        IOnlineDevice3 onlineDevice3 = null;

        /// <summary>
        /// オンライン処理用　
        /// </summary>
        private string language = CultureUtil.GetLanguageName(System.Threading.Thread.CurrentThread.CurrentUICulture);
        /// <summary>
        /// Combo selection captured on the UI thread when Update is clicked; the worker that builds
        /// the set request reads this field, not the control.
        /// </summary>
        private int index = 0;

        /// <summary>
        /// ステータス制御用
        /// </summary>
        private AsyncState asyncProcFlg = AsyncState.Stop ;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// 表示言語に合わせてタイムゾーン名をリストに追加する
        /// </summary>
        public TimeSettingPage() {
            // Field initializers, including timezones and language, run before this body, so the
            // list is already filled here.
            InitializeComponent();
            // Items go in list order, so combo position n is the nth TimeZones entry; only the
            // display column depends on the UI language, and any language other than en, ja or
            // zh-CHS gets English names.
            switch (language) {
                case "en":
                    foreach (TimeZones timezone in timezones) {
                        this.DateTimePickerTimeZone.Items.Add(timezone.EnTimeZoneName);
                    }
                    break;
                case "ja":
                    foreach (TimeZones timezone in timezones) {
                        this.DateTimePickerTimeZone.Items.Add(timezone.JaTimeZoneName);
                    }
                    break;
                case "zh-CHS":
                    foreach (TimeZones timezone in timezones) {
                        this.DateTimePickerTimeZone.Items.Add(timezone.ZhTimeZoneName);
                    }
                    break;
                default:
                    foreach (TimeZones timezone in timezones) {
                        this.DateTimePickerTimeZone.Items.Add(timezone.EnTimeZoneName);
                    }
                    break;
            }
            // Control returns this page, so wheel events on the page are turned into Up/Down
            // keystrokes for the focused control.
            this.Control.MouseWheel += new MouseEventHandler(DateTimePickerWheelMouseWheel);
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// タイトル表示用
        /// </summary>
        public string PageName {
            get {
                return GMCommon.Properties.Resources.TTIM_TITLE_PAGE_NAME;
            }
        }

        /// <summary>
        /// Tab上のアイコン表示用
        /// </summary>
        /// <returns>アイコンがタブに表示される</returns>
        public Icon Icon {
            get {
                return null;
            }
        }

        /// <summary>
        /// 共通プロパティ
        /// </summary>
        public Control Control {
            get {
                return this;
            }
        }

        /// <summary>
        /// Returns true unconditionally; the page makes and releases its own connection through
        /// IsHidden.
        /// </summary>
        public bool HasOnlineMode {
            get { return true; }
        }

        /// <summary>
        /// 共通プロパティ
        /// </summary>
        public string PageIdentifier {
            get {
                return "CustomizedTimeSettingPage";
            }
        }

        /// <summary>
        /// 共通プロパティ
        /// </summary>
        public bool IsHidden {
            get {
                return this.isHidden;
            }
            // Hiding stops polling and releases the shared connection; showing reconnects, swaps
            // the panels and starts device-only polling.
            set {
                this.isHidden = value;
                if (isHidden) {
                    this.EndAsync();
                }
                else {
                    this.CanStartGetDeviceDatetime();

                    // PC時刻を使うチェック（初期表示）
                    if (this.CheckBoxGetFromPC?.Checked != isGetDateTimeByPC &&
                        this.onlineDevice3?.IsConnected == true)
                    {
                        // Assigning Checked raises GetFromPCCheckedChanged, which switches
                        // asyncProcFlg and starts the matching loop, so a PC-time choice stored in
                        // the static flag carries over to this instance once it is connected.
                        this.CheckBoxGetFromPC.Checked = isGetDateTimeByPC;
                    }
                }
            }
        }

        #endregion

        #region インスタンスメソッド
        /// <summary>
        /// タイムゾーンリスト作成
        /// </summary>
        List<TimeZones> timezones = TimeZones.GetTimeZoneList();

        /// <summary>
        /// コネクトオブジェクト
        /// </summary>
        private object connectObject = new object();

        /// <summary>
        /// 印刷機能 
        /// </summary>
        /// <param name="nPosition">印刷オブジェクトのインスタンス作成</param>
        /// <param name="nLength">印刷オブジェクトのインスタンス作成</param>
        /// <returns>印刷オブジェクトのインスタンス作成</returns>
        public IPrintPainter CreatePrintPainter(long nPosition, int nLength) {
            // Returns null, meaning nothing to print, until the first device read has stored the
            // display strings; the position and length arguments are not used.
            if (printDeviceDate == string.Empty &&  
                printDeviceTime == string.Empty &&
                printDeviceTimeZone == string.Empty) {
                return null;
            }
            return new TimeSettingPrintPainter(printDeviceDate, printDeviceTime, printDeviceTimeZone, this);
        }

        /// <summary>
        /// 処理終了
        /// </summary>
        internal void EndAsync() {
            // Setting Stop ends whichever polling loop runs, at its next while check; a pass
            // already awaiting its worker still finishes and updates the labels.
            asyncProcFlg = AsyncState.Stop;
            if (this.onlineDevice3 != null && this.onlineDevice3.IsConnected) {
                // connectObject is the key given to SharedConnect, so the same object must be
                // passed to release this page's share of the connection.
                this.onlineDevice3.SharedDisconnect(this.connectObject);
            }
        }

        /// <summary>
        /// デバイス接続確認
        /// </summary>
        /// <returns>true：接続成功、false：接続失敗</returns>
        internal bool CanConnectDevice() {
            // Resolves the device from the primary project's active application object; returns
            // false when that object no longer exists.
            int nProject = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            Guid guidDevice = SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication;
            if (!SystemInstances.ObjectMgr.ExistsObject(nProject, guidDevice)) {
                return false;
            }

            // 各デバイスに登録しているメタオブジェクトを特定する
            IMetaObjectStub stubDevice = SystemInstances.ObjectMgr.GetMetaObjectStub(nProject, guidDevice);
            // Climbs parent links until it reaches an object whose parent guid is empty, the
            // topmost object, which is then treated as the device.
            while (stubDevice.ParentObjectGuid != Guid.Empty) {
                stubDevice = SystemInstances.ObjectMgr.GetMetaObjectStub(nProject, stubDevice.ParentObjectGuid);
            }

            IMetaObject objDevice = SystemInstances.ObjectMgr.GetObjectToRead(nProject, stubDevice.ObjectGuid);
            if (objDevice == null) {
                return false;
            }

            // Only an IDeviceObject4 outside simulation mode qualifies; any other object, or a
            // simulated device, gives false before any connection attempt.
            IDeviceObject4 dev = objDevice.Object as IDeviceObject4;
            if (dev != null) {
                if (dev.SimulationMode) {
                    return false;
                }
            }
            else {
                return false;
            }

            // The field is set before SharedConnect, so it keeps the device even when the connect
            // below throws and false is returned; later users check IsConnected first.
            this.onlineDevice3 = SystemInstances.OnlineMgr.GetOnlineDevice(stubDevice.ObjectGuid) as IOnlineDevice3;
            if (this.onlineDevice3 == null) {
                return false;
            }

            try {
                // Any exception from the shared connect is reported as false.
                this.onlineDevice3.SharedConnect(this.connectObject);
                return true;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// デバイス接続状態確認し、初回機能を実行する
        /// </summary>
        private void CanStartGetDeviceDatetime() {
            //切断状態であれば「未接続メッセージ」を表示 
            if (!CanConnectDevice()) {
                // When the device cannot be connected, only the message panel shows and no polling
                // starts.
                this.PanelNoConnected.Visible = true;
                this.PanelConnected.Visible = false;
                return;
            }
            // 接続状態であれば「接続時制御」を表示 
            this.PanelNoConnected.Visible = false;
            this.PanelConnected.Visible = true;

            // 現在日付を取得する処理
            asyncProcFlg = AsyncState.DeviceOnly;
            // Started without await; the loop handles its own errors through TerminateProcess and
            // keeps running while the flag set just before stays DeviceOnly.
            Task task_getDeviceDatetime = StartGetDeviceDatetimeAsync();
        }
        #endregion

        #region イベント処理

        /// <summary>
        /// Pageが表示する初期化処理
        /// </summary>
        private void TimeSettingPageLoad(object sender, EventArgs e) {
            // コンポーネントの初期化
            this.LabelMessage.Text = GMCommon.Properties.Resources.MSG_CONNECTION_REQUIED;
            // Appends a lowercase format hint on a second line; for the time labels HH:mm:ss
            // becomes [hh:mm:ss].
            this.LabelDeviceDateTitle.Text = this.LabelDeviceDateTitle.Text + System.Environment.NewLine + "[" + GMCommon.Properties.Resources.ITM_DATE_FORMAT.ToLowerInvariant() + "]";
            this.LabelDeviceTimeTitle.Text = this.LabelDeviceTimeTitle.Text + System.Environment.NewLine + "[" + "HH:mm:ss".ToLowerInvariant() + "]";
            this.LabelSetDateTitle.Text = this.LabelSetDateTitle.Text + System.Environment.NewLine + "[" + GMCommon.Properties.Resources.ITM_DATE_FORMAT.ToLowerInvariant() + "]";
            this.LabelSetTimeTitle.Text = this.LabelSetTimeTitle.Text + System.Environment.NewLine + "[" + "HH:mm:ss".ToLowerInvariant() + "]";

            // The pickers use the same formats the hints describe, so manual entry matches the
            // labels.
            this.DateTimePickerDate.CustomFormat = GMCommon.Properties.Resources.ITM_DATE_FORMAT;
            this.DateTimePickerTime.CustomFormat = "HH:mm:ss";

        }

        /// <summary>
        /// チェックボックスを操作した時、日時設定欄の操作可否を変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetFromPCCheckedChanged(object sender, EventArgs e) {

            // 操作結果を保持する 
            isGetDateTimeByPC = this.CheckBoxGetFromPC.Checked;
            // The choice is kept in a static so other instances pick it up in IsHidden. Checked
            // disables manual entry and polls device plus PC clock; unchecked re-enables it and
            // polls the device only. Changing asyncProcFlg makes the loop already running exit at
            // its next check.
            if(this.CheckBoxGetFromPC.Checked == true) {
                this.GroupBoxToSetting.Enabled = false;
                // 現在日付を取得する処理
                asyncProcFlg = AsyncState.DeviceAndLocal;
                Task task_getDeviceAndLocalDatetimeAsync = StartGetDeviceAndLocalDatetimeAsync();
            }
            else if (this.CheckBoxGetFromPC.Checked == false) {
                this.GroupBoxToSetting.Enabled = true;
                // 現在日付を取得する処理
                asyncProcFlg = AsyncState.DeviceOnly;
                Task task_getDeviceDatetime = StartGetDeviceDatetimeAsync();
            }
        }

        /// <summary>
        /// ダイアログのダブルクリックを防ぐ処理を追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonUpdateClick(object sender, EventArgs e) {
            // Read before any await, because the worker thread reads index to choose the zone
            // bytes.
            index = DateTimePickerTimeZone.SelectedIndex;
            // 同時更新を防ぐ為、更新ボタンをdisabeledにする
            this.ButtonUpdate.Enabled = false;
            // The button stays disabled while the dialog is open and while the update runs, so a
            // second click cannot start a parallel update; every exit path below re-enables it.
            DialogResult result = MessageBox.Show(GMCommon.Properties.Resources.MSG_CONFIRM_UPDATE_DEVICE_TIME, GMCommon.Properties.Resources.COMMON_PRODUCT_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.No) {
                // 「いいえ」を押すと、更新ボタンを押下できるようにする
                this.ButtonUpdate.Enabled = true;
                return;
            }
            if (result == DialogResult.Yes) {
                try {
                    // 「非同期」の「現在日付を表示」を実行する処理を終了させる
                    asyncProcFlg = AsyncState.Stop;
                    // Polling is stopped before the write; the matching loop restarts only after a
                    // successful update.
                    DateTime dateTime;
                    if (this.CheckBoxGetFromPC.Checked) {
                        // With the PC option the PC clock at confirmation time is sent.
                        dateTime = DateTime.Now;
                    }
                    else {
                        // 日付を取得する形式へ変換する処理
                        // フォーマットは   年/月/日 時：分：秒 

                        var date = this.DateTimePickerDate.Value.Date.ToString("d");
                        // The date is formatted with the current culture's short date pattern,
                        // joined with the picker's HH:mm:ss text and parsed back with the same
                        // culture; a parse failure lands in the catch and reports an update error.
                        var time = this.DateTimePickerTime.Text;
                        dateTime = Convert.ToDateTime(date + " " + time);
                    }

                    // タイムアウト付きで日時更新を実行する
                    using (CancellationTokenSource cancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10))) {
                        var token = cancelTokenSource.Token;
                        // The set service runs on a worker thread; the await resumes on the UI
                        // thread, so the controls below can be used directly.
                        bool updateResult = await Task.Run(() => ExecUpdateDeviceDatetimeCommand(dateTime), token);
                        if (updateResult) {
                            SystemInstances.Engine.MessageService.Information(GMCommon.Properties.Resources.MSG_INFORMATION_UPDATE_TIME_COMPLETE);
                            // Polling resumes in the mode the checkbox now shows; the task is not
                            // awaited.
                            if (this.CheckBoxGetFromPC.Checked == false) {
                                asyncProcFlg = AsyncState.DeviceOnly;
                                Task localTask = StartGetDeviceDatetimeAsync();
                            }
                            else if (this.CheckBoxGetFromPC.Checked == true) {
                                asyncProcFlg = AsyncState.DeviceAndLocal;
                                Task localTask = StartGetDeviceAndLocalDatetimeAsync();
                            }
                        }
                        else {
                            // 「更新」処理の際のエラーは「Error」表示する
                            TerminateProcess(ProcessCode.Update);
                        }
                    }
                }
                catch {
                    // 「更新」処理の際のエラーは「Error」表示する
                    TerminateProcess(ProcessCode.Update);
                }
                finally {
                    // Runs on success, on a failed result and after exceptions alike.
                    this.ButtonUpdate.Enabled = true;
                }
            }
        }
        #endregion

        #region タイマー処理

        /// <summary>
        /// 非同期処理の状態
        /// </summary>
        private enum AsyncState { Stop, DeviceOnly, DeviceAndLocal, }

        /// <summary>
        /// 現在日付を表示する
        /// </summary>
        /// <returns></returns>
        private async Task StartGetDeviceDatetimeAsync() {

            // インストールされたタイムゾーンの列挙をする
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.Local;

            // Zone entry selected in the picker on the first read; this loop makes no lookup
            // against TimeZoneInfo.Local.
            int localTimeZoneIndex = 45;

            // Runs while the flag stays DeviceOnly; each pass waits 500 ms on a worker, reads the
            // clock and refreshes the labels, so reads are at least half a second apart.
            while (asyncProcFlg == AsyncState.DeviceOnly) {
                using (CancellationTokenSource cancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10))) {
                    var token = cancelTokenSource.Token;

                    try {
                        List<int> deviceTask = await Task.Run(() => {
                            Task.Delay(500).Wait(); // 適切な待機時間を入れて連続処理を防止
                            List<int> deviceDateList = ExecGetDeviceDatetimeCommand();
                            return deviceDateList;
                        }, token);

                        // Null means not connected or a failed service. A list short of the ten
                        // date, time and zone values means a non-OK result, an unexpected reply
                        // header or a reply without the zone. Each ends polling and shows the
                        // not-connected panel.
                        if (deviceTask == null || deviceTask.Count < 10) {
                            TerminateProcess(ProcessCode.Get);
                            break;
                        }

                        // デバイス日付（月は0始まり）
                        var deviceDateDisplay = new DateTime(deviceTask[0], deviceTask[1] + 1, deviceTask[2], deviceTask[3], deviceTask[4], deviceTask[5]);
                        this.LabelDeviceDate.Text = deviceDateDisplay.ToString(GMCommon.Properties.Resources.ITM_DATE_FORMAT);        // 「デバイス日付」の日付表示　
                        this.LabelDeviceDay.Text = deviceDateDisplay.ToString("dddd", ComponentManager.Singleton.EffectiveCulture);

                        // 「デバイス日付」の時付表示
                        this.LabelDeviceTime.Text = deviceDateDisplay.ToLongTimeString();

                        // 時刻取得用変数
                        var deviceTimeZoneDisplay = DateTime.Parse($"{deviceTask[0]}-{deviceTask[1] + 1}-{deviceTask[2]} {deviceTask[8]}:{deviceTask[9]}:{deviceTask[5]}");

                        // Index 7 equal to 0 gives a plus sign and any other value a minus sign,
                        // so 0, 9, 0 in indices 7 to 9 read as UTC+09:00.
                        string deviceTimeZone;
                        // デバイスのタイムゾーンを表示する
                        if (deviceTask[7] == default) {
                            // タイムゾーン＋を表示する
                            deviceTimeZone = $"UTC+{deviceTimeZoneDisplay.ToString("HH:mm")}";
                        }
                        else {
                            // タイムゾーン－ を表示する
                            deviceTimeZone = $"UTC-{deviceTimeZoneDisplay.ToString("HH:mm")}";
                        }
                        this.LabelDeviceTimeZone.Text = deviceTimeZone;

                        // 2回目以降、日付が設定時に表示されるのを防ぎ、完了時に現在日付を表示する
                        if (initFlg) {
                            // Only the first successful read after construction seeds the pickers
                            // and print strings; nothing in this class sets initFlg back to true,
                            // so later reads refresh the labels only. The value is first clamped
                            // to the time picker's range, so a device year past it becomes
                            // MaxDate.
                            if (DateTime.Compare(this.DateTimePickerTime.MaxDate, deviceDateDisplay) < 0) {
                                // 最大日付が表示された場合
                                deviceDateDisplay = this.DateTimePickerTime.MaxDate;
                            }
                            else if (DateTime.Compare(this.DateTimePickerTime.MinDate, deviceDateDisplay) > 0) {
                                // （欠陥防止）
                                deviceDateDisplay = this.DateTimePickerTime.MinDate;
                            }

                            // Assigning Text goes through the pickers' own parsing; the date
                            // change also raises DateTimePickerDateChange, which moves the time
                            // picker's date part to match.
                            this.DateTimePickerDate.Text = deviceDateDisplay.ToLongDateString();
                            this.DateTimePickerTime.Text = deviceDateDisplay.ToLongTimeString();
                            this.DateTimePickerTimeZone.SelectedIndex = localTimeZoneIndex;

                            // 印刷処理_日付取得用
                            TimeSettingPage.printDeviceDate = this.LabelDeviceDate.Text;
                            // These copies of the label texts are what CreatePrintPainter prints,
                            // and they are taken only on this first read.
                            TimeSettingPage.printDeviceTime = this.LabelDeviceTime.Text;
                            TimeSettingPage.printDeviceTimeZone = this.LabelDeviceTimeZone.Text;
                            initFlg = false;
                        }
                    }
                    catch {
                        // Any exception, such as a malformed date value, stops polling and shows
                        // the not-connected panel.
                        TerminateProcess(ProcessCode.Get);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Polls like StartGetDeviceDatetimeAsync but also samples the PC clock in the same worker
        /// call. On every pass it overwrites the pickers with that time and selects the entry whose
        /// TimeZoneId matches the local zone; 111 stays when none matches, and the last match wins.
        /// Print strings are not updated here.
        /// </summary>
        private async Task StartGetDeviceAndLocalDatetimeAsync() {

            // インストールされたタイムゾーンの列挙をする
            TimeZoneInfo timeZoneInfo = TimeZoneInfo.Local;

            int localTimeZoneIndex = 111;

            string deviceTimeZone;

            while (asyncProcFlg == AsyncState.DeviceAndLocal) {
                using (CancellationTokenSource cancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10))) {
                    var token = cancelTokenSource.Token;

                    try {
                        // The anonymous result keeps the device list and the PC time from one pass
                        // together.
                        var localTask = await Task.Run(() => {
                            Task.Delay(500).Wait(); // 適切な待機時間を入れて連続処理を防止
                            List<int> deviceDateList = ExecGetDeviceDatetimeCommand();

                            // PCから現在日付の取得
                            var localDate = DateTime.Now; // 現在日付を取得

                            return new {
                                deviceDateList = deviceDateList,
                                localDate = localDate
                            };
                        }, token);

                        // Same ten-value check as the device-only loop.
                        if (localTask.deviceDateList == null || localTask.deviceDateList.Count < 10) {
                            TerminateProcess(ProcessCode.Get);
                            break;
                        }

                        // デバイス日付の表示
                        var deviceDateDisplay = new DateTime(localTask.deviceDateList[0], localTask.deviceDateList[1] + 1, localTask.deviceDateList[2], localTask.deviceDateList[3], localTask.deviceDateList[4], localTask.deviceDateList[5]);
                        this.LabelDeviceDate.Text = deviceDateDisplay.ToString(GMCommon.Properties.Resources.ITM_DATE_FORMAT);        // 「デバイス日付」の日付表示　
                        this.LabelDeviceDay.Text = deviceDateDisplay.ToString("dddd", ComponentManager.Singleton.EffectiveCulture);

                        // 「デバイス日付」の時付表示
                        this.LabelDeviceTime.Text = deviceDateDisplay.ToLongTimeString();

                        // 「デバイス日付」とタイムゾーン表示
                        var deviceTimeZoneDisplay = DateTime.Parse($"{localTask.deviceDateList[0]}-{localTask.deviceDateList[1] + 1}-{localTask.deviceDateList[2]} {localTask.deviceDateList[8]}:{localTask.deviceDateList[9]}:{localTask.deviceDateList[5]}");
                        if (localTask.deviceDateList[7] == default) {
                            // タイムゾーン＋ を表示する
                            deviceTimeZone = $"UTC+{deviceTimeZoneDisplay.ToString("HH:mm")}";
                        }
                        else {
                            // タイムゾーン－ を表示する
                            deviceTimeZone = $"UTC-{deviceTimeZoneDisplay.ToString("HH:mm")}";
                        }
                        this.LabelDeviceTimeZone.Text = deviceTimeZone;
                        
                        // Both pickers get the full PC date-time text, and each shows its own part
                        // of it.
                        this.DateTimePickerDate.Text = localTask.localDate.ToString();
                        this.DateTimePickerTime.Text = localTask.localDate.ToString();
                        
                        // システムのタイムゾーンの取得
                        foreach (var timezone in timezones) {
                            if (timezone.TimeZoneId == timeZoneInfo.Id) {
                                localTimeZoneIndex = timezone.TimeZoneIndex;
                            }
                        }
                        // Set on every pass, so the zone shown follows the PC even if the combo
                        // was changed, though the setting group is disabled in this mode.
                        this.DateTimePickerTimeZone.SelectedIndex = localTimeZoneIndex;
                    }
                    catch {
                        TerminateProcess(ProcessCode.Get);
                        break;
                    }
                }
            }
        }
        #endregion

        #region タグサービス

        /// <summary>
        /// 現在日付取得
        /// </summary>
        /// <returns></returns>
        private List<int> ExecGetDeviceDatetimeCommand() {

            // デバイスが取得する日付時刻
            var deviceDateList = new List<int>();

            // Returns null when no device is connected or when any step throws, such as a short
            // payload in Array.Copy or a value above int.MaxValue in Convert.ToInt32. Otherwise it
            // returns the list, which is empty or partial when the reply header or result does not
            // match.
            if (this.onlineDevice3?.IsConnected ?? false) {
                try {

                    // サービスコマンド文を作成
                    // サービスグループ、サービスコマンド文を作成
                    ITaggedServiceWriter service = this.onlineDevice3.CreateService(
                               TEMPVENDORID << 16 | TEMPSERVICEGROUP, TEMPCOMMANDGETDATETIME);

                    // Blocking call; both callers run this method inside Task.Run, so it stays off
                    // the UI thread.
                    IServiceReader serviceReader = this.onlineDevice3.ExecuteService(service);

                    // サービスグループ確認　
                    if (serviceReader.Header.CommandGroup == TEMPSERVICEGROUPREPLY) {
                        // Tags are handled in reply order, so a non-OK result tag returns whatever
                        // values earlier tags already added.
                        if (serviceReader.Header.Command == TEMPCOMMANDGETDATETIME) {
                            // 日時取得タグ文をきめ細かく読む
                            foreach (IServiceTagReader tag in serviceReader) {

                                // サービスリザルト
                                if (tag.TagId == TEMPTAGGETRESULT) {
                                    // The get reply's result goes through ConvertEndian before
                                    // comparison; zero stays zero either way.
                                    UInt32 serviceResult = ConvertEndian(tag.ReadUInt());
                                    if (serviceResult == RESULTOK) {
                                        // 完了ステータス
                                    }
                                    else {
                                        // 未完了ステータス
                                        return deviceDateList;
                                    }
                                }

                                // 日時の情報タグ
                                if (tag.TagId == TEMPTAGGETDATETIME) {
                                    // byte配列を読み取る
                                    byte[] tempdatetime = tag.ReadBytes();

                                    // 0番目から32bit（= 4byte)ずつ切り取って使う処理(0, 4, 8, 12, 16, 20, 24)
                                    for (int i = 0; i < 28; i += 4) {
                                        // 読み取り用一時配列、（i 位置、4byte幅、「一時配列」へ丸写し）
                                        byte[] tempbyte = new byte[4];
                                        // Each 4-byte slice is read by BitConverter in the
                                        // machine's byte order; offset 20 is the seconds slot,
                                        // where 60 is lowered to 59 because DateTime rejects
                                        // second 60.
                                        Array.Copy(tempdatetime, i, tempbyte, 0, 4);

                                        // 該当箇所のbyte配列を32ubit型へ変更し、int型へ変更する
                                        UInt32 itempdatetimeAlign = BitConverter.ToUInt32(tempbyte, 0);
                                        int inttempdatetimeAlign = Convert.ToInt32(itempdatetimeAlign);      // int型へ変換する処理

                                        // 秒が60の場合は59とする
                                        if (i == 20) {
                                            if (inttempdatetimeAlign == 60) {
                                                inttempdatetimeAlign = 59;
                                            }
                                        }
                                        deviceDateList.Add(inttempdatetimeAlign);
                                    }
                                }

                                // タイムゾーン設定を入手するタグ
                                if (tag.TagId == TEMPTAGGETDATETIMEZONE) {

                                    // byte配列を読み取る
                                    byte[] tempdatetime = tag.ReadBytes();

                                    // 0番目から32bit（= 4byte)ずつ切り取って使う処理(0, 4)でタイムゾーン取得する
                                    for (int i = 0; i < 8; i += 4) {
                                        // 読み取り用一時配列、（i 位置、4byte幅、「一時配列」へ丸写し）
                                        byte[] temptimezoneArray = new byte[4];

                                        // The value at offset 0 becomes list index 7, the sign
                                        // value; offset 4 is decoded digit by digit rather than as
                                        // a number.
                                        Array.Copy(tempdatetime, i, temptimezoneArray, 0, 4);

                                        // 該当箇所のbyte配列を32uint型へ変更し、int型へ変更する
                                        UInt32 itimezone = BitConverter.ToUInt32(temptimezoneArray, 0);
                                        int inttimezone = Convert.ToInt32(itimezone);      // int型へ変換する処理

                                        // i = 4位置はタイムゾーンの時・分を桁ごとに読み取る
                                        if (i == 4) {
                                            // BitConverter.ToString gives AA-BB-CC-DD. Characters
                                            // 10 and 7 are the low hex digits of the fourth and
                                            // third bytes, and characters 4 and 1 those of the
                                            // second and first. Bytes 00 00 09 00 give "09" then
                                            // "00", stored as hours 9 at index 8 and minutes 0 at
                                            // index 9.
                                            var strArray = BitConverter.ToString(temptimezoneArray);           // byte配列を文字型へ変更する配列処理
                                            var strtimezone1 = strArray.Substring(10, 1) + strArray.Substring(7, 1);         // time zoneを読み取る処理
                                            inttimezone = Convert.ToInt32(strtimezone1);          // int型へ変換する処理
                                            deviceDateList.Add(inttimezone);                      // 汎用型に日時データ追加する

                                            // Its value replaces inttimezone and is added after
                                            // the if, so i == 4 adds two entries and the zone tag
                                            // three in all.
                                            var strtimezone2 = strArray.Substring(4, 1) + strArray.Substring(1, 1);         // summaer timeを読み取る処理
                                            inttimezone = Convert.ToInt32(strtimezone2);          // int型へ変換する処理
                                        }

                                        deviceDateList.Add(inttimezone);                          // 汎用型に日時データ追加する
                                    }
                                }
                            }
                        }
                    }
                    return deviceDateList;
                }
                catch {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 日時を更新する
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        private bool ExecUpdateDeviceDatetimeCommand(DateTime datetime) {
            // Returns true only when a set reply with the expected group and command carries a
            // result tag equal to RESULTOK. It returns false when disconnected, on any exception,
            // or when no such tag arrives.
            if (this.onlineDevice3?.IsConnected ?? false) {
                try {

                    // サービスコマンド文を作成
                    // サービスグループ、サービスコマンド文を作成
                    ITaggedServiceWriter service = this.onlineDevice3.CreateService(
                               TEMPVENDORID << 16 | TEMPSERVICEGROUP, TEMPCOMMANDSETDATETIME);

                    // byte配列瀬へ数値を変更
                    byte[] year = BitConverter.GetBytes(datetime.Year);
                    // Each field is a 4-byte int in the machine's byte order, written in its own
                    // tag with ContentAlignment.Align40.
                    service.AddDataTag(TEMPTAGSETYEAR, ContentAlignment.Align40).Write(year);             // 「byte配列」をWriteするタグ追加
                    // Zero-based month, the reverse of the +1 applied when reading.
                    byte[] month = BitConverter.GetBytes(datetime.Month - 1);
                    service.AddDataTag(TEMPTAGSETMONTH, ContentAlignment.Align40).Write(month);           // 「byte配列」をWriteするタグ追加
                    byte[] day = BitConverter.GetBytes(datetime.Day);
                    service.AddDataTag(TEMPTAGSETDAY, ContentAlignment.Align40).Write(day);               // 「byte配列」をWriteするタグ追加

                    byte[] hour = BitConverter.GetBytes(datetime.Hour);
                    service.AddDataTag(TEMPTAGSETHOUR, ContentAlignment.Align40).Write(hour);              // 「byte配列」をWriteするタグ追加
                    byte[] minute = BitConverter.GetBytes(datetime.Minute);
                    service.AddDataTag(TEMPTAGSETMINUTE, ContentAlignment.Align40).Write(minute);          // 「byte配列」をWriteするタグ追加
                    byte[] second = BitConverter.GetBytes(datetime.Second);
                    service.AddDataTag(TEMPTAGSETSECOND, ContentAlignment.Align40).Write(second);          // 「byte配列」をWriteするタグ追加

                    // タイムゾーンを追加する処理
                    int atimeflg = 0;                                          // サマータイム違い
                    // Defaults kept when no list entry matches index, for instance when the combo
                    // has no selection and index is -1.
                    string atimezone = "0900";

                    foreach (var timezone in this.timezones) {
                        //　リストから該当するタイムゾーンを取得する
                        if (timezone.TimeZoneIndex == this.index) {
                            // TimeZoneValue is read as a one-digit flag followed by four digits; a
                            // value "10530" would give flag 1 and digits 0530.
                            atimeflg = Convert.ToInt32(timezone.TimeZoneValue.Substring(0, 1));
                            atimezone = timezone.TimeZoneValue.Substring(1, 4);
                        }
                    }
                    byte[] timeflg = BitConverter.GetBytes(atimeflg);

                    // Each digit becomes one byte from 0 to 9; a non-digit character throws and
                    // the method returns false.
                    byte time1 = Convert.ToByte(atimezone.Substring(0, 1));
                    byte time2 = Convert.ToByte(atimezone.Substring(1, 1));
                    byte time3 = Convert.ToByte(atimezone.Substring(2, 1));
                    byte time4 = Convert.ToByte(atimezone.Substring(3, 1));
                    // 配列の前後を逆にする
                    byte[] newTimezone = new byte[] { time4, time3, time2, time1 };

                    // byte配列変換して、アクセス
                    var timezoneArray = new byte[8];
                    // Bytes 0 to 3 hold the digits in reverse, so "0900" becomes 00 00 09 00;
                    // bytes 4 to 7 hold the flag.
                    Array.Copy(newTimezone, 0, timezoneArray, 0, 4);                 // timezone　上位下位
                    Array.Copy(timeflg, 0, timezoneArray, 4, 4);                     // daylight timezone flg 上位下位 
                    service.AddDataTag(TEMPTAGSETTIMEZONE, ContentAlignment.Align40).Write(timezoneArray); // 「byte配列」をWriteするタグ追加

                    // サービス処理
                    IServiceReader serviceReader = this.onlineDevice3.ExecuteService(service);

                    // サービスグループ確認　
                    if (serviceReader.Header.CommandGroup == TEMPSERVICEGROUPREPLY) {
                        if (serviceReader.Header.Command == TEMPCOMMANDSETDATETIME) {

                            // 更新時制御
                            foreach (IServiceTagReader tag in serviceReader) {

                                // サービスリザルト
                                if (tag.TagId == TEMPTAGSETRESULT) {
                                    // This result is compared without ConvertEndian, and the first
                                    // result tag decides the return value.
                                    UInt32 serviceResult = tag.ReadUInt();
                                    if (serviceResult != RESULTOK) {
                                        return false;
                                    }
                                    else if (serviceResult == RESULTOK) {
                                        return true;
                                    }
                                }

                            }
                        }
                    }
                    // Reached when the header does not match or the reply has no result tag.
                    return false;
                }
                catch {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// デバイスからのendian変換
        /// </summary>
        /// <returns></returns>
        private UInt32 ConvertEndian(UInt32 value) {
            // Swaps the two bytes of a 16-bit value through hex and binary strings. 0x0001 pads to
            // "0001", splits into 00 and 01, reverses to 00000001 00000000 and returns 256; zero
            // returns zero.
            List<string> list = new List<string>();
            StringBuilder sb = new StringBuilder();
            string hex = Convert.ToString(value, 16);
            hex = hex.PadLeft(4, '0');
            for (int i = 0; i < 4; i += 2) {
                list.Add(hex.Substring(i, 2));
            }
            for (int i = list.Count - 1; i >= 0; i--) {
                string binaryStr = Convert.ToString(Convert.ToInt32(list[i], 16), 2).PadLeft(8, '0');
                sb.Append(binaryStr);
            }
            return Convert.ToUInt32(sb.ToString(), 2);
        }
        #endregion

        #region Process Exception
        /// <summary>
        /// エラー処理の種別
        /// </summary>
        private enum ProcessCode { Get, Update, }

        /// <summary>
        /// エラー処理
        /// </summary>
        private void TerminateProcess(ProcessCode processCode) {
            // 処理は終了
            asyncProcFlg = AsyncState.Stop;

            // Shows the error text and disconnects only while the device still reports a
            // connection; the panel swap below happens in every case.
            if (this.onlineDevice3 != null && this.onlineDevice3.IsConnected) {
                if (processCode == ProcessCode.Get) {
                    SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.MSG_ERROR_GET_DEVICE_DATETIME);
                }
                else if (processCode == ProcessCode.Update) {
                    SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.MSG_ERROR_UPDATE_DEVICE_TIME);
                }

                // コネクションから接続解除　
                if (this.connectObject != null) {
                    this.onlineDevice3.SharedDisconnect(this.connectObject);
                }
            }

            // 「デバイス情報読み込み失敗」の「デバイス未接続表示」を表示する  
            this.PanelNoConnected.Visible = true;
            this.PanelConnected.Visible = false;
        }
        #endregion

        /// <summary>
        /// Wheel down sends a Down key and wheel up an Up key to the focused control, so a picker
        /// steps even when the pointer is not over its text.
        /// </summary>
        private void DateTimePickerWheelMouseWheel(object sender, MouseEventArgs e) {
            // DateTimePickerのテキストボックスからカーソルが離れている時も、
            // マウスホイールでの日時変更をできるようにする。

            if (e.Delta < 0) {
                SendKeys.Send("{Down}");
            }
            else {
                SendKeys.Send("{Up}");
            }
        }

        /// <summary>
        /// Rebuilds the time picker's value from the date picker's day plus the time picker's
        /// clock, then clamps it to the time picker's range, which starts at 12:00:00 on its first
        /// day and ends at 11:59:59 on its last. On the first allowed day with 11:59:59 shown, the
        /// combined value falls below MinDate and the time snaps to 12:00:00.
        /// </summary>
        private void DateTimePickerDateChange(object sender, EventArgs e) {
            // StartTimeが11:59:59　でユーザーが11/5の様に手動で更新した場合、DateTimeの大小比較からバグが起こるので、それを防ぐ処理
            var dateTime = new DateTime(DateTimePickerDate.Value.Year, DateTimePickerDate.Value.Month, DateTimePickerDate.Value.Day, DateTimePickerTime.Value.Hour, DateTimePickerTime.Value.Minute, DateTimePickerTime.Value.Second);
            if (dateTime < DateTimePickerTime.MinDate) {
                DateTimePickerTime.Value = DateTimePickerTime.MinDate;
            }
            else if (dateTime > DateTimePickerTime.MaxDate) {
                DateTimePickerTime.Value = DateTimePickerTime.MaxDate;
            }
            else {
                DateTimePickerTime.Value = dateTime;
            }
        }

        #region コンポーネント デザイナーで生成されたコード

        private Panel PanelNoConnected;
        private Label LabelMessage;
        private Panel PanelConnected;
        private Button ButtonUpdate;
        private GroupBox GroupBoxToMonitor;
        internal Label LabelDeviceTime;
        private Label LabelDeviceTimeTitle;
        private Label LabelDeviceDay;
        internal Label LabelDeviceDate;
        private Label LabelDeviceDateTitle;
        private CheckBox CheckBoxGetFromPC;
        private GroupBox GroupBoxToSetting;
        private DateTimePicker DateTimePickerTime;
        private DateTimePicker DateTimePickerDate;
        private Label LabelSetTimeTitle;
        private Label LabelSetDateTitle;
        private ComboBox DateTimePickerTimeZone;
        private Label LabelSetTimeZoneTitle;
        private Label LabelDeviceTimeZone;
        private Label LabelDeviceTimeZoneTitle;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The child controls created in InitializeComponent are in the Controls collection and
            // are released by base.Dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two panels stacked in the page: the not-connected message, and the connected view
        /// with the monitor group, PC-time checkbox, setting group and Update button; code shows
        /// only one at a time. Sizes and texts come from the resource file. It wires the Load,
        /// Update click, checkbox change and date picker ValueChanged handlers. The date picker
        /// gets a full-day range, while the time picker's starts at noon on the first day and ends
        /// at 11:59:59 on the last.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSettingPage));
            this.PanelNoConnected = new Panel();
            this.LabelMessage = new Label();
            this.PanelConnected = new Panel();
            this.ButtonUpdate = new Button();
            this.GroupBoxToMonitor = new GroupBox();
            this.LabelDeviceTimeZone = new Label();
            this.LabelDeviceTimeZoneTitle = new Label();
            this.LabelDeviceTime = new Label();
            this.LabelDeviceTimeTitle = new Label();
            this.LabelDeviceDay = new Label();
            this.LabelDeviceDate = new Label();
            this.LabelDeviceDateTitle = new Label();
            this.CheckBoxGetFromPC = new CheckBox();
            this.GroupBoxToSetting = new GroupBox();
            this.LabelSetTimeZoneTitle = new Label();
            this.DateTimePickerTimeZone = new ComboBox();
            this.DateTimePickerTime = new DateTimePicker();
            this.DateTimePickerDate = new DateTimePicker();
            this.LabelSetTimeTitle = new Label();
            this.LabelSetDateTitle = new Label();
            this.PanelNoConnected.SuspendLayout();
            this.PanelConnected.SuspendLayout();
            this.GroupBoxToMonitor.SuspendLayout();
            this.GroupBoxToSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelNoConnected
            // 
            this.PanelNoConnected.Controls.Add(this.LabelMessage);
            resources.ApplyResources(this.PanelNoConnected, "PanelNoConnected");
            this.PanelNoConnected.Name = "PanelNoConnected";
            // 
            // LabelMessage
            // 
            resources.ApplyResources(this.LabelMessage, "LabelMessage");
            this.LabelMessage.Name = "LabelMessage";
            // 
            // PanelConnected
            // 
            this.PanelConnected.Controls.Add(this.ButtonUpdate);
            this.PanelConnected.Controls.Add(this.GroupBoxToMonitor);
            this.PanelConnected.Controls.Add(this.CheckBoxGetFromPC);
            this.PanelConnected.Controls.Add(this.GroupBoxToSetting);
            resources.ApplyResources(this.PanelConnected, "PanelConnected");
            this.PanelConnected.Name = "PanelConnected";
            // 
            // ButtonUpdate
            // 
            resources.ApplyResources(this.ButtonUpdate, "ButtonUpdate");
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.UseVisualStyleBackColor = true;
            this.ButtonUpdate.Click += new EventHandler(this.ButtonUpdateClick);
            // 
            // GroupBoxToMonitor
            // 
            this.GroupBoxToMonitor.Controls.Add(this.LabelDeviceTimeZone);
            this.GroupBoxToMonitor.Controls.Add(this.LabelDeviceTimeZoneTitle);
            this.GroupBoxToMonitor.Controls.Add(this.LabelDeviceTime);
            this.GroupBoxToMonitor.Controls.Add(this.LabelDeviceTimeTitle);
            this.GroupBoxToMonitor.Controls.Add(this.LabelDeviceDay);
            this.GroupBoxToMonitor.Controls.Add(this.LabelDeviceDate);
            this.GroupBoxToMonitor.Controls.Add(this.LabelDeviceDateTitle);
            resources.ApplyResources(this.GroupBoxToMonitor, "GroupBoxToMonitor");
            this.GroupBoxToMonitor.Name = "GroupBoxToMonitor";
            this.GroupBoxToMonitor.TabStop = false;
            // 
            // LabelDeviceTimeZone
            // 
            resources.ApplyResources(this.LabelDeviceTimeZone, "LabelDeviceTimeZone");
            this.LabelDeviceTimeZone.Name = "LabelDeviceTimeZone";
            // 
            // LabelDeviceTimeZoneTitle
            // 
            resources.ApplyResources(this.LabelDeviceTimeZoneTitle, "LabelDeviceTimeZoneTitle");
            this.LabelDeviceTimeZoneTitle.Name = "LabelDeviceTimeZoneTitle";
            // 
            // LabelDeviceTime
            // 
            resources.ApplyResources(this.LabelDeviceTime, "LabelDeviceTime");
            this.LabelDeviceTime.Name = "LabelDeviceTime";
            // 
            // LabelDeviceTimeTitle
            // 
            resources.ApplyResources(this.LabelDeviceTimeTitle, "LabelDeviceTimeTitle");
            this.LabelDeviceTimeTitle.Name = "LabelDeviceTimeTitle";
            // 
            // LabelDeviceDay
            // 
            resources.ApplyResources(this.LabelDeviceDay, "LabelDeviceDay");
            this.LabelDeviceDay.Name = "LabelDeviceDay";
            // 
            // LabelDeviceDate
            // 
            resources.ApplyResources(this.LabelDeviceDate, "LabelDeviceDate");
            this.LabelDeviceDate.Name = "LabelDeviceDate";
            // 
            // LabelDeviceDateTitle
            // 
            resources.ApplyResources(this.LabelDeviceDateTitle, "LabelDeviceDateTitle");
            this.LabelDeviceDateTitle.Name = "LabelDeviceDateTitle";
            // 
            // CheckBoxGetFromPC
            // 
            resources.ApplyResources(this.CheckBoxGetFromPC, "CheckBoxGetFromPC");
            this.CheckBoxGetFromPC.Name = "CheckBoxGetFromPC";
            this.CheckBoxGetFromPC.UseVisualStyleBackColor = true;
            this.CheckBoxGetFromPC.CheckedChanged += new EventHandler(this.GetFromPCCheckedChanged);
            // 
            // GroupBoxToSetting
            // 
            this.GroupBoxToSetting.CausesValidation = false;
            this.GroupBoxToSetting.Controls.Add(this.LabelSetTimeZoneTitle);
            this.GroupBoxToSetting.Controls.Add(this.DateTimePickerTimeZone);
            this.GroupBoxToSetting.Controls.Add(this.DateTimePickerTime);
            this.GroupBoxToSetting.Controls.Add(this.DateTimePickerDate);
            this.GroupBoxToSetting.Controls.Add(this.LabelSetTimeTitle);
            this.GroupBoxToSetting.Controls.Add(this.LabelSetDateTitle);
            resources.ApplyResources(this.GroupBoxToSetting, "GroupBoxToSetting");
            this.GroupBoxToSetting.Name = "GroupBoxToSetting";
            this.GroupBoxToSetting.TabStop = false;
            // 
            // LabelSetTimeZoneTitle
            // 
            resources.ApplyResources(this.LabelSetTimeZoneTitle, "LabelSetTimeZoneTitle");
            this.LabelSetTimeZoneTitle.Name = "LabelSetTimeZoneTitle";
            // 
            // DateTimePickerTimeZone
            // 
            this.DateTimePickerTimeZone.BackColor = SystemColors.Window;
            this.DateTimePickerTimeZone.Cursor = Cursors.Default;
            this.DateTimePickerTimeZone.DropDownWidth = 294;
            this.DateTimePickerTimeZone.FormattingEnabled = true;
            resources.ApplyResources(this.DateTimePickerTimeZone, "DateTimePickerTimeZone");
            this.DateTimePickerTimeZone.Name = "DateTimePickerTimeZone";
            // 
            // DateTimePickerTime
            // 
            this.DateTimePickerTime.Format = DateTimePickerFormat.Custom;
            resources.ApplyResources(this.DateTimePickerTime, "DateTimePickerTime");
            this.DateTimePickerTime.MaxDate = new DateTime(2037, 12, 31, 11, 59, 59, 0);
            this.DateTimePickerTime.MinDate = new DateTime(2000, 1, 1, 12, 0, 0, 0);
            this.DateTimePickerTime.Name = "DateTimePickerTime";
            this.DateTimePickerTime.ShowUpDown = true;
            // 
            // DateTimePickerDate
            // 
            this.DateTimePickerDate.Format = DateTimePickerFormat.Custom;
            resources.ApplyResources(this.DateTimePickerDate, "DateTimePickerDate");
            this.DateTimePickerDate.MaxDate = new DateTime(2037, 12, 31, 23, 59, 59, 0);
            this.DateTimePickerDate.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.DateTimePickerDate.Name = "DateTimePickerDate";
            this.DateTimePickerDate.ShowUpDown = true;
            this.DateTimePickerDate.ValueChanged += new EventHandler(this.DateTimePickerDateChange);
            // 
            // LabelSetTimeTitle
            // 
            resources.ApplyResources(this.LabelSetTimeTitle, "LabelSetTimeTitle");
            this.LabelSetTimeTitle.Name = "LabelSetTimeTitle";
            // 
            // LabelSetDateTitle
            // 
            resources.ApplyResources(this.LabelSetDateTitle, "LabelSetDateTitle");
            this.LabelSetDateTitle.Name = "LabelSetDateTitle";
            // 
            // TimeSettingPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.PanelConnected);
            this.Controls.Add(this.PanelNoConnected);
            this.Name = "TimeSettingPage";
            this.Load += new EventHandler(this.TimeSettingPageLoad);
            this.PanelNoConnected.ResumeLayout(false);
            this.PanelNoConnected.PerformLayout();
            this.PanelConnected.ResumeLayout(false);
            this.PanelConnected.PerformLayout();
            this.GroupBoxToMonitor.ResumeLayout(false);
            this.GroupBoxToMonitor.PerformLayout();
            this.GroupBoxToSetting.ResumeLayout(false);
            this.GroupBoxToSetting.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
