/*
 * An analysis start condition with the single parameter "min": analysis starts only when the m/z
 * span of the peaks in use is at least min. The parameter is written and read as invariant-culture
 * text through SetParameter and GetValue, and any other name raises UnknownParameterException.
 * Copy returns a new condition with the same min.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// 使用ピークのm/z範囲で解析開始を判定するクラスです。
    /// </summary>
    class MzRangeAnalysisStartCondition : IAnalysisStartCondition
    {
        internal const string PARAM_MIN = "min";

        private float min;

        public string Name
        {
            get { return "mzRangeAnalysisStartCondition"; }
        }

        internal float Min
        {
            get { return min; }
            set { min = value; }
        }

        public List<string> GetParameterNames()
        {
            return new List<string>() { PARAM_MIN };
        }

        public void SetParameter(string name, string value)
        {
            if (name == PARAM_MIN)
            {
                // Parses with '.' as the decimal sign whatever the current culture; text that is
                // not a number makes float.Parse throw.
                min = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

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
        /// 使用ピークの最小m/zから最大m/zまでの幅が下限値以上ならば解析を開始します。
        /// </summary>
        public bool Meet(Peaks peaks)
        {
            // Only the peaks in use count, e.g. peaks in use from 300 to 900 span 600, which meets
            // a min of 500.
            return peaks.GetMaxUseMz() - peaks.GetMinUseMz() >= min;
        }

        public IAnalysisStartCondition Copy()
        {
            // Only min is carried over, which is this condition's whole state.
            return new MzRangeAnalysisStartCondition() { Min = this.min };
        }
    }
}
