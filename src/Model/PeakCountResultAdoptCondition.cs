/*
 * Decides whether an identification result is adopted by counting the distinct peak numbers used
 * by all its sugar chains and checking that this count lies in an inclusive min to max range. The
 * bounds come from the constructor, the properties or SetParameter under the names "min" and
 * "max", and GetValue returns them as decimal text. Any other parameter name throws
 * UnknownParameterException. Copy returns a separate instance with the same bounds.
 */
using System.Collections.Generic;
using System.Collections;
namespace Jp.Go.Renlemex.Glyfin.Model {
    /// <summary>
    /// 結果に含まれるピーク数の最小最大値ふるい
    /// </summary>
    internal class PeakCountResultAdoptCondition : IResultAdoptCondition {
        /// <summary>
        /// 最小個数を指定する{@value}
        /// </summary>
        internal const string PARAM_MIN = "min";
        /// <summary>
        /// 最大個数を指定する{@value}
        /// </summary>
        internal const string PARAM_MAX = "max";

        /// <summary>
        /// 最小値
        /// </summary>
        private int min;
        /// <summary>
        /// 最大値
        /// </summary>
        private int max;
        
        /// <summary>
        /// 名称フィールど
        /// </summary>
        public string Name {
            // Returns the same fixed string on every instance.
            get { return "peakCountResultAdoptCondition"; }
        }
        /// <summary>
        /// 最小値
        /// </summary>
        internal int Min {
            get { return min; }
            set { min = value; }
        }
        /// <summary>
        /// 最大値
        /// </summary>
        internal int Max {
            get { return max; }
            set { max = value; }
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        internal PeakCountResultAdoptCondition() {}
        /// <summary>
        /// 最小値と最大値を指定するコンストラクタ
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        internal PeakCountResultAdoptCondition(int min, int max) {
            this.min = min;
            this.max = max;
        }
        /// <summary>
        /// {@link IAnalysisProcedureElement#GetParameterNames()}の実装
        /// </summary>
        /// <returns>最小個数、最大個数</returns> 
        public List<string> GetParameterNames() {
            // Returns a new list on each call, always in the order min, max.
            return new List<string>() { PARAM_MIN, PARAM_MAX };
        }
        /// <summary>
        /// {@link IAnalysisProcedureElement#SetParameter(String, String)}の実装。
        /// {@value PARAM_MIN}は最小値、
        /// {@value PARAM_MAX}は最大値を意味する。
        /// </summary>
        /// <param>name {@value PARAM_MIN}または{@link #PARAM_MAX}</param>
        /// <param>value 絞込みに使用する上限/下限値となる数</param> 
        public void SetParameter(string name, string value) {
            // Names are matched exactly and with case. int.Parse throws FormatException or
            // OverflowException on bad text, and the stored bound is then left unchanged.
            if (name == PARAM_MIN) {
                min = int.Parse(value);
            } else if (name == PARAM_MAX) {
                max = int.Parse(value);
            } else {
                throw new UnknownParameterException(name);
            }
        }
        
        /// <summary> 
        /// {@link IAnalysisProcedureElement#GetValue(String)の実装}。
        /// {@value PARAM_MIN}は{@link #SetParameter(String, String)}で指定した最小値。
        /// {@value PARAM_MAX}は{@link #SetParameter(String, String)}で指定した最大値。
        /// </summary> 
        /// <param name="name">{@value PARAM_MIN}または{@value PARAM_MAX}。{@value PARAM_MIN}は最小値。、{@value PARAM_MAX}は最大値。</param>
        /// <returns></returns>
        public string GetValue(string name) {
            if (name == PARAM_MIN) {
                // Formats the bound as decimal text, e.g. 3 gives "3".
                return "" + min;
            }else if (name == PARAM_MAX) {
                return "" + max;
            }else {
                throw new UnknownParameterException(name);
            }
        }
        /// <summary>
        /// {@link IResultAdoptCondition#Meet(List, Peaks)}の実装。
        /// <code>sugarChains</code>に含まれるピークの種類数をカウントし、
        /// <code>sugarChains</code>に含まれるピークの種類数が {@link #GetValue(String) GetValue(PARAM_MIN)}
        /// 以上{@link #GetValue(String) GetValue(PARAM_MAX)}以下の場合{@link #Meet(List, Peaks) Meet(...)}は<code>true</code>、
        /// 範囲外の場合<code>false</code>を返す。  
        /// </summary>
        /// <param name="sugarChains"></param>
        /// <param name="peaks"></param>
        /// <returns></returns>
        public bool Meet(List<SugarChain> sugarChains, Peaks peaks) {
            int num = CountPeaks(sugarChains);
            // Both bounds are inclusive. Example: with min 3 and max 10, chains spanning peaks 1→2
            // and 2→5 use the peaks {1, 2, 5}, so the count is 3 and the result is true. If min is
            // greater than max, the result is always false.
            return (((num >= min) && (num <= max)));
        }

        
        /// <summary>
        /// SugarChainリストに含まれるピークの種類数を返す
        /// </summary>
        /// <param name="sugarChains"></param>
        /// <returns></returns>
        internal int CountPeaks(List<SugarChain> sugarChains) {

            // The Hashtable serves only as a set of keys. Both ends of each gap are added, and a
            // peak shared by several gaps or chains counts once. An empty list gives 0.
            Hashtable temp = new Hashtable();
            foreach(SugarChain chain in sugarChains) {
                foreach(Monosaccharide m in chain.Monosaccharides) {
                    if (!temp.ContainsKey(m.SrcPeakNum))
                        temp.Add(m.SrcPeakNum, "");
                    if (!temp.ContainsKey(m.DstPeakNum))
                        temp.Add(m.DstPeakNum, "");
                }
            }

            return temp.Keys.Count;
        }

        public IResultAdoptCondition Copy() {
            // The new instance holds its own copies of the two int bounds, so changing one
            // instance leaves the other unchanged.
            return new PeakCountResultAdoptCondition() {
                Min = min, Max = max
            };
        }
    }
}
