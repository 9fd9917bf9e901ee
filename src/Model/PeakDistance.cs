/*
 * Records a link between two peaks by their start and end peak numbers, the vertical coordinate of
 * the line drawn between them, and a second start/end pair for shifting the peaks of a cut-out
 * block. The constructor sets only the two peak numbers, so LineY and both temp values start at
 * zero until assigned.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// ピーク間の距離を表すクラス
    /// </summary>
    class PeakDistance
    {
        private int srcPeakNum;  //原子対の始点のピーク番号を保持
        private int dstPeakNum;  //原子対の終点のピーク番号を保持
        private float lineY;     //原子対2つを結ぶ線の縦方向の座標
        /// <summary>
        /// Kept apart from srcPeakNum and dstPeakNum; writing a temp value never changes the stored
        /// pair, and Equals ignores both.
        /// </summary>
        private int _srcPeakNumTemp;
        private int _dstPeakNumTemp;
        /// <summary>切り出しブロックの始点ピークシフト用</summary>
        public int SrcPeakNumTemp
        {
            get { return _srcPeakNumTemp; }
            set { _srcPeakNumTemp = value; }
        }
        /// <summary>切り出しブロックの終点ピークシフト用</summary>
        public int DstPeakNumTemp
        {
            get { return _dstPeakNumTemp; }
            set { _dstPeakNumTemp = value; }
        }

        internal int SrcPeakNum
        {
            get { return this.srcPeakNum; }
            set { this.srcPeakNum = value; }
        }
        internal int DstPeakNum
        {
            get { return this.dstPeakNum; }
            set { this.dstPeakNum = value; }
        }
        internal float LineY
        {
            get { return this.lineY; }
            set { this.lineY = value; }
        }

        /// <summary>
        /// クラスの作成
        /// </summary>
        /// <param name="srcPeakNum">原子対の始点のピーク番号</param>
        /// <param name="dstPeakNum">原子対の終点のピーク番号</param>
        internal PeakDistance(int srcPeakNum, int dstPeakNum)
        {
            this.srcPeakNum = srcPeakNum;
            this.dstPeakNum = dstPeakNum;
        }

        /// <summary>
        /// 始点・終点・LineYが一致しているかを返す
        /// </summary>
        /// <param name="srcPeakNum">始点ピーク番号</param>
        /// <param name="dstPeakNum">終点ピーク番号</param>
        /// <param name="y">原子対2つを結ぶ線の縦方向の座標</param>
        /// <returns>始点・終点・LineYが一致する場合true</returns>
        internal bool Equals(int srcPeakNum, int dstPeakNum, float y)
        {
            // An overload, not an override of object.Equals; LineY is compared with exact float
            // equality, so 12.5f matches 12.5f but not 12.500001f.
            return this.SrcPeakNum == srcPeakNum && this.DstPeakNum == dstPeakNum &&
                this.LineY == y;
        }
    }
}
