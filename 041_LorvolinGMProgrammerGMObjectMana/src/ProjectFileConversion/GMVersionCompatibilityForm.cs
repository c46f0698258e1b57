/*
 * Runs a modal dialog that moves the project's device, libraries and related settings to a version
 * set chosen from Settings/DeviceVersions.ini. Initialize loads the ini into per-section
 * dictionaries and adds one tab for each version selection provider that reports a newer version.
 * It then reads private fields of those controls through reflection to learn which ini versions
 * are really offered, and fills the device-version combo box from them. Choosing a combo entry
 * pushes the matching versions into each tab's tree table or combo box. On OK, SaveControls
 * commits every tab and adds or redirects default libraries, and later steps update the profile
 * and language model for newer targets. The version dictionaries are shared state:
 * GetIniFileConfig and GetVersionConfig write them and the Set* methods read them, so Initialize
 * has to run before selection changes have anything to apply.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement.ProjectFileConversion
{
	using _3S.ElreVia.Controls;
	using _3S.ElreVia.Controls.Controls;
	using _3S.ElreVia.Core;
	using _3S.ElreVia.Core.Components;
	using _3S.ElreVia.Core.Device;
	using _3S.ElreVia.Core.Objects;
	using _3S.ElreVia.Core.Views;
	using _3S.ElreVia.DeviceObject;
	using _3S.ElreVia.IniFiles;
	using _3S.ElreVia.LibManObject;
	using _3S.ElreVia.SoftMotion;
	using _3S.ElreVia.Utilities;
	using _3S.ElreVia.VersionCompatibilityManager;
	using Lorvolin.GMProgrammer.GMCommon;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using _3S.ElreVia.PlcLogicObject;
	using Core = _3S.ElreVia.Core;

	/// <summary>
	/// This class implements the version compatibility editor
	/// </summary>	
	public class GMVersionCompatibilityForm : Form
    {
        /// <summary>
        /// Provider GUIDs filled by LoadVersionSelectionProviders. Initialize walks them in list
        /// order, so tab pages appear in this order.
        /// </summary>
        private List<Guid> standardProviderGuids = new List<Guid>();
        //4.0.0改称した標準ライブラリ
        private List<string> rebrandedLibList = new List<string>();

        /// <summary>
        /// Holds the device info when the project's device matches one of the identifications
        /// accepted in Initialize. It stays null otherwise, and also for library projects.
        /// CheckDefaultLibrary, AddDefaultLibrary and OkButton_Click test it for null to decide
        /// whether the placeholder and default-library path applies.
        /// </summary>
        private IDeviceInfo softmotionDevice;

        //iniファイルで変更したデバイスバージョンのリスト
        private Dictionary<string, Dictionary<string, string>> dicDeviceVersions = new Dictionary<string, Dictionary<string, string>>();
        //iniファイルで変更した標準ライブラリのバージョンのリスト
        private Dictionary<string, Dictionary<string, string>> dicLibVersions = new Dictionary<string, Dictionary<string, string>>();
        //iniファイルで変更した4.0.0改称した標準ライブラリのバージョンのリスト
        private Dictionary<string, Dictionary<string, string>> dicPlaceHolderLibs = new Dictionary<string, Dictionary<string, string>>();
        //iniファイルで設定したデバイスバージョンとPLCConfigライブラリの組み合わせリスト
        private Dictionary<string, Dictionary<string, string>> dicConfigLibs = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Holds the matched device's version string. It stays empty when no device matched. OnLoad
        /// then hides the current-version labels, and GetVersionConfig adds combo entries without
        /// filtering them against it.
        /// </summary>
        private string projectVersion = string.Empty;

        /// <summary>
        /// Designer container that Dispose releases when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public GMVersionCompatibilityForm()
 : base()
        {
            // Builds only the static controls here; tab pages are added later by Initialize.
            this.InitializeComponent();
        }

        /// <summary>
        /// Init the content of the editor control
        /// </summary>
        /// <returns>True, if ok</returns>
        public bool Initialize()
        {
            // The ini has to be loaded before InitControls runs, because GetVersionConfig returns
            // at once while dicConfigLibs is empty.
            this.GetIniFileConfig();

            // add compatibility control
            this.LoadVersionSelectionProviders();

            // Each provider is tried on its own, so one provider that fails to create or throws
            // only loses its own tab.
            for (int i = 0; i < this.standardProviderGuids.Count; i++)
            {
                try
                {
                    // A null provider from TryCreateInstance is skipped without logging.
                    IVersionSelectionControlProvider provider = ComponentManager.Singleton.TryCreateInstance<IVersionSelectionControlProvider>(this.standardProviderGuids[i]);
                    if (provider != null)
                    {
                        object control = provider.GetControl();
                        IVersionSelectionControl versionSelectionControl = control as IVersionSelectionControl;
                        if (versionSelectionControl != null)
                        {
                            // A tab is added only when the control reports a newer version, so
                            // there can be fewer tabs than provider GUIDs.
                            if (versionSelectionControl.NewVersionAvailable(true))
                            {
                                TabPage newPage = new TabPage(provider.ProviderName);

                                // The control placed on the page comes from a second GetControl
                                // call, not from the instance checked above.
                                newPage.Controls.Add((Control)provider.GetControl());
                                this.tabControl1.TabPages.Add(newPage);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Failures go only to debug output, and the loop goes on with the next GUID.
                    Debug.WriteLine("Failed to create version provider " + this.standardProviderGuids[i].ToString() + ": " + e.Message);
                }
            }

            // With no tabs, the device check and InitControls are skipped, and only
            // CheckDefaultLibrary can still add combo entries.
            if (tabControl1.TabPages.Count > 0)
            {
                // Handle -1 stands for "no primary project"; the lookup below then yields the
                // project to inspect, or null.
                int handle = Core.SystemInstances.Engine.Projects.PrimaryProject != null ?
                    Core.SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;

                IProject project = Core.SystemInstances.Engine.Projects.GetProjectByHandle(handle);
                // A library project, or no project at all, skips the device check.
                // softmotionDevice then stays null, but the controls are still initialized.
                if (project != null && !project.Path.EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
                {
                    // The device object is located through the helper. A missing object, or one
                    // that is not IDeviceObject5, makes Initialize fail below.
                    IMetaObject metaobject = GMObjectsHelper.GetMetaObject(SpecifiedObject
                       .DeviceObject);

                    if (metaobject != null && metaobject.Object is IDeviceObject5 deviceObject)
                    {
                        // The non-simulation identification must have the same type as one of five
                        // listed ids, compared ignoring case. Any other device returns false
                        // before InitControls, so no tab is initialized and the combo box is left
                        // empty.
                        if ((deviceObject.DeviceIdentificationNoSimulation.Type == 4102 && deviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0002", StringComparison.OrdinalIgnoreCase)) 
                                || (deviceObject.DeviceIdentificationNoSimulation.Type == 4102 && deviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0001", StringComparison.OrdinalIgnoreCase))
                                || (deviceObject.DeviceIdentificationNoSimulation.Type == 4102 && deviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0006", StringComparison.OrdinalIgnoreCase))
                                || (deviceObject.DeviceIdentificationNoSimulation.Type == 4102 && deviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0007", StringComparison.OrdinalIgnoreCase))
                                || (deviceObject.DeviceIdentificationNoSimulation.Type == 4102 && deviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0008", StringComparison.OrdinalIgnoreCase)))
                        {
                            // Both values are needed later. The device name picks the version key
                            // in GetVersionConfig, and the version string filters out older combo
                            // entries.
                            this.softmotionDevice = deviceObject.DeviceInfo;
                            this.projectVersion = deviceObject.DeviceIdentificationNoSimulation.Version;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                // This reads the ini-backed versions out of the tab controls and fills
                // cbxDeviceVersion.
                this.InitControls();
            }

            // Only adds entries when no device was matched, so the combo box can be filled even
            // though no tabs exist.
            this.CheckDefaultLibrary();
            // An empty combo box means there is nothing to convert to, so Initialize reports
            // false.
            if (this.cbxDeviceVersion.Items.Count > 0)
            {
                if (this.cbxDeviceVersion.Items.Count > 1)
                {
                    List<string> items = new List<string>();
                    foreach (string str in this.cbxDeviceVersion.Items)
                    {
                        items.Add(str);
                    }

                    items.Sort((x, y) => -x.CompareTo(y));
                    this.cbxDeviceVersion.Items.Clear();

                    this.cbxDeviceVersion.Items.AddRange(items.ToArray());
                }

                // Moving from no selection to index 0 raises SelectedIndexChanged, which applies
                // the first entry's versions to every tab right away.
                this.cbxDeviceVersion.SelectedIndex = 0;
                this.cbxDeviceVersion.Enabled = true;
                return true;
            }

            // Reached when neither the tab controls nor the placeholder check gave any target
            // version.
            return false;
        }

        /// <summary>
        /// ファイル変換のメッセージ表示
        /// </summary>
        /// <returns></returns>
        public bool ProjectFileConvertConfirm()
        {
            // Shows the confirmation dialog owned by the main frame. The result is true only when
            // the user presses OK.
            GMProjectConvertConfirmForm gmSelectForm = new GMProjectConvertConfirmForm(string.Empty);
            bool addContent = gmSelectForm.ShowDialog(Core.SystemInstances.FrameForm) == DialogResult.OK;
            return addContent;
        }

        /// <summary>
        /// ini設定を取得
        /// </summary>
        internal void GetIniFileConfig()
        {
            try
            {
                // The ini is expected at RootFolder/Settings/DeviceVersions.ini. If it is absent,
                // the dictionaries keep whatever they held before.
                var iniFilePath = LongPath.Combine(LongPath.Combine(ComponentManager.Singleton.RootFolder, "Settings"), "DeviceVersions.ini");

                if (LongPathFile.Exists(iniFilePath))
                {
                    IniFile iniFile = new IniFile();
                    iniFile.Load(iniFilePath);
                    // Only the config and placeholder maps are cleared here. dicDeviceVersions and
                    // dicLibVersions are filled later by GetVersionConfig.
                    this.dicConfigLibs.Clear();
                    this.dicPlaceHolderLibs.Clear();
                    foreach (IniSection section in iniFile.Sections)
                    {
                        // Section names are upper-cased with "ETHERCAT" restored in mixed case.
                        // For example, "v2 ethercat" becomes "V2 EtherCAT". These names become
                        // dictionary keys and can show up as combo box entries.
                        string secName = section.GetSectionName().ToUpper().Replace("ETHERCAT", "EtherCAT");
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        Dictionary<string, string> dicPlaceholder = new Dictionary<string, string>();
                        // Key names are listed through the Win32 profile API using the raw section
                        // name, while values are still read through IniFile.
                        var keys = this.GetAllKeys(section.GetSectionName(), iniFilePath);
                        foreach (string deviceName in keys)
                        {
                            IniSectionEntry secEntry = section.GetSectionEntry(deviceName);
                            if (secEntry != null)
                            {
                                string libVersion = secEntry.GetValue();
                                // A key that repeats within one section throws here. The outer
                                // catch then stops loading: earlier sections are kept and the
                                // current one is lost.
                                dic.Add(deviceName, libVersion);
                                if (deviceName.Contains("("))
                                {
                                    //標準ライブラリの名前
                                    string libName = deviceName.Substring(0, deviceName.IndexOf(" ("));
                                    //標準ライブラリとバージョン↓
                                    //Standard, 4.10.0.0 (System-Blocks)
                                    var libVersionName = deviceName.Insert(deviceName.IndexOf(" ("), ", " + libVersion);
                                    // The placeholder map is keyed by title alone, so one section
                                    // cannot hold two companies' libraries with the same title.
                                    dicPlaceholder.Add(libName, libVersionName);
                                }
                            }
                        }

                        // Sections whose normalized names collide make Add throw, which ends
                        // loading through the catch below.
                        this.dicConfigLibs.Add(secName, dic);
                        this.dicPlaceHolderLibs.Add(secName, dicPlaceholder);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read failure is only logged, and the dialog continues with what was loaded.
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// iniファイルからバージョン設定を取得
        /// </summary>
        /// <param name="control">VersionCompatibilityManagerのコントロール</param>
        internal void GetVersionConfig(object control, bool isDevice)
        {
            // Works out, for one selection control, which ini versions are actually offered. For a
            // device control it reads the control itself; for a library control it reads its
            // _viewListener. Matches are recorded in the version dictionaries, and their keys are
            // added to cbxDeviceVersion.
            try
            {
                // Without ini data there is nothing to match, and the control is left alone.
                if (this.dicConfigLibs.Count > 0)
                {
                    Type type = control.GetType();
                    // Reads the private update list through reflection. If the field is missing,
                    // the null FieldInfo throws, and the catch at the end ends the pass.
                    FieldInfo getUpdateInfo = type.GetField("_updateInformationList", BindingFlags.NonPublic | BindingFlags.Instance);
                    object value2 = getUpdateInfo.GetValue(control);

                    if (value2 == null)
                    {
                        return;
                    }

                    // Each item is one row, either a device or a library.
                    foreach (object item in (IEnumerable)value2)
                    {
                        string strDevOrLib = string.Empty;
                        Type itemType = item.GetType();

                        // Devices are matched by their DeviceInfo name, which is how device keys
                        // are written in the ini.
                        if (isDevice)   //DeviceObjectVersionSelection
                        {
                            FieldInfo getDevInfo = itemType.GetField("DevInfo", BindingFlags.NonPublic | BindingFlags.Instance);
                            object value = getDevInfo.GetValue(item);
                            IDeviceInfo deviceInfo = value as IDeviceInfo;
                            strDevOrLib = deviceInfo.Name;

                            FieldInfo getDevId = itemType.GetField("DevId", BindingFlags.NonPublic | BindingFlags.Instance);
                            object value1 = getDevId.GetValue(item);
                            IDeviceIdentification deviceId = value1 as IDeviceIdentification;
                        }
                        else
                        {
                            FieldInfo getTitle = itemType.GetField("Title", BindingFlags.NonPublic | BindingFlags.Instance);
                            object value = getTitle.GetValue(item);
                            FieldInfo getCompany = itemType.GetField("Company", BindingFlags.NonPublic | BindingFlags.Instance);
                            object value1 = getCompany.GetValue(item);
                            // Library rows are formatted as "Title (Company)", for example
                            // "Standard (System-Blocks)", to match the ini's library key form.
                            strDevOrLib = string.Format("{0} ({1})", value, value1);
                        }

                        Type updaInfoType = item.GetType();
                        // AvailableUpdateVersions comes in two shapes: a plain Version array, or a
                        // collection of objects with a private DeviceVersion field.
                        FieldInfo getAvaiUpdInfo = updaInfoType.GetField("AvailableUpdateVersions", BindingFlags.NonPublic | BindingFlags.Instance);
                        object value3 = getAvaiUpdInfo.GetValue(item);
                        Version[] versions;
                        if (value3 is Version[] vers)
                        {
                            versions = vers;
                        }
                        else
                        {
                            List<Version> tempVersions = new List<Version>();
                            foreach (object item2 in (IEnumerable)value3)
                            {
                                Type itemType2 = item2.GetType();
                                FieldInfo getDevVersion = itemType2.GetField("DeviceVersion", BindingFlags.NonPublic | BindingFlags.Instance);
                                object value4 = getDevVersion.GetValue(item2);
                                Version version = value4 as Version;
                                // Entries whose DeviceVersion is not a Version are dropped, so
                                // they cannot match.
                                if (version != null)
                                {
                                    tempVersions.Add(version);
                                }
                            }

                            versions = tempVersions.ToArray();
                        }

                        // A row with no offered versions cannot be matched to any ini section.
                        if (versions.Count() > 0)
                        {
                            // Every ini section is checked for this row, so one row can feed
                            // several combo entries.
                            foreach (var keyItem in this.dicConfigLibs.Keys)
                            {
                                // Collects this row's match for the current section only; it holds
                                // at most one entry.
                                Dictionary<string, string> dicData = new Dictionary<string, string>();

                                if (this.dicConfigLibs[keyItem].ContainsKey(strDevOrLib))
                                {
                                    var devOrLibVersion = this.dicConfigLibs[keyItem][strDevOrLib];
                                    // The ini value must equal an offered version exactly. "4.10"
                                    // parses with an undefined build and does not equal 4.10.0.0.
                                    // A malformed value makes Parse throw, which ends the whole
                                    // pass.
                                    if (versions.Contains(Version.Parse(devOrLibVersion)))
                                    {
                                        if (!dicData.ContainsKey(strDevOrLib))
                                        {
                                            dicData.Add(strDevOrLib, devOrLibVersion);
                                            // Once a library is offered in the ini version, its
                                            // placeholder entry is removed from that section.
                                            // CheckDefaultLibrary and AddDefaultLibrary then no
                                            // longer redirect that library.
                                            if (strDevOrLib.Contains(" (") && this.dicPlaceHolderLibs.ContainsKey(keyItem))
                                            {
                                                string libName = strDevOrLib.Substring(0, strDevOrLib.IndexOf(" ("));
                                                if (this.dicPlaceHolderLibs[keyItem].ContainsKey(libName))
                                                {
                                                    this.dicPlaceHolderLibs[keyItem].Remove(libName);
                                                }
                                            }
                                        }
                                    }
                                }

                                if (dicData.Count > 0)
                                {
                                    var tempKey = keyItem;
                                    if (this.softmotionDevice != null && this.dicConfigLibs[keyItem].ContainsKey(this.softmotionDevice.Name))
                                    {
                                        tempKey = this.dicConfigLibs[keyItem][this.softmotionDevice.Name];
                                        if (isDevice)
                                        {
                                            this.AddDictionaryValues(this.dicDeviceVersions, tempKey, dicData);
                                        }
                                        else
                                        {
                                            this.AddDictionaryValues(this.dicLibVersions, tempKey, dicData);
                                        }
                                    }
                                    else
                                    {
                                        // Without a matched device name in the section, the row is
                                        // stored in dicLibVersions under the section name,
                                        // whichever control it came from.
                                        this.AddDictionaryValues(this.dicLibVersions, keyItem, dicData);
                                    }

                                    // Combo entries are exactly these keys, so the selected text
                                    // later indexes dicDeviceVersions and dicLibVersions.
                                    if (!this.cbxDeviceVersion.Items.Contains(tempKey))
                                    {
                                        //装置のバージョンがプロジェクト機器のバージョン以下の場合
                                        //追加しない
                                        Version devVersion;
                                        if (!string.IsNullOrEmpty(this.projectVersion)
                                            && Version.TryParse(tempKey, out devVersion)
                                            && devVersion <= new Version(this.projectVersion))
                                        {
                                            continue;
                                        }

                                        this.cbxDeviceVersion.Items.Add(tempKey);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reflection or parse failures are only logged, and any entries added before the
                // failure remain.
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// AddDictionaryValues
        /// </summary>
        /// <param name="dicVersions">dicVersions</param>
        /// <param name="str">str</param>
        /// <param name="item">item</param>
        internal void AddDictionaryValues(Dictionary<string, Dictionary<string, string>> dicVersions, string str, Dictionary<string, string> item)
        {
            // Merges item into the inner dictionary stored under str. On first use, the caller's
            // dictionary itself is stored, not a copy.
            if (dicVersions.ContainsKey(str))
            {
                Dictionary<string, string> dicOld = dicVersions[str];
                // AddRange adds item's entries to the existing inner dictionary. The key is then
                // removed and re-added with that same dictionary.
                dicOld.AddRange<KeyValuePair<string, string>>(item);
                item = dicOld;
                dicVersions.Remove(str);
            }

            dicVersions.Add(str, item);
        }

        /// <summary>
        /// iniファイルのデバイスとバージョンリストを取得
        /// </summary>
        /// <param name="section">iniファイルのデバイス名</param>
        /// <param name="path">iniファイルのパス</param>
        /// <returns>返答</returns>
        internal string[] GetAllKeys(string section, string path)
        {
            // With a null key, GetPrivateProfileString writes every key name of the section, each
            // ending in a null character, plus a final extra null. The return value excludes that
            // final null. Names beyond the 4096-byte buffer are cut off.
            byte[] buffer = new byte[4096];
            int bufLength = GetPrivateProfileString(section, null, string.Empty, buffer, 4096, path);
            // The bytes are decoded with the ASCII code page, so non-ASCII key names do not
            // survive decoding.
            string str = Encoding.GetEncoding(Encoding.ASCII.CodePage).GetString(buffer, 0, bufLength);
            // Worked example: keys A and B give "A\0B\0\0" and a return of 4. That becomes "A|B|",
            // is cut to "A|B", and splits into A and B.
            string devVer = str.Replace('\0', '|');
            devVer = devVer.Substring(0, bufLength - 1);
            // The array sized here is replaced at once by the Split result.
            string[] ret = new string[bufLength];
            ret = devVer.Split('|');
            return ret;
        }

        /// <summary>
        /// 初期表示したデバイスバージョンを初期化
        /// </summary>
        /// <returns>返答</returns>
        internal bool InitControls()
        {
            // Pending editor changes are saved before the selection controls initialize from the
            // project.
            Core.SystemInstances.Engine.EditorManager.SaveAllEditors(true);

            foreach (var tabPage in this.tabControl1.TabPages)
            {
                foreach (Control ctrl in ((TabPage)tabPage).Controls)
                {
                    if (ctrl is IVersionSelectionControl)
                    {
                        ((IVersionSelectionControl)ctrl).Initialize();
                        Type type = ctrl.GetType();
                        // The tree table is made read-only, so row versions change only through
                        // the combo box handlers, not through direct user edits.
                        FieldInfo info = type.GetField("_treeTableView", BindingFlags.NonPublic | BindingFlags.Instance);

                        // Controls without a _treeTableView field are initialized but stay
                        // editable.
                        if (info != null)
                        {
                            object obj1 = info.GetValue(ctrl);
                            TreeTableView t = obj1 as TreeTableView;
                            t.ReadOnly = true;
                        }

                        // Controls are routed by their Name. The library control keeps its update
                        // list in a private _viewListener object rather than on itself.
                        if (ctrl.Name.Equals("DeviceVersionSelectionControl"))
                        {
                            this.GetVersionConfig(ctrl, true);
                        }
                        else if (ctrl.Name.Equals("LibVersionSelectionControl"))
                        {
                            Type libType = ctrl.GetType();
                            FieldInfo libinfo = libType.GetField("_viewListener", BindingFlags.NonPublic | BindingFlags.Instance);
                            object obj2 = libinfo.GetValue(ctrl);
                            this.GetVersionConfig(obj2, false);
                        }
                    }
                }
            }
            // The result is always false, and Initialize does not use it.
            return false;
        }

        /// <summary>
        /// 変更したバージョン情報を保存
        /// </summary>
        internal void SaveControls()
        {
            // Redirections for SM3_Error, SM3_Math and SM3_Ramps are cleared before saving.
            // AddDefaultLibrary may then set redirections again from dicPlaceHolderLibs.
            ILibManObject9 libManObject = GMObjectsHelper.GetLibManObject() as ILibManObject9;
            if (libManObject != null && libManObject.PlaceholderRedirection != null)
            {
                libManObject.PlaceholderRedirection.SetRedirectedPlaceholderResolution("SM3_Error", null);
                libManObject.PlaceholderRedirection.SetRedirectedPlaceholderResolution("SM3_Math", null);
                libManObject.PlaceholderRedirection.SetRedirectedPlaceholderResolution("SM3_Ramps", null);
            }

            // The error text starts as the resource header. It is shown only if at least one tab
            // adds a line to it.
            string stringErrors = GMProgrammer.GMCommon.Properties.Resources.ProjectFileConversion_ErrorSaving;
            IProgressCallback progress = null;
            try
            {
                // Everything runs inside a lengthy operation, which the finally block closes even
                // if AddDefaultLibrary or a save throws past its own handler.
                progress = Core.SystemInstances.Engine.StartLengthyOperation();

                for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
                {
                    foreach (Control ctrl in this.tabControl1.TabPages[i].Controls)
                    {
                        if (ctrl is IVersionSelectionControl)
                        {
                            // One control failing to save does not stop the others. Its message is
                            // flattened to one line and tagged with the tab's text.
                            try
                            {
                                ((IVersionSelectionControl)ctrl).Save();
                            }
                            catch (Exception ex)
                            {
                                // user can save if he clicks away a combobox without confirming
                                stringErrors += "\r\n" + this.tabControl1.TabPages[i].Text + ": " + ex.Message.Replace("\r\n", " ");
                            }
                        }
                    }
                }
                
                // Default libraries and redirections are handled after every tab has been saved.
                this.AddDefaultLibrary();

            }
            finally
            {
                if (progress != null)
                {
                    progress.Finish();
                }
            }

            // test if message did not change
            if (!stringErrors.Equals(GMProgrammer.GMCommon.Properties.Resources.ProjectFileConversion_ErrorSaving))
            {
                // All failed tabs are reported together in one error message.
                Core.SystemInstances.Engine.Frame.MessageService.Error(stringErrors);
            }
        }

        /// <summary>
        /// デバイスのバージョンをセット
        /// </summary>
        internal void SetDeviceVersions(Control control)
        {
            // Column 4 of the device tree holds each row's version choice, and column 0 holds the
            // name used as the ini key.
            Dictionary<string, Dictionary<string, string>> dicVersions = this.dicDeviceVersions;
            int iColumn = 4;
            Type type = control.GetType();
            FieldInfo info = type.GetField("_treeTableView", BindingFlags.NonPublic | BindingFlags.Instance);
            // If the control has no _treeTableView field, info is null and this throws to the
            // selection handler.
            object obj1 = info.GetValue(control);
            TreeTableView tTableView = obj1 as TreeTableView;
            foreach (TreeTableViewNode node in tTableView.Nodes)
            {
                ITreeTableNode tableNode = tTableView.GetModelNode(node);
                object data = tableNode.GetValue(iColumn);
                if (data is FixedChoiceCellTreeTableViewCellData cellValue)
                {
                    Version version = null;
                    string name = tableNode.GetValue(0).ToString();
                    // The version is looked up under the selected combo text, then under the row
                    // name. A row with no entry gets no version.
                    if (dicVersions.Count > 0 && dicVersions.ContainsKey(this.cbxDeviceVersion.Text) && dicVersions[this.cbxDeviceVersion.Text].ContainsKey(name))
                    {
                        version = Version.Parse(dicVersions[this.cbxDeviceVersion.Text][name]);
                    }

                    if (version != null)
                    {
                        int value = 0;
                        for (int i = 1; i < cellValue.Items.Count; i++)
                        {
                            if (cellValue.Items[i].ToString().Contains(version.ToString()))
                            {
                                value = i;
                                break;
                            }
                        }

                        // A new cell data object built from the same items replaces the old one,
                        // which is how the choice is written back to the model.
                        FixedChoiceCellTreeTableViewCellData cellValue1 = new FixedChoiceCellTreeTableViewCellData(value, cellValue.Items);
                        tableNode.SetValue(iColumn, cellValue1);
                    }
                    else
                    {
                        // Rows without a configured version are set to the last item.
                        FixedChoiceCellTreeTableViewCellData cellValue1 = new FixedChoiceCellTreeTableViewCellData(cellValue.Items.Count - 1, cellValue.Items);
                        tableNode.SetValue(iColumn, cellValue1);
                    }
                }
            }
        }

        /// <summary>
        /// 標準ファンクションブロック体系のバージョンをセット
        /// </summary>
        internal void SetLibVersions(Control control)
        {
            // Uses the same scheme as SetDeviceVersions, but over dicLibVersions and column 3.
            Dictionary<string, Dictionary<string, string>> dicVersions = this.dicLibVersions;
            int iColumn = 3;
            Type type = control.GetType();
            FieldInfo info = type.GetField("_treeTableView", BindingFlags.NonPublic | BindingFlags.Instance);
            object obj1 = info.GetValue(control);
            TreeTableView tTableView = obj1 as TreeTableView;
            foreach (TreeTableViewNode node in tTableView.Nodes)
            {
                ITreeTableNode tableNode = tTableView.GetModelNode(node);
                string name = tableNode.GetValue(0).ToString();
                // Libraries listed by SetRebrandedLibVersions are left alone. When the rebranded
                // tab exists, it precedes this tab because its provider GUID is first, so the list
                // is already filled in the same pass.
                if (this.rebrandedLibList.Contains(name))
                {
                    continue;
                }

                object data = tableNode.GetValue(iColumn);
                if (data is FixedChoiceCellTreeTableViewCellData cellValue)
                {
                    Version version = null;
                    // With no entry under the selected text, the row falls through to the last
                    // item below.
                    if (dicVersions.Count > 0 && dicVersions.ContainsKey(this.cbxDeviceVersion.Text) && dicVersions[this.cbxDeviceVersion.Text].ContainsKey(name))
                    {
                        version = Version.Parse(dicVersions[this.cbxDeviceVersion.Text][name]);
                    }

                    if (version != null)
                    {
                        int value = 0;
                        // Uses a containment match as in SetDeviceVersions; item 0 is the fallback
                        // when no later item matches.
                        for (int i = 1; i < cellValue.Items.Count; i++)
                        {
                            if (cellValue.Items[i].ToString().Contains(version.ToString()))
                            {
                                value = i;
                                break;
                            }
                        }

                        FixedChoiceCellTreeTableViewCellData cellValue1 = new FixedChoiceCellTreeTableViewCellData(value, cellValue.Items);
                        tableNode.SetValue(iColumn, cellValue1);
                    }
                    else
                    {
                        // Without a configured version, the last choice is selected.
                        FixedChoiceCellTreeTableViewCellData cellValue1 = new FixedChoiceCellTreeTableViewCellData(cellValue.Items.Count - 1, cellValue.Items);
                        tableNode.SetValue(iColumn, cellValue1);
                    }
                }
            }
        }

        /// <summary>
        /// 標準ファンクションブロック体系(4.0.0改称)のバージョンをセット
        /// </summary>
        internal void SetRebrandedLibVersions(Control control)
        {
            // SM4.0.0以上のライブラリに設定
            int iColumn = 4;
            Type type = control.GetType();
            FieldInfo info = type.GetField("_treeTableView", BindingFlags.NonPublic | BindingFlags.Instance);
            object obj1 = info.GetValue(control);
            TreeTableView tTableView = obj1 as TreeTableView;
            // The list is rebuilt on each selection change. It includes rows without a choice
            // cell, so SetLibVersions skips those names too.
            this.rebrandedLibList.Clear();
            foreach (TreeTableViewNode node in tTableView.Nodes)
            {
                ITreeTableNode tableNode = tTableView.GetModelNode(node);
                object data = tableNode.GetValue(iColumn);
                this.rebrandedLibList.Add(tableNode.GetValue(0).ToString());
                if (data is FixedChoiceCellTreeTableViewCellData cellValue)
                {
                    int value = cellValue.Items.Count - 1;
                    for (int i = 1; i < cellValue.Items.Count; i++)
                    {
                        if (cellValue.Items[i].ToString().Contains("4.0.0.0"))
                        {
                            value = i;
                            break;
                        }
                    }

                    FixedChoiceCellTreeTableViewCellData cellValue1 = new FixedChoiceCellTreeTableViewCellData(value, cellValue.Items);
                    tableNode.SetValue(iColumn, cellValue1);
                }
            }
        }

        /// <summary>
        /// コンパイルオプションまたはビジュアライゼーションのバージョンをセット
        /// </summary>
        internal void SetCompilerOrVisualVersions(Control control)
        {
            Type compileType = control.GetType();

            // The version combo box is a private _cbVersions field reached through reflection.
            FieldInfo compilerInfo = compileType.GetField("_cbVersions", BindingFlags.NonPublic | BindingFlags.Instance);

            ComboBox comboBox = compilerInfo.GetValue(control) as ComboBox;

            // Always selects the last entry. If the list is empty this sets -1, which clears the
            // selection.
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e">e</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With no matched device version, the current-version labels are hidden and the dialog
            // shrinks to a fixed 457x174.
            if (string.IsNullOrEmpty(this.projectVersion))
            {
                this.labelCurrentVersion.Visible = false;
                this.labelVersion.Visible = false;
                this.Size = new Size(457, 174);
            }
            else
            {
                // Shows the matched device's version as the current project version.
                this.labelVersion.Text = this.projectVersion;
            }
        }

        private void CheckDefaultLibrary()
        {
            try
            {
                // Runs only when no device was matched and the ini listed placeholder libraries.
                // It keeps the placeholder entries that still need redirection and adds their
                // sections to the combo box.
                if (this.softmotionDevice == null && this.dicPlaceHolderLibs.Keys.Count > 0)
                {
                    var temp = new Dictionary<string, Dictionary<string, string>>();
                    // libs is the manager's full library list, used below to check whether a lower
                    // version of a library exists.
                    var manager = ComponentManager.Singleton
                        .CreateInstance<IManagedLibraryManager11>(new Guid("{2846ad45-4ab1-4511-8fb7-fa0376c588d6}"));
                    var libs = manager.GetAllLibraries(true);
                    // Each ini section is filtered on its own, and sections with no remaining
                    // entries are dropped.
                    foreach (var device in this.dicPlaceHolderLibs.Keys)
                    {
                        Dictionary<string, string> dicLib = this.dicPlaceHolderLibs[device];

                        Dictionary<string, string> dicPlaceHolder = new Dictionary<string, string>();

                        // Without the project's library manager object, the section collects
                        // nothing and is dropped.
                        var libManObject = GMObjectsHelper.GetLibManObject() as ILibManObject9;
                        if (libManObject != null)
                        {
                            var allLib = libManObject.GetAllLibraries(true);
                            foreach (ILibManItem5 item in allLib)
                            {
                                IPlaceholderLibManItem5 placeholderLibManItem5 = item as IPlaceholderLibManItem5;
                                if (placeholderLibManItem5 != null)
                                {
                                    if (placeholderLibManItem5.EffectiveResolution != null)
                                    {
                                        // A placeholder qualifies when four checks hold: its
                                        // resolved title is in the section's map, the mapped
                                        // string contains its company, it is not already resolved
                                        // to exactly that display name, and its resolution info
                                        // equals the redirection resource text.
                                        if (dicLib.ContainsKey(placeholderLibManItem5.EffectiveResolution.Title)
                                            && dicLib[placeholderLibManItem5.EffectiveResolution.Title].Contains(placeholderLibManItem5.EffectiveResolution.Company)
                                            && !dicLib.ContainsValue(placeholderLibManItem5.EffectiveResolution.DisplayName)
                                            && placeholderLibManItem5.ResolutionInfo.Equals(GMProgrammer.GMCommon.Properties.Resources.ResolutionInfoRedirection))
                                        {
                                            var placeholderLibVersionName = dicLib[placeholderLibManItem5.EffectiveResolution.Title];
                                            if (placeholderLibVersionName != null  //標準ライブラリとバージョン↓
                                                && placeholderLibVersionName.Contains(", ")     //Standard, 4.10.0.0 (System-Blocks)
                                                && placeholderLibVersionName.Contains(" ("))
                                            {
                                                //4.10.0.0
                                                Version version;
                                                placeholderLibVersionName = placeholderLibVersionName.Substring(placeholderLibVersionName.IndexOf(", ") + 2, placeholderLibVersionName.IndexOf(" (") - placeholderLibVersionName.IndexOf(", ") - 2);
                                                if (Version.TryParse(placeholderLibVersionName, out version))
                                                {
                                                    // The entry is kept only if the manager lists the
                                                    // same title and company at a lower version than the
                                                    // configured one, and only once per title.
                                                    foreach (var lib in libs)
                                                    {
                                                        if (lib.Title == placeholderLibManItem5.EffectiveResolution.Title
                                                            && lib.Company == placeholderLibManItem5.EffectiveResolution.Company
                                                            && lib.Version < version
                                                            && !dicPlaceHolder.ContainsKey(placeholderLibManItem5.EffectiveResolution.Title))
                                                        {
                                                            dicPlaceHolder.Add(placeholderLibManItem5.EffectiveResolution.Title, 
                                                                dicLib[placeholderLibManItem5.EffectiveResolution.Title]);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (dicPlaceHolder.Count > 0)
                        {
                            temp.Add(device, dicPlaceHolder);
                        }
                    }

                    // The filtered map replaces the ini map, so AddDefaultLibrary redirects only
                    // these entries.
                    this.dicPlaceHolderLibs = temp;
                    foreach (string device in this.dicPlaceHolderLibs.Keys)
                    {
                        // Each remaining section name becomes a combo entry unless it is already
                        // there.
                        if (this.dicPlaceHolderLibs[device].Values.Count > 0 && !this.cbxDeviceVersion.Items.Contains(device))
                        {
                            this.cbxDeviceVersion.Items.Add(device);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void LoadVersionSelectionProviders()
        {
            // Order matters: tabs follow this order, and SetLibVersions depends on the rebranded
            // tab being handled first.
            this.standardProviderGuids.Add(GMProgrammerGuidDefine.REBRANDEDLIBVERSIONSELECTIONCONTROLPROVIDER);
            this.standardProviderGuids.Add(GMProgrammerGuidDefine.DEVICEOBJECTVERSIONSELECTION);
            this.standardProviderGuids.Add(GMProgrammerGuidDefine.LIBMANEDITORVERSIONSELECTION);
            this.standardProviderGuids.Add(APEnvironment.LMMVersionSelectionControlProviderTypeGuid());
            this.standardProviderGuids.Add(APEnvironment.VisuVersionSelectionControlProviderTypeGuid());
        }

        private void AddDefaultLibrary()
        {
            try
            {
                // All default-library work, including redirection, runs only when no device was
                // matched.
                if (this.softmotionDevice == null)
                {
                    ILibManObject9 libManObject = GMObjectsHelper.GetLibManObject() as ILibManObject9;

                    if (libManObject != null)
                    {
                        // The selected combo text picks a set of libraries from
                        // LibraryVersionsDictionary. retList starts with all of them, and each one
                        // found in the project is removed.
                        if (GMProgrammerDefine.LibraryVersionsDictionary.ContainsKey(this.cbxDeviceVersion.Text))
                        {
                            var dicVersions = GMProgrammerDefine.LibraryVersionsDictionary[this.cbxDeviceVersion.Text];

                            var retList = dicVersions.Keys.ToList();

                            ILibManItem[] libs = libManObject.GetAllLibraries(false);

                            foreach (var lib in libs)
                            {
                                // A placeholder counts as present through its resolved display
                                // name; any other library counts through its name.
                                if (lib is IPlaceholderLibManItem placeholder && placeholder.EffectiveResolution != null)
                                {
                                    if (dicVersions.ContainsKey(placeholder.EffectiveResolution?.DisplayName))
                                    {
                                        retList.Remove(placeholder.EffectiveResolution?.DisplayName);
                                    }
                                }
                                else if (dicVersions.ContainsKey(lib.Name))
                                {
                                    retList.Remove(lib.Name);
                                }
                            }

                            // Libraries named IoDrvUnitConfiguration and IODrvEtherCAT, compared
                            // with "#" removed, are taken out of the project whenever this path
                            // runs.
                            var unitConfigLib = libs.ToList().Find(t => t.Name.Replace("#", string.Empty) == "IoDrvUnitConfiguration");
                            if (unitConfigLib != null)
                            {
                                libManObject.Remove(unitConfigLib);
                            }

                            var etherlib = libs.ToList().Find(t => t.Name.Replace("#", string.Empty) == "IODrvEtherCAT");
                            if (etherlib != null)
                            {
                                libManObject.Remove(etherlib);
                            }

                            // Libraries still missing are added through the add command, but only
                            // if the library manager editor opens.
                            if (retList != null && retList.Count > 0)
                            {
                                var meta1 = Core.SystemInstances.ObjectMgr.GetMetaObjectStub(libManObject.MetaObject.ProjectHandle, libManObject.MetaObject.ObjectGuid);
                                Guid view1 = Core.SystemInstances.Engine.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(meta1.ObjectType, meta1.EmbeddedObjectTypes);
                                if (Core.SystemInstances.Engine.Frame.OpenEditorView(meta1, view1) != null)
                                {
                                    foreach (var lib in retList)
                                    {
                                        var commands = Core.SystemInstances.Engine
                                            .CommandManager.GetCommand(GMProgrammerGuidDefine.COMMANDADDLIBMAN);
                                        string[] pars = { "AddPlaceholderInfo", lib.Substring(0, lib.IndexOf(",")), lib, null, dicVersions[lib] };
                                        commands.ExecuteBatch(pars);
                                    }
                                }
                            }
                            else
                            {
                                // When nothing is missing, the first open editor view of the
                                // library manager is reloaded, if there is one.
                                var meta1 = Core.SystemInstances.ObjectMgr.GetMetaObjectStub(libManObject.MetaObject.ProjectHandle, libManObject.MetaObject.ObjectGuid);
                                Guid view1 = Core.SystemInstances.Engine.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(meta1.ObjectType, meta1.EmbeddedObjectTypes);
                                var editorViews = Core.SystemInstances.Engine.Frame.GetEditorViews(meta1);
                                editorViews?[0]?.Editor.Reload();
                            }
                        }
                    }

                    // SM4.0.0以上のライブラリに設定
                    if (this.dicPlaceHolderLibs.ContainsKey(this.cbxDeviceVersion.Text))
                    {
                        // Each remaining placeholder title is redirected to its "Title, version
                        // (Company)" string for the selected entry.
                        Dictionary<string, string> dic = this.dicPlaceHolderLibs[this.cbxDeviceVersion.Text];
                        if (dic.Count > 0)
                        {
                            foreach (var key in dic.Keys)
                            {
                                // The manager object is fetched again here, so redirection still
                                // runs when the earlier lookup returned null.
                                libManObject = GMObjectsHelper.GetLibManObject() as ILibManObject9;
                                if (libManObject != null && libManObject.PlaceholderRedirection != null)
                                {
                                    libManObject.PlaceholderRedirection.SetRedirectedPlaceholderResolution(key, dic[key]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so saving still ends normally.
                Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The user clicked OK
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event EventArgs</param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // Cancelling the info dialog closes this form without saving anything.
            GMProjectConvertInfoForm gmSelectForm = new GMProjectConvertInfoForm();

            var addContent = gmSelectForm.ShowDialog(Core.SystemInstances.FrameForm);
            if (addContent == DialogResult.Cancel)
            {
                this.Close();
            }
            else
            {
                // Input is locked while saving runs.
                this.okButton.Enabled = false;
                this.cancelButton.Enabled = false;
                this.cbxDeviceVersion.Enabled = false;
                this.tabControl1.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                this.SaveControls();

                // This branch also writes one machine-setting parameter through SetParameterVal.
                // Any exception from that write is ignored.
                if (GMCommonUtil.CheckDeviceVersion(new Version(2, 0, 1, 0)))  //作成または変換先のバージョン2.0.1.0以上の場合
                {
                    var profile = ComponentManager.Singleton.CreateInstance<ISoftMotionProfileMgr>(GMProgrammerGuidDefine.GUIDSOFTMOTIONOPTIONEDITOR);
                    profile.CurrentVersion = new Version("4.18.0.0");

                    GMCommonUtil.UpdateLanguageModel(SpecifiedObject.LanguageModel);

                    try
                    {
                        var meta = GMObjectsHelper.GetMetaObject(SpecifiedObject.SoftMotionMachineSettingObject);
                        if (meta != null)
                        {
                            GMCommonUtil.SetParameterVal(meta.SubObjectGuids, meta.ProjectHandle, 0x405, 8999L, "FALSE");
                        }
                    }
                    catch
                    {
                    }
                }
                else if (this.softmotionDevice == null
                    && Version.TryParse(Regex.Match(this.cbxDeviceVersion.Text, @"\d+(\.\d+){3,}", RegexOptions.Singleline).Value, out Version targetVersion)
                    && !targetVersion.CompareTo(new Version(2, 0, 1, 0)).Equals(-1))     //2.0.1.0未満バージョンのバージョンを2.0.1.0以降のバージョンに変換した場合
                {
                    var profile = ComponentManager.Singleton.CreateInstance<ISoftMotionProfileMgr>(GMProgrammerGuidDefine.GUIDSOFTMOTIONOPTIONEDITOR);
                    profile.CurrentVersion = new Version("4.18.0.0");

                    GMCommonUtil.UpdateLanguageModel(SpecifiedObject.LanguageModel);
                }

                // The form closes after the updates, whichever branch ran.
                Cursor.Current = Cursors.Default;

                this.Close();
            }
        }

        /// <summary>
        /// The user clicked Cancel
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event EventArgs</param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Closes without saving. The button's DialogResult is Cancel.
            this.Close();
        }

        /// <summary>
        /// The user selects an entry in the device version combo box
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event EventArgs</param>
        private void CbxDeviceVersionSelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs for every selection change, including the one Initialize triggers. Controls are
            // matched by Name, and any other control keeps its values.
            foreach (var tabPage in this.tabControl1.TabPages)
            {
                foreach (Control control in ((TabPage)tabPage).Controls)
                {
                    if (control.Name.Equals("DeviceVersionSelectionControl"))
                    {
                        this.SetDeviceVersions(control);
                    }
                    else if (control.Name.Equals("LibVersionSelectionControl"))
                    {
                        this.SetLibVersions(control);
                    }
                    else if (control.Name.Equals("VersionSelectionControl"))
                    {
                        this.SetCompilerOrVisualVersions(control);
                    }
                    else if (control.Name.Equals("RebrandedLibVersionSelectionControl"))
                    {
                        this.SetRebrandedLibVersions(control);
                    }
                }
            }
        }

        /// <summary>
        /// Used only by GetAllKeys. Without a CharSet the ANSI entry point is bound, which fits the
        /// byte buffer decoded there.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

        /// <summary>
        ///  Clean up any resources used.
        /// </summary>
        /// <param name="disposing"> Whether to dispose.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; child controls are left to the base
            // class.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region デザイナで生成されたコード

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMVersionCompatibilityForm));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.cbxDeviceVersion = new System.Windows.Forms.ComboBox();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCurrentVersion = new System.Windows.Forms.Label();
            this.labelProjectVersion = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.panelContainer.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // cbxDeviceVersion
            // 
            resources.ApplyResources(this.cbxDeviceVersion, "cbxDeviceVersion");
            this.cbxDeviceVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDeviceVersion.FormattingEnabled = true;
            this.cbxDeviceVersion.Name = "cbxDeviceVersion";
            this.cbxDeviceVersion.SelectedIndexChanged += new System.EventHandler(this.CbxDeviceVersionSelectedIndexChanged);
            // 
            // panelContainer
            // 
            resources.ApplyResources(this.panelContainer, "panelContainer");
            this.panelContainer.Controls.Add(this.groupBox1);
            this.panelContainer.Controls.Add(this.panel);
            this.panelContainer.Controls.Add(this.cancelButton);
            this.panelContainer.Controls.Add(this.okButton);
            this.panelContainer.Name = "panelContainer";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.labelVersion);
            this.groupBox1.Controls.Add(this.labelCurrentVersion);
            this.groupBox1.Controls.Add(this.labelProjectVersion);
            this.groupBox1.Controls.Add(this.cbxDeviceVersion);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.Name = "labelVersion";
            // 
            // labelCurrentVersion
            //
            resources.ApplyResources(this.labelCurrentVersion, "labelCurrentVersion");
            this.labelCurrentVersion.Name = "labelCurrentVersion";
            // 
            // labelProjectVersion
            // 
            resources.ApplyResources(this.labelProjectVersion, "labelProjectVersion");
            this.labelProjectVersion.Name = "labelProjectVersion";
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.tabControl1);
            this.panel.Name = "panel";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabStop = false;
            // 
            // GMVersionCompatibilityForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.panelContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMVersionCompatibilityForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.panelContainer.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Button okButton;
        private Button cancelButton;
        /// <summary>
        /// Its text is the key into the version dictionaries and LibraryVersionsDictionary.
        /// </summary>
        private ComboBox cbxDeviceVersion;
        private Panel panelContainer;
        private Panel panel;
        /// <summary>
        /// Holds one page per provider whose control reported a newer version.
        /// </summary>
        private TabControl tabControl1;
        private Label labelProjectVersion;
        private GroupBox groupBox1;
        private Label labelVersion;
        private Label labelCurrentVersion;
        #endregion
    }
}
