namespace Lorvolin.GMProgrammer.GMMainUnit.HSC
{
    /// <summary>
    /// TFST
    /// </summary>
    internal class HSCConstants
    {
        #region 定数

        #region 機能名の定数

        /// <summary>
        /// カウンタ機能
        /// </summary>
        internal const string CmpFunc = "CmpFunc";

        /// <summary>
        /// 比較データ設定数
        /// </summary>
        internal const string CmpDataNumSet = "CmpDataNumSet";
        #endregion

        #region タブ名の定数

        /// <summary>
        /// 高速カウンタ機能
        /// </summary>
        internal const string TFSTFUNCTIONCOUNT = "TFST_FUNCTION_COUNT";

        /// <summary>
        /// アップ時リセット機能
        /// </summary>
        internal const string TFSTFUNCTIONCOUNTUPRESET = "TFST_FUNCTION_COUNT_UP_RESET";

        /// <summary>
        /// ダウン時リセット機能
        /// </summary>
        internal const string TFSTFUNCTIONCOUNTDOWNRESET = "TFST_FUNCTION_COUNT_DOWN_RESET";

        /// <summary>
        /// 比較一致出力機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISON = "TFST_FUNCTION_COMPARISON";

        /// <summary>
        /// 比較一致出力機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISONDATA = "TFST_FUNCTION_COMPARISON_DATA_";

        /// <summary>
        /// 予約リセット パターン処理機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISONDATAADDITIONRESETPATTERN = "TFST_FUNCTION_COMPARISON_DATA_ADDITION_RESET_PATTERN";

        /// <summary>
        /// 予約セット パターン処理機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISONDATAADDITIONSETPATTERN = "TFST_FUNCTION_COMPARISON_DATA_ADDITION_SET_PATTERN";

        /// <summary>
        /// セット パターン処理機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISONDATASETPATTERN = "TFST_FUNCTION_COMPARISON_DATA_SET_PATTERN";

        /// <summary>
        /// リセット パターン処理機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISONDATASETRESETPATTERN = "TFST_FUNCTION_COMPARISON_DATA_SET_RESET_PATTERN";

        /// <summary>
        /// 予約リセット パターン処理機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISONDATASUBTRACTIONRESETPATTERN = "TFST_FUNCTION_COMPARISON_DATA_SUBTRACTION_RESET_PATTERN";

        /// <summary>
        /// 予約セット パターン処理機能
        /// </summary>
        internal const string TFSTFUNCTIONCOMPARISONDATASUBTRACTIONSETPATTERN = "TFST_FUNCTION_COMPARISON_DATA_SUBTRACTION_SET_PATTERN";

        /// <summary>
        /// 外部出力指定機能
        /// </summary>  
        internal const string TFSTFUNCTIONEXTERNALOUTPUT = "TFST_FUNCTION_EXTERNAL_OUTPUT";

        /// <summary>
        /// パターン出力機能
        /// </summary>
        internal const string TFSTFUNCTIONCAPTURE = "TFST_FUNCTION_CAPTURE";
        #endregion

        /// <summary>
        /// グリッドの列名のインデックス
        /// </summary>
        internal const int GridColumnNameIndex = 0;

        /// <summary>
        /// グリッドの値の列名のインデックス
        /// </summary>
        internal const int GridColumnValueIndex = 1;

        /// <summary>
        /// グリッドのパラメータキーの列名のインデックス
        /// </summary>
        internal const int GridColumnParameterKeyIndex = 2;

        /// <summary>
        /// グリッドのツリーキーの列名のインデックス
        /// </summary>
        internal const int GridColumnTreePathIndex = 3;

        /// <summary>
        /// グリッドのデフォルト値の列名のインデックス
        /// </summary>
        internal const int GridColumnDefaultValueIndex = 4;

        /// <summary>
        /// グリッドの下限値の列名のインデックス
        /// </summary>
        internal const int GridColumnMinValueIndex = 5;

        /// <summary>
        /// グリッドの上限値の列名のインデックス
        /// </summary>
        internal const int GridColumnMaxValueIndex = 6;

        /// <summary>
        /// パラメータ名の列名
        /// </summary>
        internal const string COLUMNNAMEPAPARAMATERNAME = "ClmParameter";

        /// <summary>
        /// グリッドの値の列名
        /// </summary>
        internal const string COLUMNNAMEVALUE = "ClmValue";

        /// <summary>
        /// パラメータキーの列名
        /// </summary>
        internal const string COLUMNNAMEPARAMETERKEY = "ParameterKey";

        /// <summary>
        /// ツリーキーの列名
        /// </summary>
        internal const string COLUMNNAMETREEKEY = "TreeKey";

        /// <summary>
        /// デフォルト値の列名
        /// </summary>
        internal const string COLUMNNAMEDEFAULTVALUE = "DefaultValue";

        /// <summary>
        /// 最小値の列名
        /// </summary>
        internal const string COLUMNNAMEMINVALUE = "MinValue";

        /// <summary>
        /// 最大値の列名
        /// </summary>
        internal const string COLUMNNAMEMAXVALUE = "MaxValue";

        /// <summary>
        /// エラーテキストのラベル
        /// </summary>
        internal const string LABELERRTEXT = "ERR_TEXT";

        /// <summary>
        /// 比較データ設定の最大数
        /// </summary>
        internal const int MAXDATACOUNT = 16;

        /// <summary>
        /// 比較データ設定の識別子
        /// </summary>
        internal const string ComparisonIdentifierKey = "ExUnitCfg_t_{0}_CmpData_{1}_{2}_0";

        /// <summary>
        /// カウンタ機能のキーのリスト
        /// </summary>
        internal static readonly string[] TFSTFUNCTIONCOUNTPROPERTYKEYS = new string[]{   "_CounterType",
                                                                                    "_OverUnderFlowEnaFlg",
                                                                                    "_CounterUpLimit",
                                                                                    "_CounterLowLimit",
                                                                                    "_CountDirection",
                                                                                    "_CountInput",
                                                                                    "_CountMethod",
                                                                                    "_InZSigFuncSet",
                                                                                    "_Ctl0SigFuncSet",
                                                                                    "_Ctl1SigFuncSet",
                                                                                    "_InASigInBSigTimeCnst",
                                                                                    "_InZSigTimeCnst",
                                                                                    "_CtlSigInTimeCnst",
                                                                                    "_Default"};

        /// <summary>
        /// アップ/ダウン時リセット機能のキーのリスト
        /// </summary>
        internal static readonly string[] TFSTFUNCTIONCOUNTUPDOWNRESETPROPERTYKEYS = new string[]{"_CmpMatch0Flag",
                                                                                            "_CmpMatch1Flag",
                                                                                            "_CmpMatch2Flag",
                                                                                            "_CmpMatch3Flag",
                                                                                            "_CmpMatch4Flag",
                                                                                            "_CmpMatch5Flag",
                                                                                            "_CmpMatch6Flag",
                                                                                            "_CmpMatch7Flag",
                                                                                            "_CmpMatch8Flag",
                                                                                            "_CmpMatch9Flag",
                                                                                            "_CmpMatchAFlag",
                                                                                            "_CmpMatchBFlag",
                                                                                            "_CmpMatchCFlag",
                                                                                            "_CmpMatchDFlag",
                                                                                            "_CmpMatchEFlag",
                                                                                            "_CmpMatchFFlag"};

        /// <summary>
        /// 比較一致出力機能データのキーのリスト
        /// </summary>
        internal static readonly string[] TFSTFUNCTIONCOMPARISONPROPERTYKEYS = new string[]{"_CmpFunc",
                                                                                            "_CmpInput",
                                                                                            "_CmpDataNumSet"};

        /// <summary>
        /// 外部出力指定機能データのキーのリスト
        /// </summary>
        internal static readonly string[] TFSTFUNCTIONEXTERNALOUTPUTPROPERTYKEYS = new string[]{"_ExtOut0SigSet",
                                                                                            "_ExtOut0SigHoldSet",
                                                                                            "_ExtOut0SigONTimingDelay",
                                                                                            "_ExtOut0SigONHoldDelay",
                                                                                            "_ExtOut1SigSet",
                                                                                            "_ExtOut1SigHoldSet",
                                                                                            "_ExtOut1SigONTimingDelay",
                                                                                            "_ExtOut1SigONHoldDelay"};

        /// <summary>
        /// パターン出力機能データのキーのリスト
        /// </summary>
        internal static readonly string[] TFSTFUNCTIONCAPTUREPROPERTYKEYS = new string[]{   "_Capture0Set",
                                                                                        "_Capture1Set",
                                                                                        "_CaptureFuncOpSet",
                                                                                        "_SamplingTime"};

        /// <summary>
        /// 比較一致出力機能データのキーのリスト
        /// </summary>
        internal static readonly string[] TFSTFUNCTIONCOMPARISONDATAPROPERTYKEY = new string[]{"_CmpData["};

        #endregion

    }
}
