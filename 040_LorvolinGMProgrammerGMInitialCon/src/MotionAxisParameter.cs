/*
 * Watches the axis editor of a GM1 SoftMotion device and, while that editor is in front,
 * re-validates its soft-limit and scaling text boxes every 500 ms. Construction subscribes to the
 * component manager's all-instances-created event, which hooks Engine.UIReady once, which in turn
 * hooks the frame's active-view change, and each view change starts or stops a WinForms timer. On
 * each tick the selected tab's Tag picks either the soft-limit check or the scaling check. Both
 * checks find their text boxes, radio buttons and private ErrorProvider fields by walking named
 * child controls of the front editor view and by reflection. They report results as error text on
 * the boxes, and the scaling check also writes the reduced ratio back to two device parameters on
 * the initial configuration page.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMInitialConfiguration
{
    /// <summary>
    /// 軸パラメータチェッククラス
    /// </summary>
    [TypeGuid("{3FB703EF-B5CF-4A2C-87A0-3ABCE2D01510}")]
    [SystemInterface("GMInitialConfiguration")]
    class MotionAxisParameter
    {
        /// <summary>
        /// 軸パラメータチェック用タイマー
        /// </summary>
        private Timer timerMotionParameter = new Timer();


        /// <summary>
        /// Only this subscription is made at construction; the UIReady and view-change hooks wait
        /// until every system instance exists, so Engine is not touched here.
        /// </summary>
        public MotionAxisParameter()
        {
            // 全システムオブジェクト作成完了イベントを購読
            ComponentManager.Singleton.AllSystemInstancesCreated += new EventHandler(this.ComponentManager_AllSystemInstancesCreated);
        }

        /// <summary>
        /// 全システムオブジェクト作成完了時処理
        /// </summary>
        private void ComponentManager_AllSystemInstancesCreated(object sender, EventArgs e)
        {
            // Removing before adding keeps a single OnUIReady subscription even if the
            // all-instances event is raised more than once.
            Engine.UIReady -= OnUIReady;
            Engine.UIReady += OnUIReady;
        }

        /// <summary>
        /// Engine.UIReady 時に Frame.ActiveViewChanged のみ購読する
        /// </summary>
        private void OnUIReady()
        {
            // The handler detaches itself first, so the view hook below is installed once for each
            // time OnUIReady is subscribed.
            Engine.UIReady -= OnUIReady;

            // The view-change hook is installed only when the frame implements IFrame18; otherwise
            // the timer never starts and no check runs automatically.
            var frame = Engine.Frame as IFrame18;
            if (frame != null)
            {
                ((IFrame8)frame).ActiveViewChanged -= Frame_ActiveViewChanged;
                ((IFrame8)frame).ActiveViewChanged += Frame_ActiveViewChanged;
            }
        }

        /// <summary>
        /// Editor表示変更イベントハンドラ
        /// </summary>
        private void Frame_ActiveViewChanged(object sender, EventArgs e)
        {
            // Each change of the front view sets the timer state: a SoftMotion axis editor of a
            // GM1 device starts it, and any other view stops it.
            if (IsActiveAxisEditorView())
            {
                // 軸編集画面（ベーシック or 機構部）が表示されている場合は
                // 軸種別「直線」小数点以下の桁数によって
                // 直線軸パラメータの可動範囲制限チェック処理を行うタイマー処理を開始する
                if (!this.timerMotionParameter.Enabled)
                {
                    // A System.Windows.Forms timer raises Tick on the UI thread, so the control
                    // reads and ErrorProvider writes in the checks run there.
                    this.timerMotionParameter.Interval = 500;
                    // The Enabled guard above attaches the handler only while the timer is off, so
                    // a view change that keeps the editor in front does not add a second Tick
                    // handler.
                    this.timerMotionParameter.Tick += new EventHandler(CheckMotionParameter);
                    this.timerMotionParameter.Enabled = true;
                }
            }
            else
            {
                // 軸編集画面（ベーシック or 機構部）が表示されていなければ、
                // 軸編集タブ指示によって
                // 直線軸パラメータの可動範囲制限チェック処理を行うタイマー処理を停止する
                this.timerMotionParameter.Enabled = false;
                // Detaching pairs with the attach at start, so the next start leaves one handler.
                // A new delegate for the same method and target matches the one attached earlier,
                // and removing a handler that is not attached does nothing.
                this.timerMotionParameter.Tick -= new EventHandler(CheckMotionParameter);
                this.timerMotionParameter.Stop();
            }
        }

        /// <summary>
        /// 軸パラメータチェック
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void CheckMotionParameter(object sender, EventArgs e)
        {
            // 軸編集画面表示中の処理判定
            // 直線軸パラメータの可動範囲の制限チェック(SoftLimitPosP/SoftLimitPosN)
            Control tabControl = GetTabControl();
            // GetTabControl returns null when there is no editor view or container, and the
            // as-cast passes that null through, so a tick with nothing to inspect just returns.
            TabControl tab = tabControl as TabControl;
            if (tab == null)
            {
                return;
            }

            // Basicタブ or 機構部 のTagプロパティ値を判定
            if (null != tab.SelectedTab?.Tag)
            {
                // The page is identified by the suffix of its Tag text, and any other selected tab
                // makes the tick do nothing. The bool results of both checks are dropped because
                // the checks show their outcome through ErrorProvider text.
                string tag = tab.SelectedTab.Tag.ToString();
                if (tag.EndsWith(@"DeviceEditorSoftMotion.BasicPage"))
                {
                    // Basicタブ選択時の処理
                    // ソフトリミット値の制限チェック
                    CheckSoftLimit();
                }
                else if (tag.EndsWith(@"DeviceEditorSoftMotion.ScalingMappingPage"))
                {
                    // 機構部タブ選択時の処理
                    // 機構部情報の制限チェック
                    CheckScalingFactor();
                }
            }
        }

        /// <summary>
        /// 軸編集対象画面が表示されているか判定する
        /// </summary>
        /// <returns>true:軸編集対象画面表示中 false:それ以外</returns>
        private bool IsActiveAxisEditorView()
        {
            // EditorViewInFrontオブジェクトが取得できない場合は判定しない
            if (null == Engine.Frame.EditorViewInFront)
            {
                // All three preconditions (a front editor, a primary project, a GM1 device per
                // GMObjectsHelper) must hold before any object lookup, and each false result makes
                // the caller stop the timer.
                return false;
            }

            // プロジェクトオブジェクトが取得できない場合は判定しない
            if (null == Engine.Projects.PrimaryProject)
            {
                return false;
            }

            // GM1デバイス以外は判定しない
            if (!GMObjectsHelper.IsGM1PDevice())
            {
                return false;
            }
            // The front view's caption is the lookup key that ObjectMgr resolves to object GUIDs
            // in the primary project, and only the first GUID returned is examined.
            int projectHandle = Engine.Projects.PrimaryProject.Handle;
            // まず Editorのパスを元にGUID情報を取得する
            Guid[] ids = ObjectMgr.GetAllObjects(projectHandle, Engine.Frame.EditorViewInFront.Caption);
            // GUID情報が結果なしの場合は判定しない
            if (ids == null || ids.Length == 0)
            {
                return false;
            }
            // GUID情報からメタオブジェクトの取得
            IMetaObject mo = GMObjectsHelper.GetMetaObject(projectHandle, ids.FirstOrDefault());
            // A missing meta object, or an object that is not an IDeviceObject, gives null here
            // and returns false below; otherwise the device identification type must equal 1027.
            IDeviceObject deviceObject = mo?.Object as IDeviceObject;
            // デバイスオブジェクトの取得ができない場合、DriveType が SoftMotion でない場合は判定しない
            if (deviceObject == null || deviceObject.DeviceIdentification.Type != 1027)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ソフトリミット編集用TextBox情報取得
        /// </summary>
        /// <returns>ソフトリミット編集用TextBox情報</returns>
        public static List<EditControlInfo> GetSoftLimitEditControls()
        {
            // Every failure path, an exception from any lookup included, yields an empty list
            // rather than null, and callers treat an empty list as a failed check.
            List<EditControlInfo> result;
            try
            {
                // EditorView内のControlsを取得
                Control tabControl = GetTabControl();
                // EditorViewにコントロールが存在しない
                if (tabControl == null)
                {
                    result = new List<EditControlInfo>();
                    return result;
                }
                // Basicタブを選択
                Control parent = tabControl.Controls.Cast<Control>().FirstOrDefault(t => t.Tag != null && t.Tag.ToString().EndsWith(@"DeviceEditorSoftMotion.BasicPage"));
                if (parent == null)
                {
                    result = new List<EditControlInfo>();
                    return result;
                }
                // 直線軸設定を取得
                Control basicPage = parent.Controls[@"BasicPage"]?.Controls[@"gbAxisType"]?.Controls[@"gbLinearSettings"];
                if (basicPage == null)
                {
                    result = new List<EditControlInfo>();
                    return result;
                }
                // 回転軸設定を取得
                Control rotaryPage = parent.Controls[@"BasicPage"]?.Controls[@"gbAxisType"]?.Controls[@"gbRotarySettings"];
                // Both the linear and the rotary group boxes must exist before any entry is built,
                // even though CheckSoftLimit reads only the linear ones.
                if (rotaryPage == null)
                {
                    result = new List<EditControlInfo>();
                    return result;
                }
                // ベーシックタブのエラープロバイダ取得
                ErrorProvider epsWLimitNeg = GetErrorProvider(parent.Controls[@"BasicPage"], @"epSWLimitNeg");
                // In the list below, Direction.Top marks the negative limit and Direction.Bottom
                // the positive one. CheckSoftLimit finds the two boxes by these values together
                // with AxisType.Finite. The modulo period entry is touched by that check only when
                // the same-value error is written to every entry.
                ErrorProvider epSWLimitPos = GetErrorProvider(parent.Controls[@"BasicPage"], @"epSWLimitPos");

                // 回転軸ベーシックタブ用エラープロバイダ取得
                ErrorProvider epPositionPeriod = GetErrorProvider(parent.Controls[@"BasicPage"], @"epPositionPeriod");

                // ソフトリミット、モジュロ軸パラメータ周期のErrorProvider情報をList化
                result = new List<EditControlInfo>
                {
                    new EditControlInfo{ TextBox=basicPage.Controls["tbSWLimitNeg"] as TextBox
                        , ErrorProvider=epsWLimitNeg
                        , AxisType=AxisType.Finite
                        , ElementDirection=Direction.Top
                        , ParameterId= 1201 },
                    new EditControlInfo{ TextBox=basicPage.Controls["tbSWLimitPos"] as TextBox
                        , ErrorProvider=epSWLimitPos
                        , AxisType=AxisType.Finite
                        , ElementDirection=Direction.Bottom
                        , ParameterId= 1200 },
                    new EditControlInfo{ TextBox=rotaryPage.Controls["tbPositionPeriod"] as TextBox
                        , ErrorProvider=epPositionPeriod
                        , AxisType=AxisType.Modulo
                        , ParameterId= 1061 }
                };
            }
            catch
            {
                // 上記で取得できなかった場合は空のリストを返却
                result = new List<EditControlInfo>();
            }

            return result;
        }

        /// <summary>
        /// 機構部編集用TextBox情報取得
        /// </summary>
        /// <returns>機構部編集用TextBox情報</returns>
        public static List<EditControlInfo> GetScalingEditControls()
        {
            // Same contract as the soft-limit lookup: any failure or exception gives an empty
            // list.
            List<EditControlInfo> result;
            try
            {
                // EditorView内のControlsを取得
                Control tabControl = GetTabControl();
                // EditorViewにコントロールが存在しない
                if (tabControl == null)
                {
                    result = new List<EditControlInfo>();
                    return result;
                }
                // 機構部タブを選択
                Control parent = tabControl.Controls.Cast<Control>().FirstOrDefault(t => t.Tag != null && t.Tag.ToString().EndsWith(@"DeviceEditorSoftMotion.ScalingMappingPage"));
                if (parent == null)
                {
                    result = new List<EditControlInfo>();
                    return result;
                }

                // 機構系設定・回転タブ取得
                Control scalingSettings = parent.Controls[@"ScalingMappingPage"]?.Controls[@"layoutRows"]?.Controls[@"tlScaling"]?.Controls[@"gbScaling"];
                // Missing rotary or linear panels do not empty the list. The null-conditional
                // reads just leave TextBox and ErrorProvider null in those entries, and only a
                // missing tab control or page returns an empty list.
                Control rotaryPage = scalingSettings?.Controls["m_scalingSettingsFull"];
                // Both panels are read whatever motor type is selected, and CheckScalingFactor
                // filters by MotorType. Left entries become factors of the numerator product and
                // Right entries factors of the denominator product. Rotary: tbInc, tbMotorTurns2,
                // tbGearOutput2 on the left; tbMotorTurns1, tbGearOutput1, tbUnits on the right.
                // Linear: tbInc left, tbUnits right.
                Control linearPage = scalingSettings?.Controls["m_scalingSettingsLinear"];

                // 回転軸用TextBoxとエラープロバイダ6組、直線軸用TextBoxとエラープロバイダ2組をList化
                result = new List<EditControlInfo>
                {
                    new EditControlInfo{ TextBox=rotaryPage?.Controls["tbInc"] as TextBox
                        , ErrorProvider=GetErrorProvider(rotaryPage, @"epInc")
                        , MotorType=MotorType.Rotary
                        , ElementDirection=Direction.Left
                        , ParameterId= 5000 },
                    new EditControlInfo{ TextBox=rotaryPage?.Controls["tbMotorTurns2"] as TextBox
                        , ErrorProvider=GetErrorProvider(rotaryPage, @"epMotorTurns2")
                        , MotorType=MotorType.Rotary
                        , ElementDirection=Direction.Left
                        , ParameterId= 5002 },
                    new EditControlInfo{ TextBox=rotaryPage?.Controls["tbGearOutput2"] as TextBox
                        , ErrorProvider= GetErrorProvider(rotaryPage, @"epGearOutput2")
                        , MotorType=MotorType.Rotary
                        , ElementDirection=Direction.Left
                        , ParameterId= 5004 },

                    new EditControlInfo{ TextBox=rotaryPage?.Controls["tbMotorTurns1"] as TextBox
                        , ErrorProvider=GetErrorProvider(rotaryPage, @"epMotorTurns1")
                        , MotorType=MotorType.Rotary
                        , ElementDirection=Direction.Right
                        , ParameterId= 5001 },
                    new EditControlInfo{ TextBox=rotaryPage?.Controls["tbGearOutput1"] as TextBox
                        , ErrorProvider=GetErrorProvider(rotaryPage, @"epGearOutput1")
                        , MotorType=MotorType.Rotary
                        , ElementDirection=Direction.Right
                        , ParameterId= 5003 },
                    new EditControlInfo{ TextBox=rotaryPage?.Controls["tbUnits"] as TextBox
                        , ErrorProvider=GetErrorProvider(rotaryPage, @"epUnits")
                        , MotorType=MotorType.Rotary
                        , ElementDirection=Direction.Right
                        , ParameterId= 5005 },

                    new EditControlInfo{ TextBox=linearPage?.Controls["tbInc"] as TextBox
                        , ErrorProvider=GetErrorProvider(linearPage, @"epInc")
                        , MotorType=MotorType.Linear
                        , ElementDirection=Direction.Left
                        , ParameterId= 5000 },
                    new EditControlInfo{ TextBox=linearPage?.Controls["tbUnits"] as TextBox
                        , ErrorProvider= GetErrorProvider(linearPage, @"epUnits")
                        , MotorType=MotorType.Linear
                        , ElementDirection=Direction.Right
                        , ParameterId= 5005 },
                };
            }
            catch
            {
                // 上記で取得できなかった場合は空のリストを返却
                result = new List<EditControlInfo>();
            }

            return result;
        }

        /// <summary>
        /// ソフトリミット設定値の制限チェック
        /// </summary>
        /// <param name="decimalPlaces">ソフトリミットの編集不可を判定するための小数点以下の桁数 デフォルト値:-1</param>
        /// <returns>true:制限内 false:制限外</returns>
        public static bool CheckSoftLimit(int decimalPlaces = -1)
        {
            // 可動範囲チェック用定数
            const double SOFTLIMIT_MIN = -274877906944;    // 入力可能な最小値
            // The accepted range is -274877906944 to 274877906943, that is -2^38 to 2^38-1. It
            // applies to the value after multiplying by 10^decimalPlaces and rounding, not to the
            // typed text.
            const double SOFTLIMIT_MAX = 274877906943;    // 入力可能な最大値

            // 小数点以下の桁数の算出
            if (decimalPlaces == -1)
            {
                // A decimalPlaces of -1 means the caller supplied none, so the value is read from
                // the initial configuration page. Without that page the check fails before reading
                // any control.
                if (!GetDecimalPlaces(out decimalPlaces))
                {
                    return false;
                }
            }


            // 軸種別によって対象フィールド決定
            AxisType axisType = GetAxisType();

            // 軸種別が回転軸の場合はチェックしない
            if (axisType != AxisType.Finite)
            {
                // A modulo axis returns true without reading or clearing any soft-limit error
                // text.
                return true;
            }

            // 軸設定のEditControl情報を取得
            List<EditControlInfo> list = GetSoftLimitEditControls();
            if (list == null || list.Count == 0)
            {
                // An empty list means the Basic tab controls could not be found, and no error text
                // is changed.
                return false;
            }
            // The success path of GetSoftLimitEditControls supplies one Finite entry for each
            // direction, so both lookups find their box.
            EditControlInfo ctlSWLimitNeg = list.Find(p => p.AxisType == axisType && p.ElementDirection == Direction.Top);
            EditControlInfo ctlSWLimitPos = list.Find(p => p.AxisType == axisType && p.ElementDirection == Direction.Bottom);

            // 小数点以下の桁数によって値を変化させた定数取得
            double digitFactor = Math.Pow(10, decimalPlaces);

            // ソフトリミット(-)より大きい値にする
            bool isCheckSoftLimitNeg = true;
            // The scale used below is digitFactor = 10^decimalPlaces. For example, 3 decimal
            // places give 1000, so a typed 1.5 is range-checked as 1500 after PositionRound.
            bool isCheckSoftLimitPos = true;
            // Only these two messages are ever cleared by this method, so error text set on the
            // same boxes by other code stays in place.
            List<String> ignoreMsg = new List<string>
            {
                Resources.MSG_SOFTLIMIT_OUTOFRANGE
                , Resources.MSG_SOFTLIMIT_SAMEVALUE
            };


            // SoftLimitNegチェック
            double softLimitNeg;
            // Text that does not parse as a double turns off every later check for that box, the
            // ordering check included, so the box's error text is left as it is.
            if (!double.TryParse(ctlSWLimitNeg.TextBox.Text, out softLimitNeg))
            {
                isCheckSoftLimitNeg = false;
            }
            // SoftLimitPosチェック （桁数計算なしの値比較）
            double softLimitPos;
            if (!double.TryParse(ctlSWLimitPos.TextBox.Text, out softLimitPos))
            {
                isCheckSoftLimitPos = false;
            }
            // SoftLimitPosとSoftLimitNegの値が両方入力できた場合は大小関係をチェックする
            if (isCheckSoftLimitNeg && isCheckSoftLimitPos)
            {
                // The ordering comparison uses the typed values before scaling. A positive limit
                // below the negative one returns false at once, without changing any error text
                // and without the range checks below.
                if (softLimitPos < softLimitNeg)
                {
                    return false;
                }
                // Equal values also stop the check. The same-value message is written to every
                // entry in the list, the modulo period box included, but only when the negative
                // box does not already show it, so the text is not rewritten on every tick.
                if (softLimitPos == softLimitNeg)
                {
                    if (!ctlSWLimitNeg.ErrorProvider.GetError(ctlSWLimitNeg.TextBox).Equals(Resources.MSG_SOFTLIMIT_SAMEVALUE))
                    {
                        // Posに値が入った状態で、NegをPosと同一値に変更したらエラー表示
                        list.ForEach(p => p.ErrorProvider.SetError(p.TextBox, Resources.MSG_SOFTLIMIT_SAMEVALUE));
                    }
                    return false;
                }
            }

            // ソフトリミット(-)最大設定値が妥当化チェック
            if (isCheckSoftLimitNeg)
            {
                // For example, decimalPlaces 2 and text -3000000000 give -300000000000 before
                // PositionRound. That is below SOFTLIMIT_MIN, so the out-of-range message is shown
                // and the result becomes false.
                softLimitNeg = GMCommonUtil.PositionRound(digitFactor * softLimitNeg);
                if (softLimitNeg < SOFTLIMIT_MIN || softLimitNeg > SOFTLIMIT_MAX)
                {
                    if (!ctlSWLimitNeg.ErrorProvider.GetError(ctlSWLimitNeg.TextBox).Equals(Resources.MSG_SOFTLIMIT_OUTOFRANGE))
                    {
                        ctlSWLimitNeg.ErrorProvider.SetError(ctlSWLimitNeg.TextBox, Resources.MSG_SOFTLIMIT_OUTOFRANGE);
                    }
                    // Clearing the flag makes the final result false while still letting the
                    // positive box be checked.
                    isCheckSoftLimitNeg = false;
                }
                else
                {
                    // 対象のエラーを含んでいる場合は、エラーをクリアする
                    if (ignoreMsg.Contains(ctlSWLimitNeg.ErrorProvider.GetError(ctlSWLimitNeg.TextBox)))
                    {
                        // A value inside the range removes only this method's own messages, so a
                        // same-value or out-of-range error from an earlier tick disappears once
                        // the input is valid.
                        ctlSWLimitNeg.ErrorProvider.SetError(ctlSWLimitNeg.TextBox, string.Empty);
                    }
                }
            }
            // ソフトリミット(+)最大設定値が妥当化チェック
            if (isCheckSoftLimitPos)
            {
                // The positive limit goes through the same scaling, rounding and range test,
                // independently of the negative one.
                softLimitPos = GMCommonUtil.PositionRound(digitFactor * softLimitPos);
                if (softLimitPos < SOFTLIMIT_MIN || softLimitPos > SOFTLIMIT_MAX)
                {
                    if (!ctlSWLimitPos.ErrorProvider.GetError(ctlSWLimitPos.TextBox).Equals(Resources.MSG_SOFTLIMIT_OUTOFRANGE))
                    {
                        ctlSWLimitPos.ErrorProvider.SetError(ctlSWLimitPos.TextBox, Resources.MSG_SOFTLIMIT_OUTOFRANGE);
                    }
                    isCheckSoftLimitPos = false;
                }
                else
                {
                    // 対象のエラーを含んでいる場合は、エラーをクリアする
                    if (ignoreMsg.Contains(ctlSWLimitPos.ErrorProvider.GetError(ctlSWLimitPos.TextBox)))
                    {
                        ctlSWLimitPos.ErrorProvider.SetError(ctlSWLimitPos.TextBox, string.Empty);
                    }
                }
            }

            // True only when both boxes parsed and both scaled values lie inside the range.
            return (isCheckSoftLimitNeg && isCheckSoftLimitPos);
        }

        /// <summary>
        /// 機構部設定値の制限チェック
        /// </summary>
        /// <returns>true:制限内 false:制限外</returns>
        public static bool CheckScalingFactor()
        {
            // Any exception from the lookups, the parameter reads or the writes is caught and
            // reported as false after a debug trace.
            try
            {
                // 小数点以下の桁数引き渡し
                if (!GetDecimalPlaces(out int decimalPlaces))
                {
                    return false;
                }

                double scalingUnitsNum;     // numerator
                double scalingUnitsDenom;   // denominator
                // The overload takes the denominator out before the numerator. On success its
                // outputs are the reduced, unit-adjusted values that are compared with, and
                // written to, the device parameters below.
                if (!CheckScalingFactor(decimalPlaces, out scalingUnitsDenom, out scalingUnitsNum))
                {
                    return false;
                }
                // インスタンスを取得
                InitialConfigPage page = GetInitialConfigPageInstance();
                // The same page that supplies the decimal places also holds the device parameters.
                if (page == null)
                {
                    return false;
                }
                // デバイスパラメータの取得
                IParameter scalingUnitsNumNobj = page.GetParameter(12, false);      // スケーリング係数分子
                // Parameter 12 receives the numerator output and 11 the denominator output. These
                // reads pass false, and the re-reads before writing pass true.
                IParameter scalingUnitsDenomNobj = page.GetParameter(11, false);    // スケーリング係数分母

                // パラメータが取得できない場合は動作中と判断して何もしない
                if (scalingUnitsNumNobj == null || scalingUnitsDenomNobj == null)
                {
                    // Missing parameters count as success, so nothing is written and the check
                    // reports no failure.
                    return true;
                }
                // The parameters are compared with the computed values as strings, and a write
                // happens only when either text differs, so matching values produce no write on
                // later ticks. Debug.WriteLine is compiled only into DEBUG builds.
                Debug.WriteLine($"CheckScalingFactor 実行結果:scalingUnitsDenom={scalingUnitsDenomNobj.Value.ToString()} → {scalingUnitsDenom} scalingUnitsNum={scalingUnitsNumNobj.Value.ToString()} → {scalingUnitsNum}");

                // GMCommonUtil通しで値取得できないケースがあるためここで値セットするように修正
                if (!scalingUnitsDenomNobj.Value.ToString().Equals(scalingUnitsDenom.ToString())
                    || !scalingUnitsNumNobj.Value.ToString().Equals(scalingUnitsNum.ToString()))
                {
                    // Get(),Set()の繰り返しを発生させないように、ここで再取得する
                    scalingUnitsNumNobj = page.GetParameter(12, true);
                    scalingUnitsDenomNobj = page.GetParameter(11, true);
                    // 補正後の値をデバイスパラメータにセット
                    scalingUnitsNumNobj.Value = scalingUnitsNum.ToString();
                    // The numerator parameter is written before the denominator, each as the
                    // double's default string form.
                    scalingUnitsDenomNobj.Value = scalingUnitsDenom.ToString();
                }
                return true;
            }
            catch(Exception e)
            {
                Debug.WriteLine($"CheckScalingFactor エラー: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// 機構部設定値の制限チェック
        /// </summary>
        /// <param name="decimalPlaces">分子 分母の丸め込みのための桁数指示</param>
        /// <param name="scalingUnitsDenom">分母のUI表示値</param>
        /// <param name="scalingUnitsNum">分子のUI表示値</param>
        /// <returns>true:制限内 false:制限外</returns>
        public static bool CheckScalingFactor(int decimalPlaces, out double scalingUnitsDenom, out double scalingUnitsNum)
        {
            // Both products start at 1 so each loop can build them factor by factor, and the out
            // values stay 0 on every false return.
            long scalingUnitsNumLong = 1;       // スケーリング係数分子UI表示値Long
            long scalingUnitsDenomLong = 1;     // スケーリング係数分母UI表示値Long
            bool limitRotaryWork = true;
            bool limitLinearWork = true;
            bool overRotaryWork = true;
            scalingUnitsNum = 0;
            // msgList holds every message this method can set. When a group passes, only these
            // messages are cleared, so text from other sources is left alone.
            scalingUnitsDenom = 0;

            // 機構部系入力欄エラーメッセージのリストを定義
            List<String> msgList = new List<string>
            {
                Resources.MSG_SCALING_DENOMINATOR_OVERLIMIT,
                Resources.MSG_SCALING_NUMERATOR_OVERLIMIT,
                Resources.MSG_SCALING_RATIO_OVERLIMIT1,
                Resources.MSG_SCALING_RATIO_OVERLIMIT2,
                Resources.MSG_SCALING_LINEAR_DENOMINATOR_OVERLIMIT,
                Resources.MSG_SCALING_LINEAR_RATIO_OVERLIMIT1,
                Resources.MSG_SCALING_LINEAR_RATIO_OVERLIMIT2
            };

            // 機構部系設定のeidtControl一式をlist取得
            List<EditControlInfo> list = GetScalingEditControls();
            // An empty list means the scaling controls were not found, and the check fails without
            // touching any error text.
            if (list == null || list.Count == 0)
            {
                return false;
            }

            //入力値検査
            //分母
            MotorType motorType = GetMotorType();
            // The group is chosen by the motor-type radio buttons on the scaling tab, and
            // GetMotorType falls back to Rotary when they cannot be read. Left entries multiply
            // into the numerator.
            List<EditControlInfo> leftListExWorkInc = list
                    .Where(p => p.MotorType == motorType && p.ElementDirection == Direction.Left).ToList();
            // The group passes only if every box parses as a long greater than zero. A zero,
            // negative, blank or non-numeric entry fails the group here without setting any error,
            // since the else branch below just keeps the flag false.
            limitRotaryWork = !leftListExWorkInc.Any(p =>
            {
                return !(GMCommonUtil.TryParseValueToLong(p.TextBox.Text, out long value) && value > 0);
            });
            if (limitRotaryWork)
            {
                foreach (EditControlInfo editControlInfo in leftListExWorkInc)
                {
                    if (!GMCommonUtil.TryParseValueToLong(editControlInfo.TextBox.Text, out long value))
                    // パラメータ値が空値の場合、countが0になって以下のTryPrase文にブレークされない不具合があったため修正
                    {
                        limitRotaryWork = false;
                        break;
                    }
                    else
                    {
                        // Dividing Int32.MaxValue by the running product before multiplying keeps
                        // the product at or below Int32.MaxValue. For example, a product of 50000
                        // and a next value of 50000 give 2147483647 / 50000 = 42949, so 50000
                        // fails.
                        if (value > (Int32.MaxValue / scalingUnitsNumLong))
                        {
                            limitRotaryWork = false;
                            break;
                        }
                        else
                        {
                            scalingUnitsNumLong *= value;
                        }
                    }
                }
                // A failure inside the loop puts the numerator-over-limit message on every box of
                // the left group.
                if (!limitRotaryWork)
                {
                    leftListExWorkInc.ForEach(p =>
                    {
                        p.ErrorProvider.SetError(p.TextBox, Resources.MSG_SCALING_NUMERATOR_OVERLIMIT);
                    });
                }
            }
            else
            {
                limitRotaryWork = false;
            }

            // 分子
            int decimalPlacesTemp = (int)Math.Pow(10, decimalPlaces);
            // decimalPlacesTemp is 10^decimalPlaces as an int, for example 100 for two places. It
            // scales the denominator product here and divides the numerator output at the end.
            // Right entries multiply into the denominator.
            List<EditControlInfo> rightListExWorkInc = list
                .Where(p => p.MotorType == motorType && p.ElementDirection == Direction.Right).ToList();

            // Same positive-long test as for the left group, with the same silent failure when an
            // entry is not positive or not numeric.
            limitLinearWork = !rightListExWorkInc.Any(p =>
             {
                 return !(GMCommonUtil.TryParseValueToLong(p.TextBox.Text, out long valueLoop) && valueLoop > 0);
             });
            if (limitLinearWork)
            {
                foreach (EditControlInfo editControlInfo2 in rightListExWorkInc)
                {

                    if (!GMCommonUtil.TryParseValueToLong(editControlInfo2.TextBox.Text, out long value2))
                    // パラメータ値が空値の場合、countが0になって以下のTryPrase文にブレークされない不具合があったため修正
                    {
                        limitLinearWork = false;
                        break;
                    }
                    else
                    {
                        // Same Int32 overflow guard as in the numerator loop, applied to the
                        // running denominator product.
                        if (value2 > (Int32.MaxValue / scalingUnitsDenomLong))
                        {
                            limitLinearWork = false;
                            break;
                        }
                        else
                        {
                            scalingUnitsDenomLong *= value2;
                        }

                    }
                }

                // 単位換算ありの時は×scalingUnitsDenomPow値確認
                if (decimalPlacesTemp > (Int32.MaxValue / scalingUnitsDenomLong))
                {
                    // The power of ten is folded into the denominator under the same guard. With
                    // two places a product of 360 becomes 36000, while any product above 21474836
                    // fails, since 2147483647 / 21474837 is 99.
                    limitLinearWork = false;
                }
                else
                {
                    scalingUnitsDenomLong *= (uint)decimalPlacesTemp;
                }

                if (!limitLinearWork)
                {
                    // Linear motors get the linear-specific denominator message and rotary motors
                    // the general one, and every right-hand box receives it.
                    string errMsg = motorType == MotorType.Linear ?
                        Resources.MSG_SCALING_LINEAR_DENOMINATOR_OVERLIMIT : Resources.MSG_SCALING_DENOMINATOR_OVERLIMIT;

                    rightListExWorkInc.ForEach(p =>
                     {
                         p.ErrorProvider.SetError(p.TextBox, errMsg);
                     });
                }
            }
            else
            {
                limitLinearWork = false;
            }

            // エラーメッセージ表示（いずれもNGなら処理しない）
            if (!limitRotaryWork || !limitLinearWork)
            {
                // When a group failed, only the group that passed has this method's messages
                // cleared. The failing group keeps its current or newly set message, and the
                // method returns false.
                if (limitRotaryWork)
                {
                    leftListExWorkInc.ForEach(p =>
                    {
                        // エラーメッセージ条件に分子、分母の異常判定エラーが含まれている場合はブランク代入
                        if (msgList.Contains(p.ErrorProvider.GetError(p.TextBox)))
                        {
                            p.ErrorProvider.SetError(p.TextBox, string.Empty);
                        }
                    });
                }
                if (limitLinearWork)
                {
                    rightListExWorkInc.ForEach(p =>
                    {
                        // エラーメッセージ条件に分子、分母の異常判定エラーが含まれている場合はブランク代入
                        if (msgList.Contains(p.ErrorProvider.GetError(p.TextBox)))
                        {
                            p.ErrorProvider.SetError(p.TextBox, string.Empty);
                        }
                    });
                }
                return false;
            }

            //分母分子の約分
            uint gcdValue = GMCommonUtil.GcdUi32((uint)scalingUnitsNumLong, (uint)scalingUnitsDenomLong);
            // Both products are divided by what GMCommonUtil.GcdUi32 returns for the pair. Both
            // are positive and at most Int32.MaxValue here, so the casts to uint keep their
            // values.
            scalingUnitsNumLong /= (int)gcdValue;
            scalingUnitsDenomLong /= (int)gcdValue;

            //比率チェック
            string msg = string.Empty;
            // ratio1 is denominator over numerator and ratio2 is its inverse. Either one above
            // 32767 fails the check, with ratio1 tested first. For example, numerator 1 and
            // denominator 40000 give ratio1 = 40000 and the first over-limit message.
            double ratio1 = ((double)scalingUnitsDenomLong / (double)scalingUnitsNumLong);
            double ratio2 = ((double)scalingUnitsNumLong / (double)scalingUnitsDenomLong);
            if (ratio1 > 32767.0)
            {
                msg = motorType == MotorType.Linear ?
                    Resources.MSG_SCALING_LINEAR_RATIO_OVERLIMIT1 : Resources.MSG_SCALING_RATIO_OVERLIMIT1;
                overRotaryWork = false;
            }
            else if (ratio2 > 32767.0)
            {
                msg = motorType == MotorType.Linear ?
                    Resources.MSG_SCALING_LINEAR_RATIO_OVERLIMIT2 : Resources.MSG_SCALING_RATIO_OVERLIMIT2;
                overRotaryWork = false;
            }

            if (!overRotaryWork)
            {
                // The ratio message goes on every box of the selected motor type, on both sides.
                list.Where(p => p.MotorType == motorType).ToList().ForEach(p =>
                    {
                        p.ErrorProvider.SetError(p.TextBox, msg);
                    });
                return false;
            }
            else
            {
                // On success, this method's messages are cleared from the selected motor type's
                // boxes, and boxes of the other type are left untouched.
                list.Where(p => p.MotorType == motorType).ToList().ForEach(p =>
                    {
                        // 表示条件に分子、分母の異常判定エラーが含まれている場合はブランク代入
                        if (msgList.Contains(p.ErrorProvider.GetError(p.TextBox)))
                        {
                            p.ErrorProvider.SetError(p.TextBox, string.Empty);
                        }
                    });
                // The reduced left product goes to scalingUnitsDenom, and the reduced right
                // product divided by 10^decimalPlaces goes to scalingUnitsNum. For example, with
                // two places: left 1000·1·1 = 1000, right 1·1·360 = 360, which becomes 36000. If
                // the GCD is 1000 this gives 1 and 36, so the outputs are 1 and 0.36.
                scalingUnitsDenom = scalingUnitsNumLong;
                scalingUnitsNum = (double)scalingUnitsDenomLong / decimalPlacesTemp;
                return true;
            }
        }

        /// <summary>
        /// モータ種別取得
        /// </summary>
        /// <returns>モータ種別</returns>
        public static MotorType GetMotorType()
        {
            // 軸設定内の回転軸ラジオボタン・直線軸ラジオボタンを取得
            List<RadioButton> lstMotorType = GetMotorTypeEditControls();
            // Rotary is returned when the buttons cannot be found or none is checked, and any
            // checked button not named rbRotary counts as Linear.
            if (lstMotorType.Count > 0)
            {
                // ラジオボタンの選択状態により軸種別を判定
                RadioButton rbMotorType = lstMotorType.Find(p => p.Checked);
                if (rbMotorType != null)
                {
                    if (rbMotorType.Name == @"rbRotary")
                    {
                        return MotorType.Rotary;
                    }
                    return MotorType.Linear;
                }
            }
            return MotorType.Rotary;
        }

        /// <summary>
        /// 軸種別取得
        /// </summary>
        /// <returns>軸種別</returns>
        public static AxisType GetAxisType()
        {
            // 軸設定内の回転軸ラジオボタン・直線軸ラジオボタンを取得
            List<RadioButton> lstAxisType = GetAxisTypeEditControls();
            // Same pattern on the Basic tab's axis-type group, but rbRotary maps to Modulo and the
            // fallback is Finite.
            if (lstAxisType.Count > 0)
            {
                // ラジオボタンの選択状態により軸種別を判定
                RadioButton rbAxisType = lstAxisType.Find(p => p.Checked);
                if (rbAxisType != null)
                {
                    if (rbAxisType.Name == @"rbRotary")
                    {
                        return AxisType.Modulo;
                    }
                    return AxisType.Finite;
                }
            }
            return AxisType.Finite;
        }

        #region 内部メソッド
        /// <summary>
        /// アクティブなEditorView内のコントロールを取得する
        /// </summary>
        /// <returns>コントロール</returns>
        private static Control GetTabControl()
        {
            // Every control lookup in this class starts here: the front view's control, its
            // _pnlVerticalTabControl child, then that child's _tabControl. Any missing link yields
            // null.
            IView activeView = Engine.Frame.EditorViewInFront;
            if (activeView?.Control == null)
            {
                return null;
            }

            // _pnlVerticalTabControl 内部の _tabControl を使う
            Control container = activeView.Control.Controls[@"_pnlVerticalTabControl"];
            Control tabControl = container?.Controls[@"_tabControl"];
            return tabControl;
        }

        /// <summary>
        /// 直線 or 回転用編集コントロール取得
        /// </summary>
        /// <returns>直線 or 回転用編集コントロール</returns>
        private static List<RadioButton> GetAxisTypeEditControls()
        {
            // EditorView内のControlsを取得
            Control tabControl = GetTabControl();
            // EditorViewにコントロールが存在しない
            if (tabControl == null)
            {
                return new List<RadioButton>();
            }
            // Basicタブを選択
            Control parent = tabControl.Controls.Cast<Control>().FirstOrDefault(t => t.Tag != null && t.Tag.ToString().EndsWith(@"DeviceEditorSoftMotion.BasicPage"));
            if (parent == null)
            {
                return new List<RadioButton>();
            }

            // 軸種別選択ラジオボタン取得
            Control axisType = parent.Controls[@"BasicPage"]?.Controls[@"gbAxisType"];
            // When the group box exists the list has two slots, rotary then linear. A missing
            // child, or one that is not a RadioButton, leaves null in its slot.
            if (axisType != null)
            {
                List<RadioButton> list = new List<RadioButton>();
                list.Add(axisType?.Controls[@"rbRotary"] as RadioButton);
                list.Add(axisType?.Controls[@"rbLinear"] as RadioButton);
                return list;
            }

            return new List<RadioButton>();
        }

        /// <summary>
        /// モータ種別取得用ラジオボタン取得
        /// </summary>
        /// <returns>モータ種別取得用ラジオボタン</returns>
        private static List<RadioButton> GetMotorTypeEditControls()
        {
            // EditorView内のControlsを取得
            Control tabControl = GetTabControl();
            // EditorViewにコントロールが存在しない
            if (tabControl == null)
            {
                return new List<RadioButton>();
            }
            // 機構部タブを選択
            Control parent = tabControl.Controls.Cast<Control>().FirstOrDefault(t => t.Tag != null && t.Tag.ToString().EndsWith(@"DeviceEditorSoftMotion.ScalingMappingPage"));
            if (parent == null)
            {
                return new List<RadioButton>();
            }
            // モータ特性タブ選択ラジオボタン取得
            Control motorSettings = parent.Controls[@"ScalingMappingPage"]?.Controls[@"layoutRows"]?.Controls[@"tlScaling"]?.Controls[@"gbMotorType"];
            // Same two-slot list, read from the gbMotorType group on the scaling tab.
            if (motorSettings != null)
            {
                List<RadioButton> list = new List<RadioButton>();
                list.Add(motorSettings?.Controls[@"rbRotary"] as RadioButton);
                list.Add(motorSettings?.Controls[@"rbLinear"] as RadioButton);
                return list;
            }
            return new List<RadioButton>();
        }


        /// <summary>
        /// InitialConfigPageインスタンス取得
        /// </summary>
        /// <returns>InitialConfigPageインスタンス</returns>
        private static InitialConfigPage GetInitialConfigPageInstance()
        {
            // EditorView内のControlsを取得
            Control tabControl = GetTabControl();
            // EditorViewにコントロールが存在しない
            if (tabControl == null)
            {
                return null;
            }
            // 初期機能タブを選択
            Control parent = tabControl.Controls.Cast<Control>().FirstOrDefault(t => t.Tag != null && t.Tag.ToString().EndsWith(@"GMInitialConfiguration.InitialConfigPage"));
            // The page is found by the Tag suffix of its tab and then by the child named
            // InitialConfigPage. The as-cast gives null when that child has another type, which
            // callers treat as a missing page.
            if (parent == null)
            {
                return null;
            }
            Control child = parent.Controls[@"InitialConfigPage"];
            return child as InitialConfigPage;
        }

        /// <summary>
        /// 小数点以下の桁数取得
        /// </summary>
        /// <returns>小数点以下の桁数</returns>
        private static bool GetDecimalPlaces(out int decimalPlaces)
        {
            // InitialConfigPageインスタンスを取得する
            InitialConfigPage page = GetInitialConfigPageInstance();
            if (page == null)
            {
                decimalPlaces = 0;
                return false;
            }
            // DecimalPlaces is read from the page on every call, so a change there affects the
            // next tick's scaling.
            decimalPlaces = page.DecimalPlaces;
            return true;
        }

        /// <summary>
        /// ErrorProvider取得
        /// </summary>
        /// <param name="container">Contorolの格納Obj</param>
        /// <param name="fieldName">フィールド名</param>
        /// <returns>ErrorProvider（取得できない場合はnull）</returns>
        private static ErrorProvider GetErrorProvider(object container, string fieldName)
        {
            if (container == null)
            {
                return null;
            }

            // Looks up a non-public instance field by name on the container's runtime type. A
            // missing field, or one holding something other than an ErrorProvider, gives null.
            FieldInfo fieldInfo = container.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);

            return fieldInfo?.GetValue(container) as ErrorProvider;
        }
        #endregion
    }
}
