using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DeviceObject = _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core;
namespace Lorvolin.GMProgrammer.GMObjectManagement.ProjectFileConversion
{
    /// <summary>
    /// プロジェクトファイル変換案内フォーム
    /// </summary>
    public partial class GMProjectConvertInfoForm : Form
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GMProjectConvertInfoForm()
        {
            ///
            /// コンポーネントの初期化
            ///
            InitializeComponent();

            ///
            /// プロジェクト変換案内データグリッド作成
            ///
            AddDataGridViewRow();
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// フォームロードイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectConvertInfoFormLoad(object sender, EventArgs e)
        {
            ///
            /// データグリッド初期化
            /// 可視状態を非可視に処理
            ///
            foreach (DataGridViewRow row in CautionaryNotesDataGridView.Rows)
            {
                // Hiding every row first means only rows matched by the checks below end up
                // visible.
                row.Visible = false;
            }

            ///
            /// 注意事項の「アプリケーション全体」の行は常に表示
            ///
            CautionaryNotesDataGridView.Rows[0].Visible = true;

            ///
            /// プロジェクト情報取得
            ///
            int projectHandle = (SystemInstances.Engine.Projects.PrimaryProject != null) ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            // The handle is -1 when there is no primary project. The null check below covers any
            // lookup that finds no project.
            var primaryProject = SystemInstances.Engine.Projects.GetProjectByHandle(projectHandle);

            ///
            /// プロジェクトがある場合且つライブラリではない場合
            ///
            if (primaryProject != null && !primaryProject.Path.EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
            {
                ///
                /// システム設定オブジェクトを取得
                ///
                var systemSettingsObject = GMObjectsHelper.GetMetaObject(SpecifiedObject.SYSTEM_SETTING);
                // The pattern match rejects a null inner object and any object that does not
                // implement IDeviceObject5, and binds the cast result for the checks below.
                if ((systemSettingsObject != null) &&
                    (systemSettingsObject.Object is DeviceObject.IDeviceObject5 iSystemSettingsObject))
                {
                    ///
                    /// 対象機種のIDを判定する
                    ///
                    if ((iSystemSettingsObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                        iSystemSettingsObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0002", StringComparison.OrdinalIgnoreCase)) ||
                        (iSystemSettingsObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                        iSystemSettingsObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0001", StringComparison.OrdinalIgnoreCase)) ||
                        (iSystemSettingsObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                        iSystemSettingsObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0006", StringComparison.OrdinalIgnoreCase)) ||
                        (iSystemSettingsObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                        iSystemSettingsObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0007", StringComparison.OrdinalIgnoreCase)) ||
                        (iSystemSettingsObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                        iSystemSettingsObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0008", StringComparison.OrdinalIgnoreCase)))
                    {
                        if (Version.TryParse(iSystemSettingsObject.DeviceIdentificationNoSimulation.Version, out Version systemSettingsVersion) &&
                            systemSettingsVersion < new Version("1.3.1.0"))
                        {
                            ///
                            /// 注意事項の「HSC」の行を表示
                            ///
                            CautionaryNotesDataGridView.Rows[1].Visible = true;

                            ///
                            /// Unitコンフィグオブジェクトを取得
                            ///
                            var unitConfigHArdwareObject = GMObjectsHelper.GetMetaObject(SpecifiedObject.UNIT_CONFIGURATION);
                            // The first lookup only supplies a project handle. The object actually
                            // searched is the simulation device's "Unit_Configuration" object in
                            // that project.
                            if (unitConfigHArdwareObject != null)
                            {
                                // This replaces the variable, so a null result here also skips the
                                // sub-object scan below.
                                unitConfigHArdwareObject = GMObjectsHelper.GetMetaObjectFromSimulationDevice(unitConfigHArdwareObject.ProjectHandle, "Unit_Configuration");
                            }

                            // With no unit configuration found, only rows 0 and 1 can be visible.
                            if (unitConfigHArdwareObject != null)
                            {
                                // Rows are only ever made visible here, never hidden again, so
                                // several sub-objects can reveal several rows at once.
                                foreach (Guid subObjectGuid in unitConfigHArdwareObject.SubObjectGuids)
                                {
                                    // Sub-objects that cannot be resolved, or that do not
                                    // implement IDeviceObject5, are skipped without error.
                                    var unitConfigSubObject = GMObjectsHelper.GetMetaObject(unitConfigHArdwareObject.ProjectHandle, subObjectGuid);
                                    // These checks use DeviceIdentification, not the NoSimulation
                                    // identification used for the system settings, and compare IDs
                                    // case-insensitively.
                                    if ((unitConfigSubObject != null) &&
                                        (unitConfigSubObject.Object is DeviceObject.IDeviceObject5 iUnitConfigSubObject))
                                    {
                                        ///
                                        /// IDが「16A9 0400」のUnitコンフィグオブジェクトの場合
                                        ///
                                        if (iUnitConfigSubObject.DeviceIdentification.Id.Equals("16A9 0400", StringComparison.OrdinalIgnoreCase))
                                        {
                                            ///
                                            /// 注意事項の「アナログ入力」の行を表示
                                            ///
                                            CautionaryNotesDataGridView.Rows[2].Visible = true;
                                        }
                                        ///
                                        /// IDが「16A9 0500」のUnitコンフィグオブジェクトの場合
                                        ///
                                        if (iUnitConfigSubObject.DeviceIdentification.Id.Equals("16A9 0500", StringComparison.OrdinalIgnoreCase))
                                        {
                                            ///
                                            /// 注意事項の「アナログ出力」の行を表示
                                            ///
                                            CautionaryNotesDataGridView.Rows[3].Visible = true;
                                        }
                                        ///
                                        /// IDが「16A9 0601」または「16A9 0600」のUnitコンフィグオブジェクトの場合
                                        ///
                                        if (iUnitConfigSubObject.DeviceIdentification.Id.Equals("16A9 0601", StringComparison.OrdinalIgnoreCase) ||
                                            iUnitConfigSubObject.DeviceIdentification.Id.Equals("16A9 0600", StringComparison.OrdinalIgnoreCase))
                                        {
                                            ///
                                            /// 注意事項の「パルス出力」の行を表示
                                            ///
                                            CautionaryNotesDataGridView.Rows[4].Visible = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 注意事項データグリッドビュー行作成
        /// </summary>
        private void AddDataGridViewRow()
        {
            // Each key is a note's grid text, and its inner dictionary holds one event text mapped
            // to one treatment text. Add throws ArgumentException if two of these resource strings
            // are equal.
            Dictionary<string, Dictionary<string, string>> content = new Dictionary<string, Dictionary<string, string>>();
            // Added first, so it becomes row 0, which the load handler always shows.
            content.Add(Resources.GMProjectConvertInfoFormContentAllMsg, new Dictionary<string, string>());
            content[Resources.GMProjectConvertInfoFormContentAllMsg].Add(Resources.GMProjectConvertInfoFormEventAllMsg, Resources.GMProjectConvertInfoFormTreatmentALlMsg);
            // Row 1, shown by the load handler for a matching device below version 1.3.1.0.
            content.Add(Resources.GMProjectConvertInfoFormContentHSCMsg, new Dictionary<string, string>());
            content[Resources.GMProjectConvertInfoFormContentHSCMsg].Add(Resources.GMProjectConvertInfoFormEventHSCMsg, Resources.GMProjectConvertInfoFormTreatmentHSCMsg);
            // Row 2, shown when a unit sub-object has ID "16A9 0400".
            content.Add(Resources.GMProjectConvertInfoFormContentAnalogInMsg, new Dictionary<string, string>());
            content[Resources.GMProjectConvertInfoFormContentAnalogInMsg].Add(Resources.GMProjectConvertInfoFormEventAnalogInMsg, Resources.GMProjectConvertInfoFormTreatmentAnalogInMsg);
            // Row 3, shown for ID "16A9 0500".
            content.Add(Resources.GMProjectConvertInfoFormContentAnalogOutMsg, new Dictionary<string, string>());
            content[Resources.GMProjectConvertInfoFormContentAnalogOutMsg].Add(Resources.GMProjectConvertInfoFormEventAnalogOutMsg, Resources.GMProjectConvertInfoFormTreatmentAnalogOutMsg);
            // Row 4, shown for ID "16A9 0601" or "16A9 0600".
            content.Add(Resources.GMProjectConvertInfoFormContentPulseOutMsg, new Dictionary<string, string>());
            content[Resources.GMProjectConvertInfoFormContentPulseOutMsg].Add(Resources.GMProjectConvertInfoFormEventPulseOutMsg, Resources.GMProjectConvertInfoFormTreatmentPulseOutMsg);

            DataGridViewRow row;
            // Row indexes follow the order in which the keys are enumerated. For this add-only
            // dictionary that is the order they were added, which the load handler's indexes 0 to
            // 4 depend on.
            foreach (string key in content.Keys)
            {
                row = new DataGridViewRow();
                // The grid has a single column, so each row gets one text cell holding the note's
                // text.
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = key });
                // The Tag keeps the event and treatment texts for the selection handler, so no
                // separate lookup table is needed.
                row.Tag = content[key];
                CautionaryNotesDataGridView.Rows.AddRange(new DataGridViewRow[] { row });
            }
        }

        /// <summary>
        /// 注意事項データグリッドビュー選択変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CautionaryNotesDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // SelectionChanged can fire when nothing is selected, so this guard is needed. With
            // MultiSelect off and full-row selection, at most one row is selected.
            if (CautionaryNotesDataGridView.SelectedRows.Count > 0)
            {
                // The cast relies on every row's Tag being the dictionary set in
                // AddDataGridViewRow. Each dictionary has one entry, so the loop sets the boxes
                // once; with more entries, the last pair would win.
                foreach (string key in ((Dictionary<string, string>)CautionaryNotesDataGridView.SelectedRows[0].Tag).Keys)
                {
                    EventTextBox.Text = key;
                    TreatmentTextBox.Text = ((Dictionary<string, string>)CautionaryNotesDataGridView.SelectedRows[0].Tag)[key];
                }
            }
        }

        #endregion
    }
}
