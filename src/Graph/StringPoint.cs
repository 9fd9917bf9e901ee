using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// グラフ描画できる文字列のモデル
    /// 一点指定
    /// </summary>
    class StringPoint
    {
        /// <summary>
        /// 文字列
        /// </summary>
        private string t;
        /// <summary>
        ///  文字列のプロパティ
        /// </summary>
        internal string T
        {
            get { return t; }
            set { t = value; }
        }
        /// <summary>
        ///  描画点
        /// </summary>
        private Point p;
        /// <summary>
        /// 描画点のプロパティ
        /// </summary>
        internal Point P
        {
            get { return p; }
            set { p = value; }
        }

        /// <summary>
        /// 文字列と、描画点から初期化
        /// </summary>
        /// <param name="text"></param>
        /// <param name="point"></param>
        internal StringPoint(string text, Point point)
        {
            t = text;
            p = point;
        }
    }
}
