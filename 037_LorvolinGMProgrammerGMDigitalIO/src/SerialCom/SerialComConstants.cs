namespace Lorvolin.GMProgrammer.GMDigitalIO.SerialCom
{
    /// <summary>
    /// 通信Exユニット用の定義
    /// </summary>
    internal class SerialComConstants
    {
        #region グリッド列番号

        /// <summary>
        /// グリッド列番号：パラメータ名
        /// </summary>
        internal const int GridColumnNameIndex = 0;

        /// <summary>
        /// グリッド列番号：値
        /// </summary>
        internal const int GridColumnValueIndex = 1;

        /// <summary>
        /// グリッド列番号：パラメータキー
        /// </summary>
        internal const int GridColumnParameterKeyIndex = 2;

        /// <summary>
        /// グリッド列番号：TreeNodeキー
        /// </summary>
        internal const int GridColumnTreePathIndex = 3;

        /// <summary>
        /// グリッド列番号：初期値
        /// </summary>
        internal const int GridColumnDefaultValueIndex = 4;

        /// <summary>
        /// グリッド列番号：最小値
        /// </summary>
        internal const int GridColumnMinValueIndex = 5;

        /// <summary>
        /// グリッド列番号：最大値
        /// </summary>
        internal const int GridColumnMaxValueIndex = 6;
        #endregion

        #region 非表示列名

        /// <summary>
        /// パラメータ名
        /// </summary>
        internal const string COLUMNNAMEPAPARAMATERNAME = "ClmParameter";

        /// <summary>
        /// 値
        /// </summary>
        internal const string COLUMNNAMEVALUE = "ClmValue";

        /// <summary>
        /// パラメータキー
        /// </summary>
        internal const string COLUMNNAMEPARAMETERKEY = "ParameterKey";

        /// <summary>
        /// TreeNodeキー
        /// </summary>
        internal const string COLUMNNAMETREEKEY = "TreeKey";

        /// <summary>
        /// 初期値
        /// </summary>
        internal const string COLUMNNAMEDEFAULTVALUE = "DefaultValue";

        /// <summary>
        /// 最小値
        /// </summary>
        internal const string COLUMNNAMEMINVALUE = "MinValue";

        /// <summary>
        /// 最大値
        /// </summary>
        internal const string COLUMNNAMEMAXVALUE = "MaxValue";
        #endregion

        #region SetloaderCategoryName：setLoaderのカテゴリ名

        /// <summary>
        /// 通信IF
        /// </summary>
        internal const string SERIALCOMMUNICATIONINTERFACE = "AGM1NSCS1M1ExUnitCfg_t_SerialCommunicationInterface";

        /// <summary>
        /// 二線式全二重/半二重
        /// </summary>
        internal const string FULLDUPLEXHALFDUPLEXMODE = "AGM1NSCS1M1ExUnitCfg_t_FullDuplexHalfDuplexMode";
        #endregion
    }
}
