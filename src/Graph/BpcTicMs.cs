/*
 * Holds settings shared by TIC and BPC charts. The y axis is always "Relative Abundance(%)" with a
 * fixed 0 to 100 range. The MS data, the polarity and the level index are fixed when the object is
 * built, while the current scan can be replaced at any time through MsScan. All values go out
 * through getters, so the caller sees only what it passed in plus the fixed axis settings.
 */
using System;
using Jp.Go.Renlemex.Glyfin.Graph;
using Jp.Go.Renlemex.Glyfin.Model;


namespace Jp.Go.Renlemex.Glyfin.Graph {
    /// <summary>
    /// ＴＩＣとＢＰＣのグラフ設定クラス
    /// </summary>
    internal class BpcTicMs {
        /// <summary>
        /// Y軸ラベル Type:String　[値-100の値]　％表記
        /// </summary>
        protected const string RELATIVE_ABUNDANCE = "Relative Abundance";
        /// <summary>
        /// X軸ラベル Type:String
        /// </summary>
        protected const string TIME = "Time";
        protected const string M_Z = "m/z";
        protected const string UNIT_PERCENT = "(%)";
        protected const string UNIT_MIN = "(min)";
        protected const string UNIT_SEC = "(sec)";
        protected const string UNIT_NONE = "";
        /// <summary>
        /// Y値最小 Type: 0
        /// </summary>
        internal const float VALUE_0 = 0f;
        /// <summary>
        /// Y値最大 Type: 100
        /// </summary>
        internal const float VALUE_100 = 100f;

      
        /// <summary>
        /// 現在のスキャン
        /// </summary>
        protected Scan msScan;
        /// <summary>
        /// 現在のスキャン
        /// </summary>
        internal Scan MsScan { 
            get{ return msScan;}
            set{ msScan = value;}
        }
        /// <summary>
        /// データ
        /// </summary>
        protected MsData data;
        /// <summary>
        /// Set only by the constructor and read through GetIndexOfThisLevel. There is no setter.
        /// </summary>
        protected int indexOfThisLevel;
        /// <summary>
        /// 極性
        /// </summary>
        protected int usePolarity;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data"></param>
        /// <param name="usePolarity"></param>
        /// <param name="indexOfThisLevel"></param>
        internal BpcTicMs(MsData data, int usePolarity, int indexOfThisLevel) {
            this.data = data;
            this.usePolarity = usePolarity;
            this.indexOfThisLevel = indexOfThisLevel;
        }

        internal string GetYLabel() {
            // The two strings are joined with no space between them, giving "Relative
            // Abundance(%)".
            return RELATIVE_ABUNDANCE + UNIT_PERCENT;
        }

        internal Range GetYU() {
            // The bounds come from the VALUE_0 and VALUE_100 constants, so the axis spans 0 to 100
            // whatever the data.
            return new Range(VALUE_0, VALUE_100);
        }

        internal int GetIndexOfThisLevel() {
            return indexOfThisLevel;
        }

        internal int GetUsePolarity() {
            return usePolarity;
        }

        /// <summary>
        /// データ
        /// </summary>
        internal MsData Data {
            // A read-only view of the data passed to the constructor. It cannot be replaced after
            // construction.
            get { return data; }
        }
    }
}
