/*
 * A result adoption condition that accepts a result only when the m/z span covered by the peaks
 * contributing to its sugar chains is at least the minimum. Meet calls GetMzRange, which takes the
 * lowest source peak number and the highest destination peak number across every monosaccharide
 * and subtracts their m/z values. The minimum is the single parameter "min", read and written as
 * text through SetParameter and GetValue. Copy carries it over to a new instance.
 */
using Jp.Go.Renlemex.Glyfin.Model;
using System.Collections.Generic;
using System.Globalization;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// m/z範囲での結果採用クラスです。
    /// </summary>
    internal class MzRangeResultAdoptCondition : IResultAdoptCondition
    {
        internal const string PARAM_MIN = "min";

        /// <summary>
        /// Lower bound of the accepted m/z span; it stays 0 when the parameterless constructor is
        /// used.
        /// </summary>
        private float min;

        /// <summary>
        /// パラメータ名を取得します。
        /// </summary>
        public string Name
        {
            get { return "mzRangeResultAdoptCondition"; }
        }

        /// <summary>
        /// m/z範囲下限値
        /// </summary>
        internal float Min
        {
            get { return min; }
            set { min = value; }
        }

        /// <summary>
        /// デフォルトのm/z範囲での結果採用クラスのインスタンを初期化します。
        /// </summary>
        internal MzRangeResultAdoptCondition()
        {
            // Do nothing.
        }

        /// <summary>
        /// m/z範囲での結果採用クラスのインスタンを初期化します。
        /// </summary>
        /// <param name="min">m/z範囲下限値</param>
        internal MzRangeResultAdoptCondition(float min)
        {
            this.min = min;
        }

        #region IResultAdoptCondition メンバ

        /// <summary>
        /// このクラスがサポートしているパラメータの名前の一覧を取得します。
        /// </summary>
        /// <returns>パラメータの名前の一覧。</returns>
        public List<string> GetParameterNames()
        {
            return new List<string>() { PARAM_MIN };
        }

        /// <summary>
        /// パラメータの値を設定します。
        /// </summary>
        /// <param name="name">パラメータの名前。</param>
        /// <param name="value">パラメータの値。</param>
        public void SetParameter(string name, string value)
        {
            if (name == PARAM_MIN)
            {
                // float.Parse throws on text that is not a number in the invariant culture's format,
                // leaving min unchanged.
                min = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        /// <summary>
        /// パラメータの値を取得します。
        /// </summary>
        /// <param name="name">パラメータの名前。</param>
        /// <returns>パラメータの値。</returns>
        public string GetValue(string name)
        {
            if (name == PARAM_MIN)
            {
                return min.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        /// <summary>
        /// 指定された個別情報がこの結果採用条件に適合するかどうかを判定します。
        /// </summary>
        /// <param name="sugarChains">糖鎖構造リスト。</param>
        /// <param name="peaks">スペクトルピークリスト。</param>
        /// <returns>trueならばこの結果採用条件に適合する。そうでなければfalse。</returns>
        public bool Meet(List<SugarChain> sugarChains, Peaks peaks)
        {
            float mzRange = this.GetMzRange(sugarChains, peaks);

            // Inclusive: a span exactly equal to min is accepted.
            return mzRange >= min;
        }

        /// <summary>
        ///  糖鎖構造に寄与するピークのmz範囲を取得します。
        /// </summary>
        /// <param name="sugarChains">糖鎖構造リスト。</param>
        /// <param name="peaks">スペクトルピークリスト。</param>
        /// <returns>mz範囲。</returns>
        internal float GetMzRange(List<SugarChain> sugarChains, Peaks peaks)
        {
            // Starts at int.MaxValue so the first monosaccharide always lowers it; dstPeakNum
            // starts at 0 so the first positive destination always raises it.
            int srcPeakNum = int.MaxValue;
            int dstPeakNum = 0;

            foreach (SugarChain sc in sugarChains)
            {
                foreach (Monosaccharide mo in sc.Monosaccharides)
                {
                    if (srcPeakNum > mo.SrcPeakNum)
                    {
                        srcPeakNum = mo.SrcPeakNum;
                    }
                    if (dstPeakNum < mo.DstPeakNum)
                    {
                        dstPeakNum = mo.DstPeakNum;
                    }
                }
            }

            // Peak numbers are treated as one-based, hence the -1 when indexing Mz. For example,
            // source peak 3 and destination peak 7 with Mz[2] = 500.2 and Mz[6] = 900.7 give
            // 400.5. When no monosaccharide has a destination peak number above 0, including when
            // the chain list is empty, the span is 0.
            return dstPeakNum > 0
                ? peaks.Mz[dstPeakNum - 1] - peaks.Mz[srcPeakNum - 1]
                : 0;
        }

        /// <summary>
        /// 既存のインスタンスのコピーを作成します。
        /// </summary>
        /// <returns>新しいインスタンス。</returns>
        public IResultAdoptCondition Copy()
        {
            // Built through the parameterless constructor and the Min setter, so min is the only
            // value that needs copying.
            return new MzRangeResultAdoptCondition()
            {
                // Copy each parameters.
                Min = this.min,
            };
        }

        #endregion
    }
}
