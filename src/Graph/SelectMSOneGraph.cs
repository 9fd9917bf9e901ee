/*
 * Builds one SelectMS graph for an MS level. The constructor creates the panel group, links it
 * back to this graph and fetches the SelectMSQuery from the GraphView. Each Set picks the first
 * scan for the given level-1 index, builds a SelectMS series and its SelectMSCoords, and passes
 * both to the panel group. The Set variants differ only in where the query and peak search results
 * come from: the analysis's GraphViewInfo, the caller's arguments, or the query captured at
 * construction.
 */
using System;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class SelectMSOneGraph : BpcTicOneGraph
    {
        private SelectMSQuery selectMSQuery;

        internal SelectMSOneGraph(GraphView graphView, int msLevel, AnalysisConfig userDefaultConfig)
        {
            this.userDefaultConfig = userDefaultConfig;
            // The same panel id, derived from msLevel, names both the panel group and this graph.
            this.bpcTicPanelGroup = new SelectMSPanelGroup(graphView, this.GetPanelId(msLevel));
            this.bpcTicPanelGroup.BpcTicOneGraph = this;
            this.IdOneGraph = this.GetPanelId(msLevel);

            selectMSQuery = graphView.GetSelectMSQuery();

        }
        internal override void Set(MsData data, Analysis analysis, bool isTic, int msLevel, int indexOfMsLevel1, int usePolarity,
            List<MonosaccharideType> monosaccharideTypes, GraphViewSettings graphViewSettings)
        {
            // analysis and its GraphViewInfo must be non-null here, since the query and peak
            // search results are read from them.
            Set(data, analysis, isTic, msLevel, indexOfMsLevel1, usePolarity, monosaccharideTypes, graphViewSettings, analysis.GraphViewInfo.SelectMSQuery, analysis.GraphViewInfo.PeakSearchResults);
        }

        internal virtual void Set(MsData data, Analysis analysis, bool isTic, int msLevel,
            int indexOfMsLevel1, int usePolarity, List<MonosaccharideType> monosaccharideTypes, GraphViewSettings graphViewSettings, SelectMSQuery query, List<PeakSearchResult> peakSearchResults)
        {
            List<Scan> scans = DataSelector.GetScans(data, msLevel, indexOfMsLevel1);

            this.selectedScan = null;

            if (scans != null && scans.Count > 0)
            {
                // With no scans, selectedScan stays null and is still passed to GetScanIndex and
                // SelectMS.
                this.selectedScan = scans[0];//先頭のものにする。
            }


            // Both lists are passed to SelectMSCoords as null, so monosaccharideTypes does not
            // reach the coordinates.
            List<Monosaccharide> monosaccharides = null;
            List<Int32> numOfBand = null; ;
            int scanIndex = DataSelector.GetScanIndex(data, msLevel, this.selectedScan);
            this.bpcTic = new SelectMS(data, this.selectedScan,
                analysis, msLevel, isTic,
                scanIndex,
                usePolarity, userDefaultConfig, peakSearchResults, query);
            this.bpcTicCoords = new SelectMSCoords(this.bpcTic, monosaccharides, numOfBand, graphViewSettings, userDefaultConfig);

            // Runs after both bpcTic and bpcTicCoords are assigned, so the panel group gets the
            // pair built in this call.
            this.bpcTicPanelGroup.SetSpecific(this.bpcTic, this.bpcTicCoords);
        }
        internal virtual void Set(MsData data, Analysis analysis, bool isTic, int msLevel,
            int indexOfMsLevel1, int usePolarity, List<MonosaccharideType> monosaccharideTypes, GraphViewSettings graphViewSettings, List<PeakSearchResult> peakSearchResults)

        {
            List<Scan> scans = DataSelector.GetScans(data, msLevel, indexOfMsLevel1);

            this.selectedScan = null;

            if (scans != null && scans.Count > 0)
            {
                this.selectedScan = scans[0];//先頭のものにする。
            }


            List<Monosaccharide> monosaccharides = null;
            List<Int32> numOfBand = null; ;
            int scanIndex = DataSelector.GetScanIndex(data, msLevel, this.selectedScan);
            this.bpcTic = new SelectMS(data, this.selectedScan,
                analysis, msLevel, isTic,
                scanIndex,
                usePolarity, userDefaultConfig, peakSearchResults, selectMSQuery);
            this.bpcTicCoords = new SelectMSCoords(this.bpcTic, monosaccharides, numOfBand, graphViewSettings, userDefaultConfig);

            this.bpcTicPanelGroup.SetSpecific(this.bpcTic, this.bpcTicCoords);
        }
    }
}
