/*
 * Lets analysis start only when the count of peaks that Peaks reports as in use lies in an
 * inclusive min to max range. Both bounds can be read and set as strings by parameter name, so
 * they can be edited generically. Copy gives an independent condition with the same bounds.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class PeakCountAnalysisStartCondition : IAnalysisStartCondition
    {
        internal const string PARAM_MIN = "min";
        internal const string PARAM_MAX = "max";

        private int min;
        private int max;

        public string Name
        {
            get
            {
                return "peakCountAnalysisStartCondition";
            }
        }

        internal int Min
        {
            get
            {
                return min;
            }
            set
            {
                min = value;
            }
        }

        internal int Max
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
            }
        }

        /// <summary>
        /// Both bounds start at 0, so until they are set only a count of zero meets the condition.
        /// </summary>
        internal PeakCountAnalysisStartCondition()
        {
        }

        internal PeakCountAnalysisStartCondition(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        public List<string> GetParameterNames()
        {
            return new List<string>(){ PARAM_MIN, PARAM_MAX };
        }

        /// <summary>
        /// int.Parse throws on non-numeric text and leaves the bound unchanged. A name other than
        /// "min" or "max" throws UnknownParameterException.
        /// </summary>
        public void SetParameter(string name, string value)
        {
            if(name == PARAM_MIN)
            {
                this.min = int.Parse(value);
            }
            else if(name == PARAM_MAX)
            {
                this.max = int.Parse(value);
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        public string GetValue(string name)
        {
            if(name == PARAM_MIN)
            {
                return "" + min;
            }
            else if(name == PARAM_MAX)
            {
                return "" + max;
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        /// <summary>
        /// Both ends are inclusive. With min 3 and max 10, counts of 3 and 10 pass, while 2 and 11
        /// fail. If min is greater than max, no count passes.
        /// </summary>
        public bool Meet(Peaks peaks)
        {
            int num = peaks.CountUsePeaks();
            return num >= this.min && num <= this.max;
        }

        public IAnalysisStartCondition Copy()
        {
            return new PeakCountAnalysisStartCondition(){ Min = this.min, Max = this.max };
        }
    }
}
