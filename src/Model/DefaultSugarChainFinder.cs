/*
 * Finds sugar chains as runs of use peaks in which each successive m/z gap matches a
 * monosaccharide mass divided by the charge, within a tolerance. Find builds a per-call context
 * holding the use-peak sequence and a used-flag array, then starts a recursive search from each
 * unused start position. The recursion returns every path of matching steps, and chains shorter
 * than the minimum length are dropped. Parameters are read and written by name as
 * invariant-culture strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class DefaultSugarChainFinder : ISugarChainFinder
    {
        #region property
        private MonosaccharideTypeList monosaccharideTypeList;
        private float tolerance;
        private int minLength;

        public string Name
        {
            get { return "defaultSugarChainFinder"; }
        }

        public MonosaccharideTypeList MonosaccharideTypeList
        {
            get { return monosaccharideTypeList; }
            set { monosaccharideTypeList = value; }
        }

        internal const string PARAM_TOLERANCE = "tolerance";

        internal float Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        internal const string PARAM_MIN_LENGTH = "minLength";

        internal int MinLength
        {
            get { return minLength; }
            set { minLength = value; }
        }

        #endregion

        #region Constructor

        internal DefaultSugarChainFinder()
        {

        }

        internal DefaultSugarChainFinder(float tolerance, int minLength)
        {
            this.tolerance = tolerance;
            this.minLength = minLength;
        }
        #endregion

        #region method


        public List<string> GetParameterNames()
        {
            return new List<string>()
            {
                PARAM_TOLERANCE,
                PARAM_MIN_LENGTH
            };
        }

        public void SetParameter(string name, string value)
        {
            if (name == PARAM_TOLERANCE)
            {
                // Tolerance is parsed with the invariant culture, so "0.5" parses the same
                // everywhere, while minLength uses the current culture; unknown names throw
                // UnknownParameterException.
                this.tolerance = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (name == PARAM_MIN_LENGTH)
            {
                this.minLength = int.Parse(value);
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        public string GetValue(string name)
        {
            if (name == PARAM_TOLERANCE)
            {
                return this.tolerance.ToString(CultureInfo.InvariantCulture);
            }
            else if (name == PARAM_MIN_LENGTH)
            {
                return this.minLength.ToString();
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        public List<SugarChain> Find(Peaks peaks, float charge)
        {
            DefaultSugarChainFinderContext context = new DefaultSugarChainFinderContext(peaks);
            // This is the largest gap worth checking: for a largest type m/z of 291, charge 2 and
            // tolerance 0.5, it is 291 / 2 + 0.5 = 146.
            context.LimitMz = this.monosaccharideTypeList.GetMaxMz() / charge + this.tolerance;
            context.Charge = charge;

            List<SugarChain> ret = new List<SugarChain>();

            // A start needs at least minLength peaks after it; with 10 use peaks and minLength 3,
            // starts 0 to 6 are tried.
            int limit = context.PeakIndexes.Count - this.minLength;
            for (int i = 0;i < limit;++i)
            {
                // Positions already used by an earlier chain are not restarted, so a chain is
                // reported only from its earliest start, though the recursion itself may still
                // pass through used peaks.
                if (context.Used[i])
                {
                    continue;
                }
                List<SugarChain> found = Find(context, i);
                foreach (SugarChain sugarChain in found)
                {
                    // Each monosaccharide is one step between two peaks, so a chain of minLength
                    // steps spans minLength + 1 peaks.
                    if (sugarChain.Monosaccharides.Count < this.minLength)
                    {
                        continue;
                    }
                    ret.Add(sugarChain);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns all chains starting at curr. For each later peak whose gap matches a type, it
        /// either makes a one-step chain or puts that step in front of every chain found from that
        /// peak, so branching matches multiply the results.
        /// </summary>
        List<SugarChain> Find(DefaultSugarChainFinderContext context, int curr)
        {
            List<SugarChain> ret = new List<SugarChain>();
            for (int next = curr + 1;next < context.PeakIndexes.Count;++next)
            {
                float diff = context.GetMzAt(next) - context.GetMzAt(curr);
                // The break relies on m/z rising along the use-peak sequence, so that no later
                // peak can have a smaller gap.
                if (diff > context.LimitMz)
                {
                    break;
                }
                MonosaccharideType type = this.FindMonosaccharide(diff, context.Charge);
                if (type != null)
                {
                    List<SugarChain> nexts = Find(context, next);
                    if (nexts.Count == 0)
                    {
                        SugarChain next0 = new SugarChain();
                        next0.Charge = context.Charge;
                        next0.AddMonosaccharide(context.CreateMonosaccharide(curr, next, type));
                        ret.Add(next0);
                    }
                    else
                    {
                        foreach (SugarChain next1 in nexts)
                        {
                            SugarChain sugarChain = new SugarChain();
                            sugarChain.Charge = context.Charge;
                            sugarChain.AddMonosaccharide(context.CreateMonosaccharide(curr, next, type));
                            sugarChain.Concatenate(next1);
                            ret.Add(sugarChain);
                        }
                    }
                    // Both positions are marked after the recursion, so both ends of every matched
                    // step block later outer starts.
                    context.Used[curr] = true;
                    context.Used[next] = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first type in list order whose window contains diff, with both bounds
        /// included; for type m/z 162, charge 2 and tolerance 0.5, the window is 80.5 to 81.5.
        /// Overlapping windows go to the earlier type, and no match gives null.
        /// </summary>
        MonosaccharideType FindMonosaccharide(float diff, float charge)
        {
            float det;
            float det2;
            foreach (MonosaccharideType type in this.monosaccharideTypeList.Types)
            {
                det = type.Mz / charge - this.tolerance;
                det2 = type.Mz / charge + this.tolerance;
                if (diff >= det && diff <= det2)
                {
                    return type;
                }
            }
            return null;
        }

        public ISugarChainFinder Copy()
        {
            DefaultSugarChainFinder ret = new DefaultSugarChainFinder();
            ret.Tolerance = this.tolerance;
            ret.MinLength = this.minLength;
            return ret;
        }
        #endregion

        #region class
        class DefaultSugarChainFinderContext
        {
            internal Peaks Peaks;
            internal List<int> PeakIndexes;
            /// <summary>
            /// There is one flag per use-peak position, not one per raw peak index.
            /// </summary>
            internal bool[] Used;
            internal float LimitMz;
            internal float Charge;

            internal DefaultSugarChainFinderContext(Peaks peaks)
            {
                this.Peaks = peaks;
                this.PeakIndexes = this.Peaks.CreateUsePeakIndexes();
                this.Used = new bool[this.PeakIndexes.Count];
            }

            internal float GetMzAt(int seqNo)
            {
                return this.Peaks.Mz[this.PeakIndexes[seqNo]];
            }

            internal Monosaccharide CreateMonosaccharide(int srcSeqNo, int dstSeqNo, MonosaccharideType type)
            {
                // Peak positions are stored plus one, so peak index 0 becomes 1 in the
                // Monosaccharide.
                int srcIndex = this.PeakIndexes[srcSeqNo] + 1;
                int dstIndex = this.PeakIndexes[dstSeqNo] + 1;
                return new Monosaccharide(srcIndex, dstIndex, type, this.Charge);
            }
        }
        #endregion
    }
}
