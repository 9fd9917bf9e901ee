/*
 * Turns a list of m/z peak search hits into a chromatogram series for the BpcTic graph base class.
 * Each hit becomes one point, placed at its scan's retention time with the intensity of its first
 * matched peak. GetValues, GetColors and GetPolarities walk peakSearchResults in the same order
 * and return one entry per hit, so index i in each list describes the same point. The axis ranges
 * come from the same list, and the query is read only to label the m/z range in the information
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Go.Renlemex.Glyfin.Model;
using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class SelectMS : BpcTic
    {
        /// <summary>
        /// Hits shown on the graph; every per-point list and both axis ranges are built from it,
        /// and its order sets the point order.
        /// </summary>
        private List<PeakSearchResult> peakSearchResults;
        /// <summary>
        /// The result of search peaks with specified m/z range.
        /// </summary>
        internal List<PeakSearchResult> PeakSearchResults
        {
            get { return peakSearchResults; }
            set { peakSearchResults = value; }
        }

        /// <summary>
        /// Source of the FromMz and ToMz bounds printed by GetInformations.
        /// </summary>
        private SelectMSQuery selectMSQuery;

        /// <summary>
        /// Stores the hit list and query for the overrides below; the other arguments go to BpcTic.
        /// </summary>
        internal SelectMS(MsData data, Scan scan, Analysis analysis, int msLevels, Boolean isTic,
            int indexOfThisLevel, int usePolarity, AnalysisConfig userDefaultConfig, List<PeakSearchResult> peakSearchResults, SelectMSQuery selectMSQuery)
            : base(data, scan, analysis, msLevels, true, indexOfThisLevel, usePolarity, userDefaultConfig)
        {
            this.peakSearchResults = peakSearchResults;
            this.selectMSQuery = selectMSQuery;

        }

        internal override List<Tuple> GetValues()
        {
            List<Tuple> values = new List<Tuple>();
            //Set retention time and intensity for each peak to Tuple.
            for (int i = 0; i < peakSearchResults.Count; i++)
            {
                PeakSearchResult ps = peakSearchResults[i];
                // PeakNums is treated as 1-based, so subtracting 1 gives the array index:
                // PeakNums[0] = 3 reads Intensity[2]. Only the first matched peak of a hit is
                // plotted.
                values.Add(new Tuple(ps.Scan.RetentionTime, ps.Scan.Peaks.Intensity[ps.PeakNums[0] - 1]));
            }
            return values;
        }
        internal override List<Color> GetColors()
        {
            List<Color> result = new List<Color>();

            for (int i = 0; i < peakSearchResults.Count; i++)
            {
                PeakSearchResult ps = peakSearchResults[i];
                // The colour comes from the group root of the hit's scan, looked up in the
                // analysis by that root's scan number.
                Scan scan = ps.Scan.GetGroupRoot();
                if (analysis != null && scan != null)
                {
                    Result r = analysis.GetResult(scan.Num);
                    if (r != null && r.ScanGroupInfo != null)
                    {
                        IdentifiedType identifiedType = r.ScanGroupInfo.IdentifiedType;
                        // Each listed identification type maps to its colour in
                        // userDefaultConfig.IdentifiedPeaks. An unlisted type, a missing result or
                        // group info, or a null analysis or root all fall back to black, so every
                        // hit gets exactly one colour.
                        if (identifiedType == IdentifiedType.AllLevel)
                        {
                            result.Add(userDefaultConfig.IdentifiedPeaks.AllLevelColor);
                        }
                        else if (identifiedType == IdentifiedType.Continuity)
                        {
                            result.Add(userDefaultConfig.IdentifiedPeaks.ContinuityColor);
                        }
                        else if (identifiedType == IdentifiedType.Discontinuity)
                        {
                            result.Add(userDefaultConfig.IdentifiedPeaks.DiscontinuityColor);
                        }
                        else if(identifiedType == IdentifiedType.Fix)
                        {
                            result.Add(userDefaultConfig.IdentifiedPeaks.FixColor);
                        }
                        else
                        {
                            result.Add(System.Drawing.Color.Black);
                        }
                    }
                    else
                    {
                        result.Add(System.Drawing.Color.Black);
                    }
                }
                else
                {
                    result.Add(System.Drawing.Color.Black);
                }
            }
            return result;

        }
        //get polarity informations from matched MS peak
        internal override List<string> GetPolarities()
        {
            List<string> polarities = new List<string>();
            for (int i = 0; i < peakSearchResults.Count; i++)
            {
                PeakSearchResult ps = peakSearchResults[i];
                Scan scan = ps.Scan;
                // Null and empty polarities both come back as empty strings, so callers never
                // receive null entries.
                if (scan.Polarity == null || scan.Polarity == "")
                {
                    polarities.Add("");
                }
                else
                {
                    polarities.Add(scan.Polarity);
                }
            }
            return polarities;
        }

        internal override List<String> GetInformations()
        {
            List<String> infos = new List<string>();
            //title is SelectMS
            String title = "SelectMS";
            infos.Add(title);
            //range is the range of m/z to select
            String range =  "Range: [" + selectMSQuery.FromMz.ToString() + "-" + selectMSQuery.ToMz.ToString() + "]m/z";
            infos.Add(range);

            return infos;
        }

        internal override String GetXLabel()
        {
            return "Time(min)";
        }

        internal override Range GetXR()
        {
            // The upper bound is the retention time of the last hit, so the list is expected in
            // retention-time order. An empty list gives index -1, and the List indexer throws.
            PeakSearchResult ps = peakSearchResults[peakSearchResults.Count - 1];
            return new Range(0, ps.Scan.RetentionTime);
        }

        internal override Range GetYR()
        {
            // The Y range always starts at zero, and an empty list yields 0 to 0.
            float maxIntensity = 0;
            foreach (PeakSearchResult ps in peakSearchResults)
            {
                // Uses the same first-peak intensity as GetValues, so the maximum matches the
                // plotted points.
                float value = ps.Scan.Peaks.Intensity[ps.PeakNums[0] - 1];
                if (maxIntensity < value)
                {
                    maxIntensity = value;
                }
            }
            return new Range(0, maxIntensity);
        }

        internal override Range GetXU()
        {
            // Scales both ends of GetXR by DataSelector.UNIT_SEC_TO_MIN to match the minute label
            // from GetXLabel; GetXR is evaluated once per bound.
            return new Range(GetXR().Min * DataSelector.UNIT_SEC_TO_MIN, GetXR().Max * DataSelector.UNIT_SEC_TO_MIN);
        }
    }
}
