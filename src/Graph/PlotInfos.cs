using System.Collections.Generic;
using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// PlotCreator が描いた画像の描画枠と目盛りの情報
    /// </summary>
    internal class PlotInfos
    {
        /// <summary>描画枠の左上 (画像の画素)</summary>
        internal Point UpperLeft { get; set; }
        /// <summary>描画枠の右下 (画像の画素)</summary>
        internal Point LowerRight { get; set; }
        /// <summary>1画素あたりの x 軸の値 (クロマトグラムでは分)</summary>
        internal float ResolutionX { get; set; }
        /// <summary>1画素あたりの強度</summary>
        internal float ResolutionY { get; set; }
        /// <summary>スペクトルのピーク (クロマトグラムでは null)</summary>
        internal List<PlotValue> PlotData { get; set; }
        internal PlotStatus Status { get; set; }
    }
}
