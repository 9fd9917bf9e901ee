/*
 * Holds four mutable display colors for identified peaks, one per category, each with a default
 * value and a plain get/set property; nothing here validates the colors or links them to each
 * other.
 */
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// 帰属ピークの色設定を管理するクラス
    /// </summary>
    class IdentifiedPeakColor
    {
        /// <summary>
        /// Defaults are red for all, green for continuous, blue for discontinuous and green again
        /// for fixed, so continuous and fixed peaks look the same until one of them is changed.
        /// </summary>
        private System.Drawing.Color allColor = System.Drawing.Color.Red;
        private System.Drawing.Color continuousColor = System.Drawing.Color.Green;
        private System.Drawing.Color discontinuousColor = System.Drawing.Color.Blue;
        private System.Drawing.Color fixColor = System.Drawing.Color.Green;

        internal System.Drawing.Color AllColor
        {
            get { return allColor;  }
            set { allColor = value; }
        }

        internal System.Drawing.Color ContinuousColor
        {
            get { return continuousColor; }
            set { continuousColor = value; }
        }

        internal System.Drawing.Color DiscontinuousColor
        {
            get { return discontinuousColor; }
            set { discontinuousColor = value; }
        }

        internal System.Drawing.Color FixColor
        {
            get { return fixColor; }
            set { fixColor = value; }
        }
    }
}
