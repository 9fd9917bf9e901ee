namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// 書き出したスペクトル画像上のピーク一つ (HtmlExporter が画素ごとの m/z 表に使う)
    /// </summary>
    internal class PlotValue
    {
        /// <summary>画像上の x 座標 (画素)</summary>
        internal int X { get; set; }
        internal float MZ { get; set; }
        internal float Intensity { get; set; }
        /// <summary>同定された単糖の始点または終点のピークか</summary>
        internal bool IsIdentifiedPeak { get; set; }
    }
}
