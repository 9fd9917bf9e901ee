/*
 * Thins the use peaks by grouping neighbours that sit close in m/z and keeping only the most
 * intense peak of each group. Filter walks the current use-peak sequence through a context.
 * PopulateCurrPeaks collects one group and returns where the next group begins, SelectMaxPeak
 * picks that group's winner, and the winners replace the use peaks on the Peaks object. Width and
 * the candidate limit are read and written by name as strings, with width in the invariant
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class DefaultUsePeakFilter : IUsePeakFilter
    {
        #region property
        internal const string PARAM_WIDTH = "width";

        public string Name
        {
            get { return "defaultUsePeakFilter"; }
        }

        internal float Width
        {
            get { return width; }
            set { width = value; }
        }
        #endregion

        #region field
        float width;
        int maxCandidates;

        #endregion

        #region property
        internal const string PARAM_MAX_CANDIDATES = "maxCandidates";

        internal int MaxCandidates
        {
            get { return maxCandidates; }
            set { maxCandidates = value; }
        }
        #endregion

        #region Constructor
        internal DefaultUsePeakFilter()
        {

        }

        internal DefaultUsePeakFilter(float width, int maxCandidates)
        {
            this.width = width;
            this.maxCandidates = maxCandidates;
        }
        #endregion

        #region method
        public List<string> GetParameterNames()
        {
            return new List<string>()
            {
                PARAM_WIDTH,
                PARAM_MAX_CANDIDATES
            };
        }

        /// <summary>
        /// Unknown names throw UnknownParameterException, and a malformed number fails in the
        /// parse.
        /// </summary>
        public void SetParameter(string name, string value)
        {
            if (name == PARAM_WIDTH)
            {
                width = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (name == PARAM_MAX_CANDIDATES)
            {
                maxCandidates = int.Parse(value);
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        public string GetValue(string name)
        {
            if (name == PARAM_WIDTH)
            {
                return width.ToString(CultureInfo.InvariantCulture);
            }
            else if (name == PARAM_MAX_CANDIDATES)
            {
                return maxCandidates.ToString();
            }
            else
            {
                throw new UnknownParameterException(name);
            }
        }

        public void Filter(Peaks peaks)
        {
            List<int> usePeaks = new List<int>();
            DefaultUsePeakFilterContext context = new DefaultUsePeakFilterContext(peaks);

            int curr = 0;
            // Each pass consumes at least one peak, so the loop ends; no use peaks gives an empty
            // selection.
            while(curr < context.Size)
            {
                curr = context.PopulateCurrPeaks(curr, width, maxCandidates);
                usePeaks.Add(context.SelectMaxPeak());
            }

            peaks.SetUsePeaks(usePeaks);
        }
            
        public IUsePeakFilter Copy()
        {
            DefaultUsePeakFilter ret = new DefaultUsePeakFilter();
            ret.Width = this.width;
            // Both settings are copied, one through the property and one through the field.
            ret.maxCandidates = this.maxCandidates;
            return ret;
        }
        #endregion

        #region class
        class DefaultUsePeakFilterContext
        {
            internal Peaks Peaks;
            internal List<int> PeakIndexes;
            internal int Size;

            internal List<int> CurrPeaks;

            internal DefaultUsePeakFilterContext(Peaks peaks)
            {
                Peaks = peaks;
                PeakIndexes = Peaks.CreateUsePeakIndexes();
                Size = PeakIndexes.Count;

                CurrPeaks = new List<int>();
            }

            /// <summary>
            /// A group always holds its first peak and grows while each gap to the previous member
            /// is at most width, so gaps chain: with width 0.3, peaks at 100.0, 100.2 and 100.4
            /// group together though they span 0.4. The loop caps a group at maxCandidates + 2
            /// peaks, and the second peak is added before that check, so any maxCandidates below 1
            /// still allows two peaks. Returns the position of the first peak not taken.
            /// </summary>
            internal int PopulateCurrPeaks(int curr, float width, int maxCandidates)
            {
                CurrPeaks.Clear();
                int now = PeakIndexes[curr];
                CurrPeaks.Add(now);
                ++curr;
                if (curr < Size)
                {
                    int next = PeakIndexes[curr];
                    if (Peaks.Mz[next] - Peaks.Mz[now] <= width)
                    {
                        CurrPeaks.Add(next);
                        ++curr;
                        now = next;
                        while (curr < Size && CurrPeaks.Count < maxCandidates + 2)
                        {
                            next = PeakIndexes[curr];
                            if (Peaks.Mz[next] - Peaks.Mz[now] <= width)
                            {
                                CurrPeaks.Add(next);
                                ++curr;
                                now = next;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                return curr;
            }

            /// <summary>
            /// Returns a raw peak index, not a position in the use-peak sequence; on equal
            /// intensity the earlier peak is kept because the comparison is strict.
            /// </summary>
            internal int SelectMaxPeak()
            {
                int ret = -1;
                foreach (int p in CurrPeaks)
                {
                    if (ret == -1 || Peaks.Intensity[ret] < Peaks.Intensity[p])
                    {
                        ret = p; 
                    }
                }
                return ret;
            }
        }
        #endregion
    }
}
