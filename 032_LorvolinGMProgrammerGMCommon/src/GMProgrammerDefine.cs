/*
 * Holds the shared names, numbers and format strings that the rest of the program reads:
 * command-line option names, device and module types, device ids and versions, parameter ids,
 * editor page names, default object names, task and connection limits, and ST and CFC text
 * fragments. Most members are consts, which the compiler copies into each caller, so a changed
 * value reaches only code that is rebuilt against it. The static readonly fields declared here are
 * all filled once by the static constructor, which builds lookup tables from the constants. These
 * include slot-unit tables keyed by device type and id, default LAN addresses, menu command
 * arrays, an RTEX interval array and a map from device version to library info.
 */
using System;
using System.IO;
using System.Collections.Generic;

using System.Net;
using System.Diagnostics;

using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
	public static partial class GMProgrammerDefine
	{
		#region Define Path

		#region CMDLINE_Option

		// コマンドライン オプションの定義
		public const string CMDLINEOPTIONPROFILE                = "profile";
		public const string CMDLINEOPTIONCULTURE                = "culture";
		/// <summary>
		/// Option names carry no leading switch character, and their casing is mixed (noUI and
		/// textPrompts beside all-lowercase skipunlicensedplugins), so a case-sensitive comparison
		/// must use the exact text.
		/// </summary>
		public const string CMDLINEOPTIONNOUI                   = "noUI";
		public const string CMDLINEOPTIONSKIPUNLICENSEDPLUGINS  = "skipunlicensedplugins";
		public const string CMDLINEOPTIONTEXTPROMPTS            = "textPrompts";
		public const string CMDLINEOPTIONNOSHADOWCOPY           = "noShadowCopy";
		public const string CMDLINEOPTIONAUTOSAVECRASHREPORT    = "autoSaveCrashReport";

		#endregion

		#region StartPage

		// Ver.5専用（CODESYS v2.0用）
		// GM1+暫定対応版
		public const string GMCopyright   = "";
        /// <summary>
        /// The same version number is written out here and again inside both profile names below.
        /// None is built from another, so a version change means editing all three literals.
        /// </summary>
        public const string GMVersion     = "Ver. 2.1.1.0";

		public const string PROFILENAMEGM       = "GM Programmer V2.1.1.0";
		public const string PROFILENAMEWELVAREX = "WELVAREX Lite for GM V2.1.1.0";

		// 私自身がCompileEngineで対応しているバージョンを記載
		// 私自身がCompileEngineのバージョンチェックを参照して読み込むことはしない。
		// 循環参照をしないため、数値のみ記入！
		public const string TARGETCOMPILEHIGHRVERSION = "3.5.21.10";

		#endregion

		#region Name Prefix

		// Ver.2専用（CODESYS v3.x用）
		// GM Programmer Ver.13 汎用部品
		// 初回追加はGM1で追加。
		// 【以降、下記の部品IDはGM1対応】

		/// <summary>
		///   モジュール種別の値（共通PCI）
		/// </summary>
		/// <remarks>
		///   他にも種別があるので、別のクラスに移管することを検討
		/// </remarks>
		public const int MODULETYPECOMMONPCI  = 0x0100;

		// CPU-IO, CPU-PWMの種別・パラメータID
		public const int MODULETYPECPUIO    = 0xC35C;
		/// <summary>
		/// The CPU module types take consecutive values after MODULETYPECPUIO. The AGM1X types
		/// below and the module types in the static constructor's slot table lie in the same range.
		/// </summary>
		public const int MODULETYPECPUPWM   = 0xC35D;
		public const int MODULETYPECPUHSC   = 0xC35E;

		// AGM1X上位機器
		public const int MODULETYPEAGM1X64D21       = 0xC364;
		/// <summary>
		/// This type and MODULETYPEAGM1XY64D2P have no entry in SLOTDEVICEMODULETYPEDICTIONARY,
		/// because the static constructor's slot table gives both units a module type of 0 and
		/// skips them.
		/// </summary>
		public const int MODULETYPEAGM1XY64D2T1     = 0xC367;
		public const int MODULETYPEAGM1XY64D2P      = 0xC368;

		/// <summary>
		/// These parameter ids are above int.MaxValue (2,147,483,647). They need the u suffix and a
		/// uint or wider variable, and assigning them to an int fails to compile.
		/// </summary>
		public const uint PARAMETERIDCPUIO  = 2200001001u;
		public const uint PARAMETERIDCPUHSC = 2200001201u;

		#endregion

		// RTEX Master デバイス固有値
		public const int    MODULETYPERTEX            = 0x1F44;

		// パラメータID
		public const uint PARAMETERIDRTEXMASTERCOMMUNICATIONCYCLE = 2231369730u;

		//RTEX Master device
		public const uint MODULETYPECOMMONRTEX = 0x1F45;

		// Ver.6+専用（DONUT用）
		public const uint DRIVETYPECOMMONRTEX = 0x0405;

		// RTEX Master デバイスのパラメーター用定義
		public const uint PARAMETERRTEXMASTERMACID = 1;
 
		//仮想軸デバイスモジュール種別をセット
		public const int    MODULETYPEAXISDEVICE      = 0x403;

		//仮想軸デバイス(SM_Logic)のデバイスタイプ
		public const int SMLDRIVECiA402GENERIC = 1278;

		//仮想軸デバイス(SM_Drive_Basic)のデバイスタイプ
		public const int SMDRIVECiA402GENERIC = 1279;


		#region RTEX Master部品硬化対応

		/// <summary>
		/// Both values fit in an int but are declared uint, so they compare directly with the other
		/// uint parameter ids without a cast.
		/// </summary>
		public const uint PARAMETERAUTOMATICMAPPING = 8999;

		public const uint PARAMETERRTEXMASTERBYTETYPE = 1300;

		// 課題ボードから開いた場合は、Device Identifierを変更するので、修正する。

		public const uint PARAMETERSERVOMOTORIDENTIFIERID = 805306688;
		#endregion

		#region GM1's UnitDevice 2018/06/22-
		/// <summary>
		/// The static constructor's slot table refers to these three ids by name. The other units
		/// there use the same 22000NN001 pattern written as literals, so a new unit's id must be
		/// kept distinct by hand.
		/// </summary>
		public const uint PARAMETERIDAGM1X64D21			= 2200002001u;
		public const uint PARAMETERIDAGM1XY64D2T1		= 2200005001u;
		public const uint PARAMETERIDAGM1XY64D2P		= 2200006001u;
		#endregion

		#region CPU-IO Identifier
		/// <summary>
		/// The names cover channel 0 with four inputs (In00 to In03) and eight outputs (Out00 to
		/// Out07). The two-digit suffix is part of each name, so building one from a number needs
		/// zero padding: 3 formatted with "00" gives In03.
		/// </summary>
		public const string CPUIOPARAMETERNAMEIN00	= "ExUnitCfg_t_Select_Ch0_In00";
		public const string CPUIOPARAMETERNAMEIN01	= "ExUnitCfg_t_Select_Ch0_In01";
		public const string CPUIOPARAMETERNAMEIN02	= "ExUnitCfg_t_Select_Ch0_In02";
		public const string CPUIOPARAMETERNAMEIN03	= "ExUnitCfg_t_Select_Ch0_In03";
		public const string CPUIOPARAMETERNAMEOUT00	= "ExUnitCfg_t_Select_Ch0_Out00";
		public const string CPUIOPARAMETERNAMEOUT01	= "ExUnitCfg_t_Select_Ch0_Out01";
		public const string CPUIOPARAMETERNAMEOUT02	= "ExUnitCfg_t_Select_Ch0_Out02";
		public const string CPUIOPARAMETERNAMEOUT03	= "ExUnitCfg_t_Select_Ch0_Out03";
		public const string CPUIOPARAMETERNAMEOUT04	= "ExUnitCfg_t_Select_Ch0_Out04";
		public const string CPUIOPARAMETERNAMEOUT05	= "ExUnitCfg_t_Select_Ch0_Out05";
		public const string CPUIOPARAMETERNAMEOUT06	= "ExUnitCfg_t_Select_Ch0_Out06";
		public const string CPUIOPARAMETERNAMEOUT07	= "ExUnitCfg_t_Select_Ch0_Out07";
		/// <summary>
		/// Unlike the per-terminal names above, this name has no channel or index part.
		/// </summary>
		public const string CPUIOPARAMETERNAMEINCNST = "ExUnitCfg_t_InCnst";
		#endregion

		// EtherCATマスター部品
		public const uint PARAMETERIDETCMASTERCYCLETIME = 0x30005000u;

		/// <summary>
		/// The square brackets are part of the value, so any comparison against it must include
		/// them.
		/// </summary>
		public const string ETHERCATSLAVEPROFILES = "[402]";

		// LANポート部品
		public const int LANPOPRTMODULETYPE = 111;
		/// <summary>
		/// Declared long, unlike the uint parameter ids above, although the value would also fit in
		/// a uint.
		/// </summary>
		public const long DEVICEPARAMETERIDNETWORKSETTINGS = 2300000001L;
		/// <summary>
		/// This format takes one argument, while the three identifiers below take two.
		/// string.Format throws FormatException when fewer arguments are passed than the highest
		/// placeholder index needs.
		/// </summary>
		public const string DEVICEIDENTIFIERNETWORKSETTINGS = "NetworkSettings_t_{0}_NetworkSettings";
		/// <summary>
		/// Example: string.Format with "A" and "B" gives "A_NetworkSettings_t_B_IPAddress". The
		/// subnet mask and gateway formats differ only in the last word.
		/// </summary>
		public const string DEVICEIDENTIFIERIPADDRESS = "{0}_NetworkSettings_t_{1}_IPAddress";
		public const string DEVICEIDENTIFIERSUBNETMASK = "{0}_NetworkSettings_t_{1}_SubnetMask";
		public const string DEVICEIDENTIFIERDEFAULTGATEWAY = "{0}_NetworkSettings_t_{1}_DefaultGateway";
		#endregion

		public const string OEMCUSTOMIZESECTIONFILECOMMANDS = "FileCommands";		// Openコマンド
		public const string OEMCUSTOMIZESECTIONFRAME = "Frame";					// ステータスバー、ツールバー
		public const string OEMCUSTOMIZESECTIONLOADANDSAVE = "LoadAndSaveOptionControl"; // StartPage ProjectList設定
		public const string OEMCUSTOMIZESECTIONONLINEHELP = "OnlineHelp";		// chm先頭ページ
		public const string OEMCUSTOMIZESECTIONLANGUAGEMODELMANAGER = "LanguageModelManager";

		// Customize clses key name
		public const string OemCustomizeSectionTaskConfigObject = "TaskConfigObject";
		public const string OemCustomizeSectionPlcLogicObject = "PlcLogicObject";

		// jsonファイルに記載している、オンラインヘルプの言語コードについて
		// https://msdn.microsoft.com/en-us/library/ms788717(v=vs.110).aspx
		// 上記のMSDNサイトが記載しているように、OSの言語設定にあわせてもよい

		public const string OEMCUSTOMIZEKEYCOMPANY   = "Company";
		/// <summary>
		/// The static constructor also copies this value into STARTPAGEPRODUCTNAME, so changing it
		/// changes that placeholder too.
		/// </summary>
		public const string OEMCUSTOMIZEKEYPRODUCTNAME   = "ProductName";
		public const string OEMCUSTOMIZEKEYPRODUCTPATH = "ProductPathComponent";
		public const string OEMCUSTOMIZEKEYNOTIFICATION   = "NotificationCenterServerUrl";
		/// <summary>
		/// This value is lower case, unlike the other keys here, so a case-sensitive lookup needs
		/// it exactly as written.
		/// </summary>
		public const string OEMCUSTOMIZEKEYWELVAREX  = "welvarex";
		public const string OEMCUSTOMIZEKEYICON = "Icon";
		public const string OEMCUSTOMIZEKEYNEWSPAGE = "NewsPage";

		// 削除時の振る舞いについて
		// （警告ダイアログを出すか）のキー名称 v2のみ有効とする。
		public const string OEMCUSTOMIZELOSSOFDATAWARNINGBEHAVIOR2 = "LossOfDataWarningBehavior2";

		// App.config に指定する文化 （Ver.7 2017/01/05）
		// OptionControlObjectに適用する文化
		public const string OEMCUSTOMIZEKEYOPTIONCONTROLUICULTURE =  "I18NOptionControlUICultures";

		// （Ver.12 2017/08/04）
		// 初回起動時のみに開くライブラリ管理維持設定
		public const string OEMCUSTOMIZEKEYDISABLEATSTARTUP = "DisableAtStartup";

		// （Ver.16 2018/06/28）
		// Webヘルプの表示設定
		public const string OEMCUSTOMIZEKEYDISABLEWEBHELP = "DisableWebHelp";

		// （Ver.16 2018/06/28）
		// OptionEditorの表示設定
		public const string OEMCUSTOMIZEKEYDISPLAYOPTIONEDITOR = "DisplayOptionEditor_";

		// （Ver.16 2018/06/28）
		// コンパイラエディションの表示制御
		public const string OEMCUSTOMIZEKEYCOMPILERVERSIONFILTEREX = "CompilerVersionFilterEx";
		// （Ver.16 2018/06/28）
		// 拡張定義ファイルバージョン
		public const string OEMCUSTOMIZEKEYEXTENDEDMAPVERSION = "ExtendedMapVersion:";

		// （Ver.20 2018/10/28）
		// GMProLite対応
		// 自動的にタスクを生成する表示制御用キー
		public const string OemCustomizeKeyProhibitAutomaticTaskGeneration = "ProhibitAutomaticTaskGeneration";

		// （Ver.20 2018/10/28）
		// GMProLite対応
		// TaskConfigurationのディスプレイ名
		public const string OemCustomizeKeyLocalizedDisplayName = "LocalizedDisplayName";

		#region GM1+ 2020/02/21
		// （Ver.33 2020/02/21)
		// アプリケーションオブジェクトを自動生成する設定
		public const string OemCustomizeKeyAutomaticallyCreateApplicationObject = "AutomaticallyCreateApplicationObject";

		#endregion

		#region Ver.5 2017/02/27
		// ライブラリ管理コマンドを追加
		// Ver.5 2021/01/05 Update
		public const string LIBRARYCANNOTOPEN = "CanNotOpen";
		#endregion

		#region Ver.7 2017/01/05
		// セキュリティ設定
		public const string OEMCUSTOMIZEKEYSECURITY = "Security";
		// セキュリティ > プロジェクトファイル整合性チェック非表示
		public const string OEMCUSTOMIZEKEYSECURITYDPFILEINTERRITY = "DisableProjectFileIntegrity";
		#endregion


		// CHMのパス（リソースに設定されている）を置き換える際のキー Ver.13
		public const string OEMCUSTOMIZEKEYCHMHELP = "ChmName";
		// 拡大率が100%の時にするのが好ましい。
		
		public const string PATHNEWSPAGEPICTURE = @"/Common/pic/GM_Programmer_Start.bmp";

		#region File
		/// <summary>
		/// A verbatim string with backslash separators and a trailing backslash. The help file path
		/// below uses forward slashes and a leading slash instead. In both, string.Format fills
		/// {0}.
		/// </summary>
		public const string GMFUNCTIONBLOCKDOCUMENTPATH	= @"Online Help\{0}\FBGuidance\";
		public const string GMFUNCTIONBLOCKHELPDOCUMENTPATH = @"/Online Help/{0}/GMProgrammer_instruction.chm";
		/// <summary>
		/// Starts with VERSIONUPPATH, which the static constructor sets to the directory part of
		/// this path. The two are separate literals and must be changed together.
		/// </summary>
		public const string DOWNLOADEDSOURCECODEPATH = @"LimitDir/PlcLogic/Archive.prj";

		
		#endregion

		// Culture
		public const string FORMATTIMEHHMMSS = "HH:mm:ss";
		public const string FORMATVERSION    = "({0})";

		#region Language
		// https://docs.microsoft.com/ja-jp/visualstudio/extensibility/internationalization/localizing-for-language
		public const string LANGUAGEJA    = "ja";
		/// <summary>
		/// Both neutral codes (ja, en, zh) and specific ones (ja-JP, zh-CN) are kept. ZHCHSLIST in
		/// the static constructor groups the simplified-Chinese codes but leaves out plain zh.
		/// </summary>
		public const string LANGUAGEJAJP  = "ja-JP";
		public const string LANGUAGEEN    = "en";
		public const string LANGUAGEZH    = "zh";
		/// <summary>
		/// zh-CHS is the older .NET culture name for simplified Chinese. Its newer form, zh-Hans,
		/// appears only as a literal inside ZHCHSLIST.
		/// </summary>
		public const string LANGUAGEZHCHS = "zh-CHS";
		public const string LANGUAGEZHCN  = "zh-CN";
		// シンガポールも中国語科あり（こちらは簡体字のみ）
		public const string LANGUAGEZHSG  = "zh-SG";

		#endregion

		#region Page
		
		public const string SMCOMMISSIONINGPAGE       = "SM_Commissioning";	// 部品管理（SM12のLANバージョン以降）
		/// <summary>
		/// IOMAPPINGPAGENAME below differs from this value in both wording and case
		/// (IOMappingEditor against IoMappingEditorPage), so an exact comparison never matches one
		/// against the other.
		/// </summary>
		public const string IECOBJECTANDIOMAPPINGPAGE = "IOMappingEditor";		// I/Oマップ＋IECオブジェクト（一つの認識プロセス）

		public const string IOMAPPINGPAGENAME   = "IoMappingEditorPage";		// I/Oマップ
		public const string IECOBJECTPAGENAME   = "IECObjectsPage";				// IECオブジェクト
		/// <summary>
		/// PARAMETERPAGE and PLCPARAMETERPAGE hold the same string, so code that compares a page
		/// name cannot tell them apart by value.
		/// </summary>
		public const string PARAMETERPAGE       = "ParameterEditor";			// パラメータ

		public const string ETHERNETGENERALPAGE = "EthernetPage";				// Ethernet リスト画面
		public const string ETHERNETSYSTEMGENERALPAGE = "EthernetSystemConfigPage"; // Ethernet 割付画面
		public const string ETHERNETIPADAPTERGENERALPAGE = "AdapterEditorPage"; // EtherNet/IPアダプタ 画面
		public const string COMMUNICATIONPAGE   = "CommunicationPage";			// 通信
		public const string BACKUPANDRESTOREPAGE = "BackupAndRestorePage";		// バックアップ＆リストア
		public const string FILEPAGE = "UpDownloadPage";						// ファイル

		public const string SYMBOLRIGHTSPAGE    = "SymbolAuthorizationPage";	// シンボルアクセスレベル設定
		public const string PLCOPTIONPAGE     = "PLCOptionsPage";				// 動作モード
		public const string PLCSHELLPAGE = "PLCShellPage";						// PLCシェル
		public const string PLCPARAMETERPAGE    = "ParameterEditor";			// M-PLCパラメータ
		public const string LOGGERPAGE					= "LoggerPage";			// ロガー＆デバイスログ
		public const string LICENSEDSOFTWAREMETRICSPAGE	= "LicensedSoftwareMetrics"; // ソフトウェア構成表
		public const string MODBUSTCPSLAVEGATEWAYPAGE = "ModbusTCPSlaveGatewayPage";  // Ver.7用

		#endregion
		
		// 比較用文字列
		public const char GREATERTHAN = '>';
		/// <summary>
		/// The comparison characters are chars, so they can be passed straight to IndexOf or Split.
		/// Most of the GUI fragments below are strings and cannot be passed where a char is
		/// expected.
		/// </summary>
		public const char LESSTHAN    = '<';
		// GUI用文字列
		public const string OPENDIALOG    = "...";
		public const string SPACESTRING   = " ";
		public const string COMMASTRING   = ",";
		/// <summary>
		/// Despite the name, the value is a single line feed with no tab and no carriage return.
		/// TABSTRING below holds the tab, declared as a char.
		/// </summary>
		public const string TABENTER      = "\n";
		public const string SINGLEQUOTATION = "'";
		public const string DOUBLEQUOTATION = "\"";
		public const string UNDERSCORE    = "_";
		public const string HYPHEN        = "-";
		/// <summary>
		/// TABSTRING through CLOSINGBRACKET are chars, while the constants around them are strings.
		/// Either form works in concatenation, but the Split and Trim overloads take the char form.
		/// </summary>
		public const char TABSTRING     = '\t';
		public const char ASTERISK      = '*';
		public const char OPENINGBRACKET = '(';
		public const char CLOSINGBRACKET = ')';
		public const string COLON         = ":";
		public const string AMPERSAND     = "&";
		/// <summary>
		/// These are ST syntax fragments: t# starts a time literal such as t#4ms, := assigns an
		/// input in a call, and =&gt; binds an output.
		/// </summary>
		public const string TIMEFORMAT    = @"t#";
		public const string STINPUT       = ":=";
		public const string STOUTPUT      = "=>";
		/// <summary>
		/// This value is lower case, while the CFC EN and ENO names further down are upper case.
		/// </summary>
		public const string LDFUNCTIONBLOCKENENO = "eneno";
		public const string UNKNOWNNAMESLOT = "Unknown";
		public const string ENTRYNAMESLOT = "Slot{0}_{1}";		// 例：Slot0_AFP7CPS511E

		/// <summary>
		/// The DEFAULTINSTANCENAMESLOTEMPTY pattern further down needs at least one digit after
		/// Empty (as in Empty3), so it does not match this bare word.
		/// </summary>
		public const string DEFAULTINSTANCENAMEEMPTY = "Empty";

		#region STコード

		/// <summary>
		/// Example: string.Format with "FB1" and "a := 1" gives "FB1(", a line break, "a := 1);"
		/// and a final line break. STFUNCTIONFORMAT below gives "Fn(x);" on a single line with no
		/// trailing break.
		/// </summary>
		public const string STFUNCTIONBLOCKFORMAT = "{0}(\n{1});\n";
		public const string STFUNCTIONFORMAT      = "{0}({1});";

		#endregion
		
		public const string MILLISECOND =  "ms";  
		public const string MICROSECOND = "µs";
        /// <summary>
        /// The text equals NUDCYCLICMICROSECONDMIN (500) followed by MICROSECOND, but it is written
        /// out rather than built from those two.
        /// </summary>
        public const string MICROSECOND500 = "500µs";

		/// <summary>
		/// The millisecond labels are written out too. For example, 1ms is NUDCYCLICMILLISECONDMIN
		/// followed by MILLISECOND.
		/// </summary>
		public const string MILLISECOND1 =  "1ms";
		public const string MILLISECOND2 =  "2ms";
		public const string MILLISECOND4 =  "4ms";
		/// <summary>
		/// This is a string, not a number, so it has to be parsed before any arithmetic; int.Parse
		/// gives 4000.
		/// </summary>
		public const string DEFAULTCYCLICINTERVAL = "4000";

		/// <summary>
		/// Name first, vendor second, e.g. "CPU_IO" and "Lorvolin" give "CPU_IO (Lorvolin)".
		/// </summary>
		public const string DEVICENAMEANDVENDOR = "{0} ({1})";

		#region Default Name
        // ツリー直下のオブジェクト既定名称
		public const string DEFAULTINSTANCENAMEDEVICE         = "Device";

        // 既定のツリー構成定義
        // ここから
		public const string DEFAULTINSTANCENAMEPLCLOGIC       = "Plc Logic";							// プログラムオブジェクト
		/// <summary>
		/// These default names under Plc Logic contain no placeholders and are used exactly as
		/// written.
		/// </summary>
		public const string DEFAULTINSTANCENAMEAPPLICATION    = "Application";						// アプリケーション
		public const string DEFAULTINSTANCENAMESYSTEMVAR      = "SystemVar";							// システム変数
		public const string DEFAULTINSTANCENAMESYSTEMGVL      = "System_GVL";							// システムグローバル変数
		public const string DEFAULTINSTANCENAMESYSTEMPRG      = "System_PRG";							// システムプログラムオブジェクト
		public const string DEFAULTINSTANCENAMEGVL            = "GVL";								// グローバル変数

		// ライブラリ管理+
		public const string DEFAULTINSTANCENAMELIBRARYMANAGER = "LibraryManager";						// ライブラリ管理

		// 可視化
		public const string DEFAULTINSTANCENAMEVISUALIZATIONMANAGER = "VisualizationManager";
		public const string DEFAULTINSTANCENAMETARGETVISUALIZATION = "TargetVisualization";
		public const string DEFAULTINSTANCENAMEWEBVISUALIZATION = "WebVisualization";

		public const string DEFAULTINSTANCENAMEPOU            = "MC_PRG";								// プログラムオブジェクト

		public const string DEFAULTINSTANCENAMETASKCONFIGURATION = "Task Configuration";				// タスク構成
		public const string DEFAULTINSTANCENAMEMOTIONTASK     = "MotionTask";							// 制御タスク（府価値で呼ぶときに渡すべき名称）
		public const string DEFAULTMOTIONTASKEXTERNALEVENT = "Cyclic_Interrupt";						// MotionTask External EventのInative値


		/// <summary>
		/// This is what USERTASKINSTANCENAME produces for 1, because {0:00} pads to two digits. 12
		/// gives UserTask12, and 100 gives UserTask100 with nothing cut off.
		/// </summary>
		public const string DEFAULTINSTANCENAMEUSERTASK       = "UserTask01";							// ユーザタスク

		// ST Program用
		public const string STGVLDECLARATIONFORMAT       = "VAR_GLOBAL\nEND_VAR;"; 
		/// <summary>
		/// This has the same text as STGVLDECLARATIONFORMAT and no placeholder, so it is used as is
		/// and not passed to string.Format.
		/// </summary>
		public const string STGVLDECLARATIONSYSTEMGVLFORMAT = "VAR_GLOBAL\nEND_VAR;";
		/// <summary>
		/// Example: string.Format with "System_PRG" gives "PROGRAM System_PRG", followed by VAR and
		/// END_VAR on their own lines. SYSTEMPRGSTPROGRAMDECLARATIONFORMAT below holds the same
		/// text.
		/// </summary>
		public const string STPROGRAMDECLARATIONFORMAT   = "PROGRAM {0}\nVAR\nEND_VAR";
		public const string SYSTEMPRGSTPROGRAMDECLARATIONFORMAT = "PROGRAM {0}\nVAR\nEND_VAR";


		/// <summary>
		/// The value is itself an ST comment line, so using it as an implementation leaves the body
		/// without statements.
		/// </summary>
		public const string SYSTEMPRGSTIMPLEMENTATIONFORMAT		= @"// コンテンツ待ち";

		// 以下、部品識別名
		// ライブラリ管理部品フォルダ名称
		public const string DEFAULTINSTANCENAMEMOTION         = "1_Motion";				// 制御部品
		/// <summary>
		/// The 1_, 2_ and 3_ prefixes make an ordinal sort list these folders in that order. Trace
		/// has no prefix and sorts after them, because digits come before letters.
		/// </summary>
		public const string DEFAULTINSTANCENAMEUSER           = "2_User";
		public const string DEFAULTINSTANCENAMESYSTEM         = "3_System";				// システム部品
		public const string DEFAULTINSTANCENAMETRACE          = "Trace";			

		public const string DEFAULTINSTANCENAMERTEXMASTER     = "RTEX_Master";				// RTEX通信部品名
		public const string DEFAULTINSTANCENAMEECATMASTER     = "EtherCAT_Master_SoftMotion";   // EtherCAT通信部品名(ソフトモーションバージョン)
		public const string DEFAULTINSTANCENAMEECATPMASTER    = "EtherCAT_Master";             // EtherCAT通信部品(Pバージョン)
		public const string DEFAULTINSTANCENAMESOFTMOTIONGENERALAXISPOOL    = "SoftMotion General Axis Pool";      // 汎用軸
		public const string DEFAULTINSTANCENAMEUNITCONFIGURATION = "Unit_Configuration";	            // ユニット構成機能追加
		public const string DEFAULTINSTANCENAMECPUIO          = "CPU_IO";
		public const string DEFAULTINSTANCENAMECPUPWM         = "CPU_PWM";
		public const string DEFAULTINSTANCENAMECPUHSC         = "CPU_HSC";

		/// <summary>
		/// This is a regular expression, not a plain name. Group 1 captures the digits, so
		/// "LANPort2" yields "2". Without ^ or $ anchors, it also matches inside a longer name.
		/// </summary>
		public const string DEFAULTINSTANCENAMELANPORT        = @"LANPort([0-9]+)";  // LANポート部品名
		// モジュール種別とデバイスIdentifierからデータベースに登録したDefaultInstance
		// ファイルを探索するときの名称
		public const string DEVICEMANAGERBASENAME			  = @"(.+)_[0-9]+";			// デバイスの名称から_以下の数値を除いた正規識別子
		/// <summary>
		/// This reverses the DEVICEMANAGERBASENAME pattern above. string.Format with "RTEX_Master"
		/// and 3 gives "RTEX_Master_3", and that pattern splits it back to "RTEX_Master" because
		/// its greedy (.+) stops at the last underscore before the digits.
		/// </summary>
		public const string DEVICEMANAGERBASENAMEANDCOUNT	  = @"{0}_{1}";	

		/// <summary>
		/// These are the localized forms of the two LAN port names. Only the English ones match the
		/// LANPort([0-9]+) pattern above.
		/// </summary>
		public const string DEFAULTINSTANCENAMELANPORT1       = "LANPort1";
		public const string DEFAULTINSTANCENAMELANPORT1JA     = "LANポート1";
		public const string DEFAULTINSTANCENAMELANPORT1ZH     = "LAN端口1";
		public const string DEFAULTINSTANCENAMELANPORT2       = "LANPort2";
		public const string DEFAULTINSTANCENAMELANPORT2JA     = "LANポート2";
		public const string DEFAULTINSTANCENAMELANPORT2ZH     = "LAN端口2";

		public const string DEFAULTINSTANCENAMEMODBUSTCPMASTER = "Modbus_TCP_Master";					// Modbusマスター部品
		public const string DEFAULTINSTANCENAMEETHERNETIPSCANNER = "EtherNet_IP_Scanner";				// EtherNetIPスキャナ部品
		public const string DEFAULTINSTANCENAMEETHERNETIPADAPTER = "EtherNet_IP_Adapter";               // EtherNetIPアダプタ部品

		#endregion

		#region SM devices

		// タスクの最小値
		public const int NUDCYCLICMICROSECONDMIN = 500;
		/// <summary>
		/// The static constructor multiplies this by 1000 to fill RTEXMASTERINTERVAL, so raising it
		/// to 2 would make every entry 2000.
		/// </summary>
		public const int NUDCYCLICMILLISECONDMIN = 1;
		// デフォルトのプライオリティ（タスクの名称が制御タスクの場合は、本プライオリティを既定で設定する）15以降はダウンロードエラー
		public const int MOTIONTASKPRIORITY   = 3;

		/// <summary>
		/// User tasks take priorities 7 to 15 and system tasks 7 to 30, so the two ranges overlap
		/// from 7 to 15. MOTIONTASKPRIORITY (3) lies below both.
		/// </summary>
		public const int USERTASKMINPRIORITY   = 7;
		public const int USERTASKMAXPRIORITY   = 15;

		public const int SYSTEMTASKMINPRIORITY = 7;
		public const int SYSTEMTASKMAXPRIORITY = 30;

		//LANポート該当インターフェイス名
		public const string LANPORT1NETWORKINTERFACENAME = "eth0";
		/// <summary>
		/// These are the interface names for the two LAN ports. The static constructor sets a
		/// default address, mask and gateway for each port.
		/// </summary>
		public const string LANPORT2NETWORKINTERFACENAME = "eth1";

		// LANモジュール（ソフトPLC）に固有
		public const long PARAMETERIPADDRESS         = 0;
		/// <summary>
		/// These small ids repeat values used by other parameter groups below;
		/// PARAMETERDECIMALPLACES is also 1, for example. An id therefore identifies a parameter
		/// only together with the device it belongs to.
		/// </summary>
		public const long PARAMETERSUBNETMASK        = 1;
		public const long PARAMETERGATEWAYADDRESS    = 2;

		// ETHERNET（ケースバイケースにて確認すること）
		// 設定値の数と英字組み合わせの順序とは異なり、identifierと連番が一致しない。
		public const long PARAMETERNETWORKINTERFACENAMESTRING       = 10; // sting16文字
		/// <summary>
		/// The value 12 here also equals PARAMETERSCALINGUNITSNUM just below.
		/// </summary>
		public const long PARAMETERNETWORKINTERFACENAMEWSTRING		= 12; // wstring16文字

		public const long PARAMETERDECIMALPLACES        = 1;
		public const long PARAMETERNORETURNTOORIGINAXIS = 2;
		public const long PARAMETERSCALINGUNITSDENOM    = 11;
		public const long PARAMETERSCALINGUNITSNUM      = 12;

		// RTEX軸、EtherCAT軸対応
		public const long PARAMETERMOVEMENTTYPE     = 1060;
		public const long PARAMETERISLINEARMOTOR	= 5007;




		#region Ethernet デバイス固有値
		// Eternetの値。他のプロジェクトと一見共有しているようだが、部品を脱着して使っているためデバイスが他人に見えている状態になっている。
		// LANデバイスの値が設定濃度になっているか確認

		public const int	ETHERNETTYPE				= 0x6E;
		/// <summary>
		/// Device ids are two four-character groups separated by one space. The same id text recurs
		/// for unrelated devices (this one also for MODBUSMASTERCOMPORTID and
		/// MODBUSTCPSLAVEDEVICEID), so only the device type and id together pick out a device.
		/// </summary>
		public const string ETHERNETID					= "0000 0002";

		// 特にバージョンアップで変更があった場合は、それに合わせて調整する（変更がない場合は、プロジェクト開いたときの変更確認が表示される）
		public const string ETHERNETVERSION				= "4.2.0.0";

		#endregion
		#endregion

		#region device limits
		// 接続できる最大数を定義（他にも部品があるのでGMProgrammerDefine化）
		// プリントバッファなどPLC上のバッファの制限を考慮する場合は、ここで定義する。

		// ・変更
		// Welvarexが処理できる最大数を実態に合わせて変更
		// 同時に分割したり大きくならないようにも変更をかける

		public const int LIMITMODBUSCOM               = 1;			// ModbusCOM
		public const int LIMITMODBUSCOMCHILD          = 1;		// ModbusCOM/ModbusCOMPort
		public const int LIMITCHILDDEVICERTEXMASTER   = 16;
		public const int LIMITCHILDDEVICERTEXMASTER2   = 32;
		

		/// <summary>
		/// These values are 1 and 2, not the counts 16 and 32 used by the child limits above. Code
		/// that needs the count must map from them.
		/// </summary>
		public const int RTEXDEVICEDEFAULTBYTE16   = 1;	//RTEx16
		public const int RTEXDEVICEDEFAULTBYTE32   = 2;	//RTEx32


		// Ver.33以前は、16のみ対応
		// デフォルトバージョンで対応、Ver.34以降は、EtherCAT軸数山状態カウント値で調整
		public const int LIMITAGM1CSEC16ETHERCATMASTERMOTOR = 32;	// Ver.33以前は共通と同一値
		public const int LIMITAGM1CSEC16ETHERCATMASTERSLAVE = 32;	// Ver.33以前は共通と同一値

		// 上位機器のため、固有のマスタ上限となる。
		public const int LIMITAGM1CEEC008ETHERCATMASTERMOTOR = 12;	//8軸+2軸(公表値)
		/// <summary>
		/// Only for the 008 variant is the motor limit below the slave limit (12 against 16). For
		/// 032 and 064 the two limits are equal.
		/// </summary>
		public const int LIMITAGM1CEEC008ETHERCATMASTERSLAVE = 16;	//8軸+2軸+追加2軸(公表値)
		public const int LIMITAGM1CEEC032ETHERCATMASTERMOTOR = 32;  //32軸
		public const int LIMITAGM1CEEC032ETHERCATMASTERSLAVE = 32;  //32軸
		public const int LIMITAGM1CEEC064ETHERCATMASTERMOTOR = 64;  //64軸
		public const int LIMITAGM1CEEC064ETHERCATMASTERSLAVE = 64;  //64軸

		// 根本的な対応策として、SM_Drive_Infoからソフトウェア構成表に既定の値を渡すことが第一
		public const int LIMITCHILDDEVICESOFTMOTIONRTEXPROJECT = 20;
        /// <summary>
        /// All three child-device limits here are 20.
        /// </summary>
        public const int LIMITCHILDDEVICESOFTMOTIONETHERCATPROJECT = 20;
        public const int LIMITCHILDDEVICEAXIS = 20;	// 20211104 30以上が接続出来なかったので、暫定対処

		/// <summary>
		/// Slot, LAN connection, adapter, task, trace and axis-group values are maximum counts. LAN
		/// port 2 allows twice as many connections as port 1.
		/// </summary>
		public const int LIMITSLOTDEVICE = 15;

		public const int LIMITLANPORT1CONNECTION = 16;
		public const int LIMITLANPORT2CONNECTION = 32;
		public const int LIMITETHERNETADAPTERCONNECTION = 2;

		public const int LIMITMOTIONTASK = 1;
		/// <summary>
		/// There is one motion task and up to 50 user tasks. Numbered from 1 with the two-digit
		/// padding of USERTASKINSTANCENAME, the names run from UserTask01 to UserTask50.
		/// </summary>
		public const int LIMITUSERTASK = 50;

		public const int LIMITDEVICETRACE = 1;

		public const int LIMITAXISGROUP = 3;

		#endregion

		#region TaskObject

		// タスク関連の識別子
		public const string USERTASKINSTANCENAME = "UserTask{0:00}";

		// 空きスロットの名称
		public const string DEFAULTINSTANCENAMESLOTEMPTY = "Empty([0-9]+)";

		#endregion

		#region TaskEditor device identifier

		public const string GMTASKEDITORVIEWFACTORYNAME       = "GMTaskEditorViewFactory";
		public const string NAVIGATORDRAGDATAFORMAT           = "NavigatorDragData";

		/// <summary>
		/// These are embedded icon resource names. Manifest resource names are compared exactly,
		/// case included.
		/// </summary>
		public const string TASKOBJECTSMALLICONPATH           = "_3S.CoDeSys.TaskObject.Resources.TaskObjectSmallIcon.ico";
		public const string TASKOBJECTLARGEICONPATH           = "_3S.CoDeSys.TaskObject.Resources.TaskObjectLargeIcon.ico";
		public const string TASKEDITORSMALLICONPATH           = "_3S.CoDeSys.TaskEditor.Resources.TaskEditorSmallIcon.ico";

		public const string PROJECTINFOSMALLIICONPATH         = "_3S.CoDeSys.ProjectInfoEditor.Resources.ProjectInfoSmall.ico";
		/// <summary>
		/// Resource lookup by this name matches the embedded resource of exactly the same name.
		/// </summary>
		public const string TASKEDITORLARGEICONPATH           = "_3S.CoDeSys.TaskEditor.Resources.TaskEditorLargeIcon.ico";
		
		/// <summary>
		/// The five task-state icons share the TaskEditor resource prefix. TASKOBJECTSMALLICONPATH
		/// and TASKOBJECTLARGEICONPATH sit under TaskObject instead.
		/// </summary>
		public const string TASKOBJECTTASKEMPTYPATH = "_3S.CoDeSys.TaskEditor.Resources.TaskEmpty.ico";
		public const string TASKOBJECTTASKFREEPATH = "_3S.CoDeSys.TaskEditor.Resources.TaskFree.ico";
		public const string TASKOBJECTTASKEVENTSTATUSPATH = "_3S.CoDeSys.TaskEditor.Resources.TaskEventStatus.ico";
		public const string TASKOBJECTTASKPERIODICPATH = "_3S.CoDeSys.TaskEditor.Resources.TaskPeriodic.ico";
		public const string TASKOBJECTTASKEVENTINTERNALPATH = "_3S.CoDeSys.TaskEditor.Resources.TaskEventInternal.ico";

		#endregion

		#region CFCEditor
		// CFCA
		public const string CNCOBJETCSETTING                  = "_3S.CoDeSys.CNCEditor.CNCASettings";
		// PLCOpenXMLドキュメントデータ
		public const string INPUTSPINORDER                    = "pin_presentation_order_inputs";         //入力ピン 
		public const string OUTPUTSPINORDER                   = "pin_presentation_order_outputs";        //出力ピン 
		/// <summary>
		/// This is the same character as ASTERISK, but the two are separate constants, so changing
		/// one does not change the other.
		/// </summary>
		public const char PINDEFAULTORDER = '*';					// 値を代入した場合、自動的に採番する。
		public const string PINGROUP = "pingroup";
		public const string IODRVRTEX = "IoDrvRTEX";							// =AX1とかのVAR_ImplのiDriveRef
		public const string FUNCTIONBLOCK                     = "FUNCTION_BLOCK"; // 部品種別コメント文字列
		public const string FUNCTION                      = "FUNCTION"; // 部品種別コメント文字列
		public const string CFCFUNCTIONBLOCKEN                = "EN";                       // CFCにおけるファンクションのシンボル名称EN
		public const string CFCFUNCTIONBLOCKENO               = "ENO";  
		public const int GMFUNCTIONBLOCKWIDTH = 15;

		public const string GMFUNCTIONBLOCKDBNAME = @"GMFunctionBlockListList";
		/// <summary>
		/// Example: string.Format with "en" gives "GMFunctionBlockList_en.csv".
		/// </summary>
		public const string GMFUNCTIONBLOCKLISTNAME = @"GMFunctionBlockList_{0}.csv";
		/// <summary>
		/// This is an encoding name for Encoding.GetEncoding. .NET Framework resolves it directly,
		/// while .NET Core and later need the code-pages encoding provider registered first.
		/// </summary>
		public const string GMFUNCTIONBLOCKLISTENCODE = @"shift_jis";
		/// <summary>
		/// Example: string.Format with "Move" gives Name LIKE '%Move%', which matches every Name
		/// containing Move anywhere.
		/// </summary>
		public const string GMFUNCTIONBLOCKLISTSEARCHCONDITION = @"Name LIKE '%{0}%'";

		#endregion

		#region ユニット化特殊機能部品
		/// <summary>
		/// This value ends in a space. Prefix tests such as "16A9
		/// 0200".StartsWith(LORVOLINVENDERID) depend on it, and trimming it changes which ids
		/// match.
		/// </summary>
		public const string LORVOLINVENDERID					= "16A9 ";	//Lorvolin Vender ID

		// Ver.34 2020/05/14 Update
		public const int SOFTMOTIONDEVICETYPE = 4102;

		/// <summary>
		/// The ids in this group start with LORVOLINVENDERID, so they pass a StartsWith test
		/// against it. Ids that begin with 0000 or FFFF do not.
		/// </summary>
		public const string AGM1CSRX16T1ID	= "16A9 0001";
		public const string AGM1CSEC16TPID	= "16A9 0002";


		// Ver.34 追加
		public const string AGM1CEEC008ID = "16A9 0006";
		/// <summary>
		/// The three AGM1CEEC variants differ only in the last digit of the id and in the slave
		/// suffix below. All three version strings are the same.
		/// </summary>
		public const string AGM1CEEC032ID = "16A9 0007";
		public const string AGM1CEEC064ID = "16A9 0008";

		// 3-21 / 2020.07.02
		// Ver.34 追加
		public const string AGM1CEEC008SLAVESUFFIX = "_SM_008";
		/// <summary>
		/// Each suffix starts with an underscore, so appending one to a name keeps a separator:
		/// "Slave" plus this gives "Slave_SM_032".
		/// </summary>
		public const string AGM1CEEC032SLAVESUFFIX = "_SM_032";
		public const string AGM1CEEC064SLAVESUFFIX = "_SM_064";

		public const string AGM1CEEC008VERSION	= "2.0.0.0";
		public const string AGM1CEEC032VERSION	= "2.0.0.0";
		public const string AGM1CEEC064VERSION	= "2.0.0.0";

		public const string AGM1CSRX16T1VERSION	= "1.0.0.0";	// Ver.34 2020/05/14 問題なし
		public const string AGM1CSEC16TPVERSION	= "1.0.0.0";	// Ver.34 2020/05/14 問題なし


		// シミュレーションデバイス
		public const int SIMULATIONDEVICETYPE = 4097;
		public const string SIMULATIONID = "0000 000a";
		/// <summary>
		/// This is the same text as TARGETCOMPILEHIGHRVERSION and the Version part of
		/// GMASSENBLYCONTROLS. The three literals are independent, so a version change must edit
		/// each one.
		/// </summary>
		public const string SIMULATIONVERSION = "3.5.21.10";

		// IO（まずユニットへ）
		public const string AGM1X64D2ID						= "16A9 0200";
		// 交換情報[1003CH]のユニット識別（入力要求）の値を0に設定したときの値。
		public const string AGM1X64D21VERSION		= "1.0.0.0";
		//2019/01/24 Update 
		public const string AGM1Y64TID						= "16A9 0202";
		// Ver.22開発中 項目なしの確認に差し替え
		public const string AGM1Y64TIDVERSION			= "1.0.0.0";

		/// <summary>
		/// Every unit id from here to AGM1NSCS2ID appears in the static constructor's slot table,
		/// paired with UNITDEVICETYPE to form its key.
		/// </summary>
		public const string AGM1XY64D2TID					= "16A9 0206";
		public const string AGM1AD8ID						= "16A9 0400";
		public const string AGM1DA4ID						= "16A9 0500";
		public const string AGM1PG04LID						= "16A9 0601";
		public const string AGM1PG04TID						= "16A9 0600";

		public const string AGM1XY64D2PID					= "16A9 0207";
		public const string AGM1Y64PID						= "16A9 0203";

		public const string AGM1NSCS1M1ID					= "16A9 0801";
		public const string AGM1NSCM2ID						= "16A9 0804";
		public const string AGM1NSCS2ID						= "16A9 0805";

		public const string AGM1XY64D2T1VERSION			= "1.0.0.0";


		// ユニット構成定義関連
		public const string UNITSLOTEMPTYID					= "0000 0000";
		/// <summary>
		/// Empty slots use type 0 and the id "0000 0000", the same id text as ENPTYDEVICEID.
		/// </summary>
		public const int UNITSLOTEMPTYTYPE					= 0x00;

		// RTEX Technology Libraryより１つ上のプロジェクトにて
		// 使われる値
		// Versionは、2.4.2.4以上にすること。そうしない接続時にエラーが発生
		// 形式は、XXXX YYYY
		// XXXX：Vender ID
		// YYYF：Device Type（4bit[31～28]）大分類別割付　|　Device ID（12bit[16～16]）ベンダー別割付
		// Yの場合　0001、Nの場合　0000に付与すること。（大分類別割付は、0～1023） 
		// 行儀は拡張定義ファイルにより、接続画面の表記を変更していること。

		public const int RTEXDEVICETYPE						= 0x1F40;	// = 8000
		
		public const int ETHERCATMASTERTYPE					= 0x40;
		public const int ETHERCATSLAVETYPE 					= 0x41;

		public const string RTEXMASTERID					= "16A9 5000";
		public const string RTEXMASTERVERSION				= "1.0.0.0";	// Ver.33 2020/05/14 問題なし


		/// <summary>
		/// ECATPMASTERID shares "0000 0001" with MODBUSCOMID, MODBUSSLAVECOMPORTID and
		/// MODBUSSERIALDEVICEID, so it identifies a device only together with a device type.
		/// </summary>
		public const string ECATMASTERID					= "0000 1002";
		public const string ECATPMASTERID					= "0000 0001";
		public const string ETHERCATMASTERVERSION			= "3.5.15.30";		// Ver.36
		public const string ETHERCATPMASTERVERSION			= "2.0.1.0";		// Ver.34 2020/05/14 問題なし

		// CPU-Unit
		public const int UNITDEVICETYPE						= 0x9C40;	// Ver.34 追加
		/// <summary>
		/// UNITDEVICETYPE above is the first half of every key in the slot tables built by the
		/// static constructor. This id is not one of those keys.
		/// </summary>
		public const string UNITCONFIGURATIONID				= "16A9 0010";
		public const string UNITCONFIGURATIONVERSION		= "1.0.0.0";		// Ver.33 2020.04.23 

		public const string CPUIOID							= "16A9 0100";
		public const string CPUIOVERSION					= "1.0.0.0";

		public const string CPUPWMID						= "16A9 0110";
		public const string CPUPWMVERSION					= "1.0.0.0"; // Ver.33 2020/05/14 問題なし

		public const string CPUHSCID						= "16A9 0120";
		public const string CPUHSCVERSION					= "1.0.0.0";   // Yes / Ver.35（Ver.33 2020/05/14 問題なし）

		//AGMのA系、N系が別物になったため追加
		public const string RTEXA5NDEVICEID					= "16A9 5010";			// Ver.33 2020/05/14 問題なし
		public const string RTEXA5NDEVICEVERSION			= "1.0.0.0";			// Ver.33 2020/05/14 問題なし
		public const string RTEXA6NDEVICEID					= "16A9 5011";			// Ver.33 2020/05/14 問題なし
		public const string RTEXA6NDEVICEVERSION			= "1.0.0.0";			// Ver.33 2020/05/14 問題なし
	
		/// <summary>
		/// This has the same value as DRIVETYPECOMMONRTEX, but it is declared int where that one is
		/// uint.
		/// </summary>
		public const int RTEXDRIVETYPE						= 0x405;	// Ver.34 追加
		public const string RTEXA5NDRIVEID					= "16A9 5020";	// Ver.33 2020/05/14 問題なし
		public const string RTEXA5NDRIVEVERSION				= "1.0.0.0";	// Ver.33 2020/05/14 問題なし
		public const string RTEXA6NDRIVEID					= "16A9 5021";  // Ver.33 2020/05/14 問題なし
		public const string RTEXA6NDRIVEVERSION				= "1.0.0.0";	// Ver.33 2020/05/14 問題なし
				
		//Trace用フリーエンコーダデバイス
		public const int SMCFREEENCODERTYPE					= 0x480;
		/// <summary>
		/// SMCFREEENCODERID, SMDRIVEVIRTUALID and SMDRIVELOGICALID hold the same string. Only their
		/// types (0x480, 0x400, 0x4E0) and versions tell the three apart.
		/// </summary>
		public const string SMCFREEENCODERID				= "FFFF 0001";
		public const string SMCFREEENCODERVERSION			= "3.5.5.0";
		
		//ドライブ生成用仮想デバイス
		public const int SMDRIVEVIRTUALTYPE					= 0x400;
		public const string SMDRIVEVIRTUALID				= "FFFF 0001";
		public const string SMDRIVEVIRTUALVERSION			= "4.0.0.0";


		public const int SMDRIVELOGICALTYPE					= 0x4E0;
		public const string SMDRIVELOGICALID				= "FFFF 0001";
		public const string SMDRIVELOGICALVERSION			= "3.5.5.0";
		#endregion
		#region Modbusデバイス
		public const int MODBUSTCPMASTERTYPE				= 0x58;
		public const string MODBUSTCPMASTERID				= "0000 0003";
		public const string MODBUSTCPMASTERVERSION			= "3.5.15.0";

		public const int MODBUSTCPSLAVETYPE					= 0x59;
		public const string MODBUSTCPSLAVEID				= "0000 0005";
		public const string MODBUSTCPSLAVEVERSION			= "3.5.15.0";

		public const int ETHERNETIPSCANNERTYPE				= 0x64;	//100  RTEX&EtherCATスキャナー汎用用
		public const int GENERICETHERNETIPSCANNERTYPE		= 0x65;	//101

		/// <summary>
		///Rコントローラ、CPUユニット、MotionCPUユニットの定義
		///</summary>
		public const string FP7CPUUNITAFP7CPS31E			= "216_12_1_1";		//690
		/// <summary>
		/// These ids use four underscore-separated numeric fields instead of two space-separated
		/// groups, so they never match LORVOLINVENDERID.
		/// </summary>
		public const string FP7CPUUNITAFP7CPS41E			= "216_12_2_1";		//691

		public const string FP7CPUUNITAFP7CPS31ES			= "216_12_3_1";		//692
		public const string FP7CPUUNITAFP7CPS41ES			= "216_12_4_1";		//693


		// 144 RTEX 12.1対応
		public const string RTEXETHERNETAGM1CSRX16			= "216_12_5_1";	    //694  add gm 2017.02.17
		// 145 EtherCAT 12.1対応
		public const string ECATETHERNETAGM1CSEC16			= "216_12_6_1";		//695  add gm 2017.02.17

		public const string FP0HCONTROLUNITAFP0HC32E		= "216_12_10_1";	//699  add gm 2017.02.17
		public const string FPXHCONTROLUNITAFPXHC40ETC60ET	= "216_12_11_1";	//700  add gm 2017.02.17

		public const string GenericEtherNetIPDevice			= "0000 1001";
		/// <summary>
		/// The RTEX and ECAT scanner ids differ only in their first group. The ECAT id starts with
		/// LORVOLINVENDERID and passes that prefix test; the RTEX id does not.
		/// </summary>
		public const string RTEXETHERNETIPSCANNERID			= "0000 100B";
		public const string ECATETHERNETIPSCANNERID			= "16A9 100B";

		public const string ETHERNETIPSCANNERVERSION		= "3.5.15.20";	// Ver.36


		public const int ETHERNETIPADAPTERTYPE				= 0x78;	//120
		/// <summary>
		/// This id pair is repeated as RTEXETHERNETIPMODULEID and ECATETHERNETIPMODULEID below.
		/// Only ETHERNETIPADAPTERTYPE against ETHERNETIPMODULETYPE keeps adapters and modules
		/// apart.
		/// </summary>
		public const string RTEXETHERNETIPADAPTERID			= "0000 1016";
		public const string ECATETHERNETIPADAPTERID			= "16A9 1016";

		public const string ETHERNETIPADAPTERVERSION		= "3.5.15.20";	// Ver.36


		public const int MODBUSCOMTYPE						= 0x5C;
		public const string MODBUSCOMID						= "0000 0001";
		public const string MODBUSCOMVERSION				= "3.5.15.0";   // Ver.36

		public const int MODBUSMASTERCOMPORTTYPE			= 0x5A;
		public const string MODBUSMASTERCOMPORTID			= "0000 0002";
		public const string MODBUSMASTERCOMPORTVERSION		= "3.5.15.0";   // Ver.36

		// スロットなしのユニットのスロット番号はEmpty（3）	7/7追加
		public const string ENPTYDEVICEID					= "0000 0000";

		public const int MODBUSSLAVECOMPORTTYPE				= 0x5B;
		public const string MODBUSSLAVECOMPORTID			= "0000 0001";
		public const string MODBUSSLAVECOMPORTVERSION		= "3.5.15.0";   // Ver.36

		public const int MODBUSSERIALDEVICETYPE				= 0x5E;
		public const string MODBUSSERIALDEVICEID			= "0000 0001";
		public const string MODBUSSERIALDEVICEVERSION       = "3.5.15.0";	// Ver.36

		public const int ETHERNETIPMODULETYPE = 0x66;
		public const string RTEXETHERNETIPMODULEID = "0000 1016";
		public const string ECATETHERNETIPMODULEID = "16A9 1016";

		public const int MODBUSTCPSLAVEDEVICETYPE = 0x73;
		public const string MODBUSTCPSLAVEDEVICEID = "0000 0002";
		public const string MODBUSTCPSLAVEDEVICEVERSION = "3.5.15.0";		// Ver.36

		#endregion

		#region functionblock
		/// <summary>
		/// Example: string.Format with "FB1" gives "FB1.html".
		/// </summary>
		public const string GMFUNCTIONBLOCKDOCUMENTNAME = @"{0}.html"; // リソースに登録する際の識別コード文字列

		#endregion

		/// <summary>
		/// This is a full assembly display name. Loading by it requires the assembly present to
		/// match the named version, culture and public key token, and its version text is not tied
		/// to the other equal literals.
		/// </summary>
		public const string GMASSENBLYCONTROLS							= @"Controls, Version=3.5.21.10, Culture=neutral, PublicKeyToken=83380e73b2486719";

		/// <summary>
		/// These are full type names and member names held as strings. A rename of the target type
		/// or member shows up only when the name is looked up at run time, not when the code is
		/// compiled.
		/// </summary>
		public const string GMSYNEDCONTROLS						= @"_3S.CoDeSys.Controls.Controls.SynEdControl";												// テキスト構文エディタ名称
		public const string GMCONTROLSBUFFER					= @"_3S.CoDeSys.Controls.Controls.Buffer";															// バッファ
		public const string GMCARETPOSITION						= @"CaretPosition";																// プロパティ名（現在表示位置）
		public const string GMBUFFER							= @"Buffer";																	// プロパティ名
		public const string GMINSERT							= @"Insert";																	// メソッド名
		public const string GMBEGINCOMACT						= @"BeginCompoundAction";														// メソッド名
		public const string GMENDCOMACT							= @"EndCompoundAction";															// メソッド名


		/// <summary>
		///　エラー番号の定義
		/// </summary>
		public const string CODESYSERRORNUM = "0300";

		/// <summary>
		/// システムエラーコード（上2行の数値）定義
		/// </summary>
		public const string SYSTEMERRORNUM = "0002";

		///<summary>
		/// Version.9 変更 名称を短くして分かりやすくした
		///</summary>
		public static readonly Dictionary<string,string> INVISIBLEVISUALTAB;

		#region Ver.33 Update

		// Ver.34 1-11/2020.05.22 スロット追加
		public static readonly string[] ZHCHSLIST;
        /// <summary>
        /// Keys are Tuple&lt;int, string&gt;, which compares by value. A fresh
        /// Tuple.Create(UNITDEVICETYPE, id) therefore finds the entry the static constructor added.
        /// </summary>
        public static readonly Dictionary<Tuple<int, string>, string> SLOTDEVICENAMEDICTIONARY;
        /// <summary>
        /// Like the name table, this one holds all twelve slot units.
        /// </summary>
        public static readonly Dictionary<Tuple<int, string>, uint> SLOTDEVICEPARAMETERIDDICTIONARY;
        /// <summary>
        /// This table holds only the seven units whose module type is nonzero. For the five 64IN,
        /// 64OUT and 32IN_32OUT units, the indexer throws KeyNotFoundException and TryGetValue
        /// returns false.
        /// </summary>
        public static readonly Dictionary<Tuple<int, string>, int> SLOTDEVICEMODULETYPEDICTIONARY;
        /// <summary>
        /// The static constructor creates this dictionary empty. readonly fixes only the reference,
        /// so its contents can still change.
        /// </summary>
        public static readonly Dictionary<SpecifiedObject, List<string>> PROPERTYTABDISPLAYSITEMS;
        #endregion 
        /// <summary>
        /// These are three ids, all starting with LORVOLINVENDERID. Because this is a List, its
        /// contents can still change after construction.
        /// </summary>
        public static readonly List<string> GM1PAXISID;

        /// <summary>
        /// The static constructor creates this list empty.
        /// </summary>
        public static readonly List<GMDeviceInfo> GM1PHIDDENDEVICELIST;

        /// <summary>
        /// The static constructor parses these default addresses from text; a string it cannot
        /// parse would throw and leave the whole class unusable.
        /// </summary>
        public static readonly IPAddress LANPORT1IPADDRESS;
		public static readonly IPAddress LANPORT1SUBNETMASK;
		public static readonly IPAddress LANPORT1GATEWAYADDRESS;
		public static readonly IPAddress LANPORT2IPADDRESS;
		public static readonly IPAddress LANPORT2SUBNETMASK;
		public static readonly IPAddress LANPORT2GATEWAYADDRESS;

		public static readonly string USBCOMNAME;

		/// <summary>
		/// ライブラリファイルの拡張子
		/// </summary>
		public static readonly string LIBRARYEXTENSION;
		/// <summary>
		/// プロジェクトファイルの拡張子
		/// </summary>
		public static readonly string PROJECTEXTENSION;

		/// <summary>
		/// FpsのOnlineHelpを起動するメニューコマンド名
		/// </summary>
		public static readonly string[] COMMANDONLINEHELP;

		/// <summary>
		///　OEMカスタマイズファイルまたはリソースから読み込んだ文字列を埋め込む識別定数
		/// </summary>
		public static readonly string STARTPAGEPRODUCTNAME;

		/// <summary>
		/// WELVAREXを起動するメニューコマンド名
		/// （PFSUTIL_NO_CHILDREN_NODE=ツールボックス、他はメインメニュー内の設定値）
		/// </summary>
		public static readonly string[] COMMANDWELVAREX;

		/// <summary>
		/// GMProgrammerのバージョン情報を表示するメニューコマンド名
		/// </summary>
		public static readonly string[] COMMANDABOUTDIALOG;

		/// <summary> 
		/// リストを削除するメニューコマンド名
		/// </summary>
		public static readonly string[] COMMANDCLEARLIST;

		// リストを削除するダイアログで表示される文字列のキー
		public static readonly string COMMANDCLEARLISTMESSAGEKEY;

		/// <summary>
		/// RTExデバイスの名称プレフィックス
		/// </summary>
		public static readonly string NAMEPREFIXDEVICERTEX;
		/// <summary>
		/// ソフトモーションデバイスの名称プレフィックス
		/// </summary>
		public static readonly string NAMEPREFIXDEVICESOFTMOTION;

		/// <summary>
		/// The result always begins with NAMEPREFIXDEVICERTEX; for example, 2 gives RTEX_2.
		/// </summary>
		public static readonly string NAMEFORMATDEVICERTEX;
		public static readonly string NAMEFORMATDEVICERTEXINSTANCE;
		public static readonly string NAMEDESCRIPTIONDEVICEONEAXIS;
		/// <summary>
		/// Despite its name, this holds a format with a placeholder: 3 gives Axis_3.
		/// </summary>
		public static readonly string NAMEPREFIXDEVICEAXIS;



		// RTEx初期化タスクの下限１MS単位
		public static readonly int[] RTEXMASTERINTERVAL;

		// Ver.2 ICG GM1+ ***
		// 3-初期から
		public static readonly string VERSIONUPSUCCESS;
		/// <summary>
		/// OK and NG are the two result strings. VERSIONUPUNITPREFIX is "Slot", the same word that
		/// starts ENTRYNAMESLOT.
		/// </summary>
		public static readonly string VERSIONUPFAIL;
		public static readonly string VERSIONUPUNITPREFIX;
		// プロジェクトのあるパス
		public static readonly string VERSIONUPPATH;

		/// <summary>
		/// デバイスプロパティのxmlns
		/// </summary>
		public static readonly string DEVICEXMLNS;
		public static readonly string ECATEXCEPTSERVOMOTORNAME;
		public static readonly string ECATEXCEPTSERVOMOTORTYPECATEGORY;
		public static readonly string ECATEXCEPTSERVOMOTORVALUEEN;
		public static readonly string ECATEXCEPTSERVOMOTORVALUEJA;
		public static readonly string ECATEXCEPTSERVOMOTORVALUEZH;
		public static readonly string ECATSERVOMOTORNAME;
		public static readonly string ECATSERVOMOTORTYPECATEGORY;
		public static readonly string ECATSERVOMOTORVALUEEN;
		public static readonly string ECATSERVOMOTORVALUEJA;
		public static readonly string ECATSERVOMOTORVALUEZH;

		/// <summary>
		/// These version strings are the keys of LibraryVersionsDictionary. Keys compare by exact
		/// text, so "1.3.1" without its last part finds nothing.
		/// </summary>
		public static readonly string DEVICEVERSION1310;
		public static readonly string DEVICEVERSION1320;
		public static readonly string DEVICEVERSION1330;
		public static readonly string DEVICEVERSION1340;
		public static readonly string DEVICEVERSION1410;
		public static readonly string DEVICEVERSION1420;
		public static readonly string DEVICEVERSION1510;
		public static readonly string DEVICEVERSION1610;
		public static readonly string DEVICEVERSION2010;

		public static readonly Dictionary<string, string> LIBINFO1300;
		public static readonly Dictionary<string, string> LIBINFO1410;
		public static readonly Dictionary<string, string> LIBINFO1510;
		public static readonly Dictionary<string, string> LIBINFO2010;

		public static readonly Dictionary<string, Dictionary< string, string >> LibraryVersionsDictionary;

		/// <summary>
		/// Runs once, before the first use of any static readonly field here. Reading a const does
		/// not trigger it, because constants are copied into the caller. Any exception thrown
		/// inside, such as a duplicate key, makes every later access to the class throw
		/// TypeInitializationException.
		/// </summary>
		static GMProgrammerDefine()
		{
			INVISIBLEVISUALTAB = new Dictionary<string, string>();
			// zh-Hans is written as a literal because no constant holds it. Plain LANGUAGEZH is
			// not part of the list.
			ZHCHSLIST = new string[] { LANGUAGEZHCHS, LANGUAGEZHCN, LANGUAGEZHSG, "zh-Hans" };

			SLOTDEVICENAMEDICTIONARY = new Dictionary<Tuple<int, string>, string>();
			SLOTDEVICEPARAMETERIDDICTIONARY = new Dictionary<Tuple<int, string>, uint>();
			SLOTDEVICEMODULETYPEDICTIONARY = new Dictionary<Tuple<int, string>, int>();
			// Each row gives a slot unit's id, display name, parameter id and module type, where a
			// module type of 0 means none is recorded. Names repeat across rows, so a name alone
			// does not identify one unit.
			var slotUnits = new (string Id, string Name, uint ParameterId, int ModuleType)[]
			{
				(AGM1X64D2ID, "64IN", PARAMETERIDAGM1X64D21, 0),
				(AGM1Y64TID, "64OUT", 2200003001u, 0),
				(AGM1Y64PID, "64OUT", 2200004001u, 0),
				(AGM1XY64D2TID, "32IN_32OUT", PARAMETERIDAGM1XY64D2T1, 0),
				(AGM1XY64D2PID, "32IN_32OUT", PARAMETERIDAGM1XY64D2P, 0),
				(AGM1AD8ID, "Analog_8IN", 2200007001u, 0xC369),
				(AGM1DA4ID, "Analog_4OUT", 2200008001u, 0xC36A),
				(AGM1PG04TID, "Pulse_4Axes", 2200009001u, 0xC36B),
				(AGM1PG04LID, "Pulse_4Axes", 2200010001u, 0xC36C),
				(AGM1NSCS1M1ID, "Serial_Com", 2200011001u, 0xC36D),
				(AGM1NSCM2ID, "Serial_Com", 2200012001u, 0xC36E),
				(AGM1NSCS2ID, "Serial_Com", 2200013001u, 0xC36F),
			};
			// Dictionary.Add throws ArgumentException on a duplicate key, so each Id in the table
			// must be unique. A repeated Id would make the static constructor fail.
			foreach (var unit in slotUnits)
			{
				// Every key has UNITDEVICETYPE as its type part, so only the id tells the rows
				// apart.
				var key = Tuple.Create(UNITDEVICETYPE, unit.Id);
				SLOTDEVICENAMEDICTIONARY.Add(key, unit.Name);
				SLOTDEVICEPARAMETERIDDICTIONARY.Add(key, unit.ParameterId);
				// Example: AGM1AD8ID has 0xC369 and is stored, while AGM1X64D2ID has 0 and is
				// skipped. Seven of the twelve rows end up in this table.
				if (unit.ModuleType != 0)
				{
					SLOTDEVICEMODULETYPEDICTIONARY.Add(key, unit.ModuleType);
				}
			}

			PROPERTYTABDISPLAYSITEMS = new Dictionary<SpecifiedObject, List<string>>();
			GM1PAXISID = new List<string> { "16A9 0009", "16A9 000A", "16A9 000B" };
			GM1PHIDDENDEVICELIST = new List<GMDeviceInfo>();

			// IPAddress.Parse throws FormatException on text it cannot read. Here that would
			// surface as TypeInitializationException on first use of the class.
			LANPORT1IPADDRESS = IPAddress.Parse("192.168.1.10");
			LANPORT1SUBNETMASK = IPAddress.Parse("255.255.255.0");
			LANPORT1GATEWAYADDRESS = IPAddress.Parse("0.0.0.0");
			LANPORT2IPADDRESS = IPAddress.Parse("192.168.2.10");
			LANPORT2SUBNETMASK = IPAddress.Parse("255.255.255.0");
			LANPORT2GATEWAYADDRESS = IPAddress.Parse("0.0.0.0");

			USBCOMNAME = "USB Serial Device";
			LIBRARYEXTENSION = ".library";
			PROJECTEXTENSION = ".project";

			COMMANDONLINEHELP = new string[] { "help", "onlinehelp" };
			// This copies the customize key name itself, so the placeholder text and the customize
			// key are the same word.
			STARTPAGEPRODUCTNAME = OEMCUSTOMIZEKEYPRODUCTNAME;
			// Each command is an array of names. COMMANDCLEARLIST has one element, while the other
			// command arrays have two.
			COMMANDWELVAREX = new string[] { "tools", "welvarex" };
			COMMANDABOUTDIALOG = new string[] { "help", "about" };
			COMMANDCLEARLIST = new string[] { "clearlist" };
			COMMANDCLEARLISTMESSAGEKEY = "GMClearList";

			NAMEPREFIXDEVICERTEX = "RTEX_";
			NAMEPREFIXDEVICESOFTMOTION = "SM_";
			NAMEFORMATDEVICERTEX = "RTEX_{0}";
			// These two fields take the same text as DEVICEMANAGERBASENAMEANDCOUNT and
			// DEVICENAMEANDVENDOR. string.Format with "Axis" and 2 on the first gives "Axis_2".
			NAMEFORMATDEVICERTEXINSTANCE = DEVICEMANAGERBASENAMEANDCOUNT;
			NAMEDESCRIPTIONDEVICEONEAXIS = DEVICENAMEANDVENDOR;
			NAMEPREFIXDEVICEAXIS = "Axis_{0}";

			// The array has 32 entries, each set to NUDCYCLICMILLISECONDMIN times 1000, so 1 ×
			// 1000 = 1000. readonly fixes only the array reference, so its elements can still be
			// overwritten.
			RTEXMASTERINTERVAL = new int[32];
			for (int i = 0; i < RTEXMASTERINTERVAL.Length; i++)
			{
				RTEXMASTERINTERVAL[i] = NUDCYCLICMILLISECONDMIN * 1000;
			}

			VERSIONUPSUCCESS = "OK";
			VERSIONUPFAIL = "NG";
			VERSIONUPUNITPREFIX = "Slot";
			// This is the directory part of DOWNLOADEDSOURCECODEPATH, written as a separate
			// literal.
			VERSIONUPPATH = "LimitDir/PlcLogic";

			// XML namespace URIs compare as exact strings, so any lookup qualified by this
			// namespace must use the value unchanged.
			DEVICEXMLNS = "urn:ElreVia:DeviceDescription-1.0";
			ECATEXCEPTSERVOMOTORNAME = "EtherCAT_ExceptServoMotor";
			ECATEXCEPTSERVOMOTORTYPECATEGORY = "EtherCAT_ExceptServoMotor";
			ECATEXCEPTSERVOMOTORVALUEEN = "EtherCAT (except servo motor)";
			ECATEXCEPTSERVOMOTORVALUEJA = "EtherCAT（サーボモータ以外）";
			ECATEXCEPTSERVOMOTORVALUEZH = "EtherCAT（伺服电机以外）";
			ECATSERVOMOTORNAME = "EtherCAT_ServoMotor";
			ECATSERVOMOTORTYPECATEGORY = "EtherCAT_ServoMotor";
			ECATSERVOMOTORVALUEEN = "EtherCAT servo motor";
			ECATSERVOMOTORVALUEJA = "EtherCATサーボモータ";
			ECATSERVOMOTORVALUEZH = "EtherCAT伺服电机";

			DEVICEVERSION1310 = "1.3.1.0";
			DEVICEVERSION1320 = "1.3.2.0";
			DEVICEVERSION1330 = "1.3.3.0";
			DEVICEVERSION1340 = "1.3.4.0";
			DEVICEVERSION1410 = "1.4.1.0";
			DEVICEVERSION1420 = "1.4.2.0";
			DEVICEVERSION1510 = "1.5.1.0";
			DEVICEVERSION1610 = "1.6.1.0";
			DEVICEVERSION2010 = "2.0.1.0";

			// The four library-info dictionaries start empty. LibraryVersionsDictionary stores
			// references to them, so filling one later also fills every version entry that points
			// to it.
			LIBINFO1300 = new Dictionary<string, string>();
			LIBINFO1410 = new Dictionary<string, string>();
			LIBINFO1510 = new Dictionary<string, string>();
			LIBINFO2010 = new Dictionary<string, string>();
			// This must come after the LIBINFO assignments; placed above them, it would store null
			// for every version. The collection initializer calls Add, so a repeated version key
			// throws.
			LibraryVersionsDictionary = new Dictionary<string, Dictionary<string, string>>
			{
				{ DEVICEVERSION1310, LIBINFO1300 },
				{ DEVICEVERSION1320, LIBINFO1300 },
				{ DEVICEVERSION1330, LIBINFO1300 },
				{ DEVICEVERSION1340, LIBINFO1300 },
				{ DEVICEVERSION1410, LIBINFO1410 },
				{ DEVICEVERSION1420, LIBINFO1410 },
				{ DEVICEVERSION1510, LIBINFO1510 },
				{ DEVICEVERSION1610, LIBINFO1510 },
				{ DEVICEVERSION2010, LIBINFO2010 },
			};
		}
    }
}
