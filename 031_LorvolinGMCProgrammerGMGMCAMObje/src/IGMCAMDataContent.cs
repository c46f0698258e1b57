using System.Collections;
using System.Collections.Generic;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMCProgrammer.GM.GMCAMObject
{
    /// <summary>
    /// 插补对象
    /// </summary>
    public interface IGMCAMDataContent : ICAMDataContent
    {
        /// <summary>
        /// CAM名前置
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// CAMの枠情報取得
        /// </summary>
        ICAMArea Dimension { get; set; }

        /// <summary>
        /// 周期實現
        /// </summary>
        bool Periodic { get; set; }

        /// <summary>
        /// 運動周期實現
        /// </summary>
        double Period { get; set; }

        /// <summary>
        /// 曲線コレクション
        /// </summary>
        ArrayList Points { get; set; }

        /// <summary>
        /// 段設定
        /// </summary>
        ArrayList Segments { get; set; }

        /// <summary>
        /// 連續要求
        /// </summary>
        uint ContinuityRequirements { get; set; }

        /// <summary>
        /// タペットトラック
        /// </summary>
        ArrayList TappetTracks { get; set; }

        /// <summary>
        /// 曲線属性列表
        /// </summary>
        Dictionary<string, List<double>> Profiledatas { get; set; }
    }
}
