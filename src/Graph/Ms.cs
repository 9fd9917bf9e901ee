/*
 * Builds the data for one spectrum plot. The constructor picks the scan to show, dropping it when
 * its polarity is excluded, and loads that scan's peaks once into values. The getters then derive
 * everything from that list and from msScan: one colour per peak, the axis label, and the x and y
 * ranges a caller maps peaks onto. GetXR reads isBruker, so Bruker has to be assigned before GetXR
 * is called for the flag to take effect.
 */
using System.Collections.Generic;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// MSスペクトルのグラフ設定クラス
    /// X軸はm/z、Y軸は相対強度(%)
    /// </summary>
    class Ms : BpcTicMs
    {
        /// <summary>スキャンのMSレベル(スキャンが無ければ0)</summary>
        private int msLevel;
        /// <summary>Brukerのデータか</summary>
        private bool isBruker;
        /// <summary>ピーク(m/z, 強度)のリスト</summary>
        private List<Tuple> values;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="scan">表示するスキャン</param>
        /// <param name="usePolarity">使用する極性(0:プラス 1:マイナス 2:すべて)</param>
        /// <param name="indexOfMsLevel1">MS1のIndex</param>
        internal Ms(MsData data, Scan scan, int usePolarity, int indexOfMsLevel1)
            : base(data, usePolarity, indexOfMsLevel1)
        {
            // Taken from the scan passed in, before any polarity filtering; 0 when no scan is
            // given.
            this.msLevel = (scan != null) ? scan.MsLevel : 0;

            //使用しない極性のスキャンは表示しない
            if (scan != null
                && scan.Polarity != null
                && !scan.Polarity.Equals("")
                && (("+".Equals(scan.Polarity) && usePolarity == 1)
                    || ("-".Equals(scan.Polarity) && usePolarity == 0))
                )
            {
                this.msScan = null;
            }
            else
            {
                this.msScan = scan;
            }
            // Read once here from msScan, so an excluded scan is read as null; every getter below
            // works on this same list.
            this.values = DataSelector.GetMsValues(this.msScan);
        }

        /// <summary>
        /// Brukerのデータか(trueならX軸の範囲をピークのm/zから決める)
        /// </summary>
        internal bool Bruker
        {
            set { isBruker = value; }
        }

        internal List<Tuple> GetValues()
        {
            return values;
        }

        internal List<Color> GetColors()
        {
            List<Color> list = new List<Color>();
            // One entry per peak, index-aligned with values.
            for (int i = 0; i < values.Count; i++)
            {
                list.Add(Color.Black);
            }
            return list;
        }

        internal List<string> GetPolarities()
        {
            return DataSelector.GetMsPolarities(msScan);
        }

        internal List<string> GetInformations()
        {
            //極性で除いたスキャンの情報は出さない
            if (msScan == null) return new List<string>();
            return DataSelector.GetMsInformations(data, msLevel, indexOfThisLevel);
        }

        internal string GetXLabel()
        {
            return M_Z + UNIT_NONE;
        }

        /// <summary>
        /// X軸(m/z)の範囲：スキャンの測定範囲(lowMz-highMz)とピークのm/zを含む範囲
        /// </summary>
        internal Range GetXR()
        {
            // With no peaks the range falls back to 0 to 100.
            if (values.Count == 0)
            {
                return new Range(0, 100);
            }
            float min = values[0].X;
            float max = values[0].X;
            for (int i = 1; i < values.Count; i++)
            {
                if (values[i].X < min) min = values[i].X;
                if (max < values[i].X) max = values[i].X;
            }
            // Unless isBruker is set, the range widens to cover the scan's measured LowMz to
            // HighMz; peaks from 150 to 1800 in a 100 to 2000 scan give 100 to 2000. An unset or
            // inverted scan range is ignored.
            if (!isBruker && msScan.LowMz < msScan.HighMz)
            {
                if (msScan.LowMz < min) min = msScan.LowMz;
                if (max < msScan.HighMz) max = msScan.HighMz;
            }
            // A single peak, or all peaks at one m/z, would give a zero-width range, so it is
            // padded by 1 on each side: one peak at 500 gives 499 to 501.
            if (max <= min)
            {
                min -= 1;
                max += 1;
            }
            return new Range(min, max);
        }

        /// <summary>
        /// Y軸(強度)の範囲：0から最大強度まで
        /// </summary>
        internal Range GetYR()
        {
            float max = 0;
            for (int i = 0; i < values.Count; i++)
            {
                if (max < values[i].Y) max = values[i].Y;
            }
            // With no positive intensity (no peaks, or all of them at zero), the range falls back
            // to 0 to 100.
            if (max <= 0)
            {
                return new Range(0, 100);
            }
            return new Range(0, max);
        }

        /// <summary>
        /// X軸の単位での範囲(m/zなのでGetXRと同じ)
        /// </summary>
        internal Range GetXU()
        {
            Range xR = GetXR();
            return new Range(xR.Min, xR.Max);
        }
    }
}
