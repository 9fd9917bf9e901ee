/*
 * Ties one BpcTic graph to its panels: OneGraph holds an id, the selected Scan and the user's
 * default AnalysisConfig, and BpcTicOneGraph adds the BpcTic data, its BpcTicCoords and a
 * BpcTicPanelGroup. The constructor that takes parameters creates the panel group and links it
 * back to this graph, and Set relies on that link when it hands over the BpcTic and coordinates it
 * builds. Each Set call picks a scan, rebuilds both objects and passes them to the group.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Jp.Go.Renlemex.Glyfin.Control;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class OneGraph
    {
        protected AnalysisConfig userDefaultConfig;  //ユーザー定義のAnalysisConfig保存用

        internal int IdOneGraph
        {
            get { return this.idOneGraph; }
            set { this.idOneGraph = value; }
        }

        /// <summary>
        /// id
        /// </summary>
        private int idOneGraph;

        protected Scan selectedScan;
        internal Scan SelectedScan
        {
            get { return this.selectedScan; }
            set { this.selectedScan = value; }
        }



    }

    class BpcTicOneGraph : OneGraph
    {
        protected BpcTic bpcTic;  //グラフ（のようなもの）の実体
        protected BpcTicPanelGroup bpcTicPanelGroup;
        protected BpcTicCoords bpcTicCoords;

        internal BpcTic GetBpcTic()
        {
            return this.bpcTic;
        }

        /// <summary>
        /// Process.Start()でリストアするさい、handlerによりコンストラクタにGraphViewとmsLevelを入力しないため、
        /// このコンストラクタを作成した
        /// </summary>
        internal BpcTicOneGraph()
        {

        }

        internal BpcTicOneGraph(GraphView graphView, int msLevel, AnalysisConfig userDefaultConfig)
        {
            this.userDefaultConfig = userDefaultConfig;

            // GetPanelId is virtual, so a derived class's override chooses both the panel id and
            // IdOneGraph; this class returns 0 for any msLevel.
            bpcTicPanelGroup = new BpcTicPanelGroup(graphView, GetPanelId(msLevel));
            bpcTicPanelGroup.BpcTicOneGraph = this;
            this.IdOneGraph = GetPanelId(msLevel);
        }

        internal virtual void Set(MsData data, Analysis analysis,
            bool isTic, int msLevel,
            int indexOfMsLevel1, int usePolarity, List<MonosaccharideType> monosaccharideTypes,
            GraphViewSettings graphViewSettings)
        {
            List<Scan> scans = DataSelector.GetScans(data, msLevel, indexOfMsLevel1);
            // Cleared first so that a null or empty scan list leaves selectedScan null rather than
            // the scan from an earlier Set; otherwise scans[0] is used.
            this.selectedScan = null;
            if (scans != null && scans.Count > 0)
            {
                this.selectedScan = scans[0];
            }
            List<Monosaccharide> monosaccharidesTemp = null;
            List<int> colorTemp = null;
            int scanIndex = DataSelector.GetScanIndex(data, msLevel, selectedScan);
            this.bpcTic = new BpcTic(data, selectedScan, analysis, msLevel, isTic, scanIndex, usePolarity, userDefaultConfig);

            this.bpcTicCoords = new BpcTicCoords(bpcTic, monosaccharidesTemp, colorTemp, graphViewSettings, userDefaultConfig);

            // Needs bpcTicPanelGroup, which the constructor with parameters assigns; after the
            // empty constructor it stays null unless something else sets it.
            this.bpcTicPanelGroup.SetSpecific(this.bpcTic, this.bpcTicCoords);
        }

        internal virtual BpcTicPanelGroup GetBpcTicPanelGroup()
        {
            return this.bpcTicPanelGroup;
        }

        internal virtual int GetPanelId(int msLevel)
        {
            return 0;
        }
    }
}
