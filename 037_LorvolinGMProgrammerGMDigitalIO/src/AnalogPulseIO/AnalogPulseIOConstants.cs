namespace Lorvolin.GMProgrammer.GMDigitalIO.AnalogPulseIO
{
    /// <summary>
    /// HSC定数値
    /// </summary>
    internal class AnalogPulseIOConstants
    {
        /// <summary>
        /// 選択グリッド一覧の名前列
        /// </summary>
        internal const int GridColumnNameIndex = 0;

        /// <summary>
        /// 選択グリッド一覧の値列
        /// </summary>
        internal const int GridColumnValueIndex = 1;

        /// <summary>
        /// 選択グリッド一覧の親子構造キー
        /// </summary>
        internal const int GridColumnParameterKeyIndex = 2;

        /// <summary>
        /// 選択グリッド一覧の親子構造キーパスインデックス
        /// </summary>
        internal const int GridColumnTreePathIndex = 3;

        /// <summary>
        /// 選択グリッド一覧のデフォルト値列
        /// </summary>
        internal const int GridColumnDefaultValueIndex = 4;

        /// <summary>
        /// 選択グリッド一覧の最小値列
        /// </summary>
        internal const int GridColumnMinValueIndex = 5;

        /// <summary>
        /// 選択グリッド一覧の最大値列
        /// </summary>
        internal const int GridColumnMaxValueIndex = 6;

        /// <summary>
        /// 平均回数最小値
        /// </summary>
        internal const int AVERAGECONSTANTVALUEMIN1 = 2;

        /// <summary>
        /// 平均回数最大値
        /// </summary>
        internal const int AVERAGECONSTANTVALUEMAX1 = 60000;

        /// <summary>
        /// Second averaging-count range, 1 to 1500; which range applies is decided by the caller.
        /// </summary>
        internal const int AVERAGECONSTANTVALUEMIN2 = 1;

        internal const int AVERAGECONSTANTVALUEMAX2 = 1500;

        /// <summary>
        /// Third averaging-count range, 2 to 2000.
        /// </summary>
        internal const int AVERAGECONSTANTVALUEMIN3 = 2;

        internal const int AVERAGECONSTANTVALUEMAX3 = 2000;


        /// <summary>
        /// 上下限リミット上限値最小値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMIN0 = -32768;

        /// <summary>
        /// 上下限リミット上限値最大値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMAX0 = 32767;


        /// <summary>
        /// 上下限リミット上限値最小値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMIN4 = -640;

        /// <summary>
        /// 上下限リミット上限値最大値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMAX4 = 26240;


        /// <summary>
        /// 上下限リミット上限値最小値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMIN6 = -640;

        /// <summary>
        /// 上下限リミット上限値最大値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMAX6 = 26240;

        /// <summary>
        /// 上下限リミット上限値最小値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMIN1 = -640;

        /// <summary>
        /// 上下限リミット上限値最大値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMAX1 = 32640;


        /// <summary>
        /// 上下限リミット上限値最小値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMIN3 = -640;

        /// <summary>
        /// 上下限リミット上限値最大値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMAX3 = 32640;

        /// <summary>
        /// 上下限リミット上限値最小値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMIN5 = -640;

        /// <summary>
        /// 上下限リミット上限値最大値
        /// </summary>
        internal const int UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMITMAX5 = 32640;


        /// <summary>
        /// 停止時出力値最小値
        /// </summary>
        internal const int OUTPUTVALUEATSTOPMIN0 = -32640;

        /// <summary>
        /// 停止時出力値最大値
        /// </summary>
        internal const int OUTPUTVALUEATSTOPMAX0 = 32640;

        /// <summary>
        /// 停止時出力値最小値
        /// </summary>
        internal const int OUTPUTVALUEATSTOPMIN1 = 0;

        /// <summary>
        /// 停止時出力値最大値
        /// </summary>
        internal const int OUTPUTVALUEATSTOPMAX1 = 32640;

        /// <summary>
        /// Additional stop-output range, 0 to 25600, beside the 0 to 32640 and -32640 to 32640
        /// ranges above.
        /// </summary>
        internal const int OUTPUTVALUEATSTOPMIN4 = 0;

        internal const int OUTPUTVALUEATSTOPMAX4 = 25600;

        /// <summary>
        /// オフセット値最大値
        /// </summary>
        internal const int OFFSETVALUEMAX = 3000;

        /// <summary>
        /// オフセット値最小値
        /// </summary>
        internal const int OFFSETVALUEMIN = -3000;

        /// <summary>
        /// ゲイン値最大値
        /// </summary>
        internal const int GAINVALUEMAX = 11000;

        /// <summary>
        /// ゲイン値最小値
        /// </summary>
        internal const int GAINVALUEMIN = 9000;


        /// <summary>
        /// 選択列ラベル
        /// </summary>
        internal const string COLUMNNAMEPAPARAMATERNAME = "ClmParameter";

        /// <summary>
        /// 値列ラベル
        /// </summary>
        internal const string COLUMNNAMEVALUE = "ClmValue";

        /// <summary>
        /// パラメータIDキー
        /// </summary>
        internal const string COLUMNNAMEPARAMETERKEY = "ParameterKey";

        /// <summary>
        /// ツリーキー
        /// </summary>
        internal const string COLUMNNAMETREEKEY = "TreeKey";

        /// <summary>
        /// デフォルト値キー
        /// </summary>
        internal const string COLUMNNAMEDEFAULTVALUE = "DefaultValue";

        /// <summary>
        /// 最小値キー
        /// </summary>
        internal const string COLUMNNAMEMINVALUE = "MinValue";

        /// <summary>
        /// 最大値キー
        /// </summary>
        internal const string COLUMNNAMEMAXVALUE = "MaxValue";

        /// <summary>
        /// エラーラベル
        /// </summary>
        internal const string LABELERRTEXT = "ERR_TEXT";

        /// <summary>
        /// 出力処理キー
        /// </summary>
        internal const string OUTPUTPROCESS = "ExUnitCfgPrm_t_OutputProcess";

        /// <summary>
        /// 変換処理キー
        /// </summary>
        internal static readonly string OFFSETGAINPROCESS = "ExUnitCfgPrm_t_OffsetGainProcess";

        /// <summary>
        /// 変換処理キー
        /// </summary>
        internal const string CONVERSIONPROCESS = "ExUnitCfgPrm_t_ConversionProcess";

        /// <summary>
        /// スケール変換キー
        /// </summary>
        internal const string SCALECONVERSION = "ExUnitCfgPrm_t_ScaleConversion";

        /// <summary>
        /// スケール変換最大値キー
        /// </summary>
        internal static readonly string SCALECONVERSIONMAXVALUE = "ExUnitCfgPrm_t_ScaleConversionMaxValue";

        /// <summary>
        /// スケール変換最小値キー
        /// </summary>
        internal static readonly string SCALECONVERSIONMINVALUE = "ExUnitCfgPrm_t_ScaleConversionMinValue";

        /// <summary>
        /// オフセット値キー
        /// </summary>
        internal static readonly string OFFSETVALUE = "ExUnitCfgPrm_t_OffsetValue";

        /// <summary>
        /// ゲイン値キー
        /// </summary>
        internal static readonly string GAINVALUE = "ExUnitCfgPrm_t_GainValue";

        /// <summary>
        /// 平均化処理キー
        /// </summary>
        internal const string AVERAGINGPROCESS = "ExUnitCfgPrm_t_AveragingProcess";

        /// <summary>
        /// 平均回数キー
        /// </summary>
        internal const string AVERAGECONSTANT = "ExUnitCfgPrm_t_AverageConstant";

        /// <summary>
        /// レンジ設定キー
        /// </summary>
        internal const string RANGESETTING = "ExUnitCfgPrm_t_RangeSetting";

        /// <summary>
        /// 上下リミット比較キー
        /// </summary>
        internal const string UPPERANDLOWERLIMITCOMPARISON = "ExUnitCfgPrm_t_UpperAndLowerLimitComparison";

        /// <summary>
        /// 上下リミット値オン時ON値キー
        /// </summary>
        internal const string UPPERLIMITCOMPARISONONLEVEL = "ExUnitCfgPrm_t_UpperLimitComparisonONLevel";

        /// <summary>
        /// 上下リミット値オン時OFF値キー
        /// </summary>
        internal const string UPPERLIMITCOMPARISONOFFLEVEL = "ExUnitCfgPrm_t_UpperLimitComparisonOFFLevel";

        /// <summary>
        /// 下リミット値オン時ON値キー
        /// </summary>
        internal const string LOWERLIMITCOMPARISONONLEVEL = "ExUnitCfgPrm_t_LowerLimitComparisonONLevel";

        /// <summary>
        /// 下リミット値オン時OFF値キー
        /// </summary>
        internal const string LOWERLIMITCOMPARISONOFFLEVEL = "ExUnitCfgPrm_t_LowerLimitComparisonOFFLevel";

        /// <summary>
        /// 出力値最大値リミットキー
        /// </summary>
        internal static readonly string UPPERANDLOWEROUTPUTCLIPPING = "ExUnitCfgPrm_t_UpperAndLowerOutputClipping";

        /// <summary>
        /// 出力上限値キー
        /// </summary>
        internal static readonly string UPPERANDLOWEROUTPUTCLIPPINGUPPERLIMIT = "ExUnitCfgPrm_t_UpperAndLowerOutputClippingUpperLimit";

        /// <summary>
        /// 出力下限値キー
        /// </summary>
        internal static readonly string UPPERANDLOWEROUTPUTCLIPPINGLOWERLIMIT = "ExUnitCfgPrm_t_UpperAndLowerOutputClippingLowerLimit";

        /// <summary>
        /// 停止時出力値キー
        /// </summary>
        internal static readonly string OUTPUTVALUEATSTOP = "ExUnitCfgPrm_t_OutputValueAtStop";

        /// <summary>
        /// 停止時出力キー
        /// </summary>
        internal static readonly string ANALOGOUTPUTATSTOP = "ExUnitCfgPrm_t_AnalogOutputAtStop";

        /// <summary>
        /// 断線検出キー
        /// </summary>
        internal const string DISCONNECTIONDETECTION = "ExUnitCfgPrm_t_DisconnectionDetection";
    }
}
