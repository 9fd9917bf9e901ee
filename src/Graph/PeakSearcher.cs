/*
 * Runs a SelectMSQuery against an MsData. For each enabled MS level it asks MsData for peaks in
 * the query's m/z range, filtered by polarity. It merges the per-level results into one list
 * ordered by scan number.
 */
using System;
using System.Collections.Generic;

using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    internal class PeakSearcher
    {
        internal PeakSearcher()
        {
        }

        internal List<PeakSearchResult> execute(MsData msData, SelectMSQuery query)
        {
            List<PeakSearchResult> peakSearchResult = new List<PeakSearchResult>();
            List<PeakSearchResult> peakSearchResultTmp;
            // Flag index 0 stands for MS level 1, hence msLevel + 1; polarity 0 searches "+", 1
            // searches "-", and any other value searches without a polarity filter.
            for (int msLevel = 0; msLevel < query.MsLevels.Count; msLevel++)
            {
                if (query.MsLevels[msLevel] > 0)
                {
                    if (query.Polarity == 0)
                    {
                        peakSearchResultTmp = msData.SearchPeak(query.FromMz, query.ToMz, msLevel + 1, "+");
                    }
                    else if (query.Polarity == 1)
                    {
                        peakSearchResultTmp = msData.SearchPeak(query.FromMz, query.ToMz, msLevel + 1, "-");
                    }
                    else
                    {
                        peakSearchResultTmp = msData.SearchPeak(query.FromMz, query.ToMz, msLevel + 1);
                    }
                    // Each level's results go to the front, so before sorting the higher levels
                    // come first; List.Sort is not stable, so results that share a scan number
                    // have no fixed order.
                    peakSearchResult.InsertRange(0, peakSearchResultTmp);

                }
            }

            peakSearchResult.Sort((x, y) =>
                x.Scan.Num - y.Scan.Num);
            return peakSearchResult;
        }
    }
}
