/*
 * Decides whether a set of sugar chains may be kept by checking the peaks their monosaccharides
 * use against a threshold set as a percentage of the strongest peak. The single parameter "min" is
 * listed, set and read by name through GetParameterNames, SetParameter and GetValue, so it can be
 * driven from stored parameter text. Meet runs the test, and Copy gives an independent condition
 * with the same threshold.
 */
using System.Collections.Generic;
using System.Globalization;

using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// 切り落として良いかどうかを判定するために, 強度を使用します
    /// </summary>
    internal class IntensityResultAdoptCondition : IResultAdoptCondition, IAnalysisProcedureElement
    {
        internal const string PARAM_MIN = "min";
        
        /// <summary>
        /// Percentage of the strongest peak's intensity, so 5 means five percent; the default
        /// constructor leaves it at 0.
        /// </summary>
        private float min;

        public string Name
        {
            get
            {
                return "intensityResultAdoptCondition";
            }
        }

        internal float Min
        {
            get
            {
                return min;
            }
            set
            {
                this.min = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal IntensityResultAdoptCondition()
        {
        }

        internal IntensityResultAdoptCondition(float min)
        {
            this.min = min;
        }

        public List<string> GetParameterNames()
        {
            List<string> names = new List<string>();
            names.Add(PARAM_MIN);
            return names;
        }

        public void SetParameter(string name, string value)
        {
            if (name == PARAM_MIN)
            {
                // float.Parse throws on text that is not a number, so a bad value stops the
                // parameter from being set and min keeps its previous value.
                this.min = float.Parse(value, CultureInfo.InvariantCulture);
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

        public bool Meet(List<SugarChain> sugarChains, Peaks peaks)
        {
            float maxIntensity = peaks.GetMaxIntensity();
            // With no intensity at all the chains are always rejected; otherwise a border of 0
            // would accept every chain.
            if (maxIntensity == 0)
            {
                return false;
            }

            // For example min 5 and a strongest peak of 2000 give a border of 5 * 2000 / 100 =
            // 100.
            float border = min*maxIntensity / 100;

            foreach (SugarChain sugarChain in sugarChains)
            {
                foreach (Monosaccharide monosaccharide in sugarChain.Monosaccharides)
                {
                    // Peak numbers are 1-based, hence the -1; the first source or destination peak
                    // at or above the border accepts the whole set, and an empty chain list falls
                    // through to false.
                    if (peaks.Intensity[monosaccharide.SrcPeakNum - 1] >= border)
                    {
                        return true;
                    }
                    if (peaks.Intensity[monosaccharide.DstPeakNum - 1] >= border)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public IResultAdoptCondition Copy()
        {
            // Only min exists as state, so copying it makes the copy fully independent of this
            // instance.
            IResultAdoptCondition copy = new IntensityResultAdoptCondition();
            ((IntensityResultAdoptCondition)copy).Min = this.min;
            return copy;
        }
    }
}
