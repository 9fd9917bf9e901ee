/*
 * Groups the display state of the chart panels in one object: for level 1, one list of
 * PanelGroupStatus and one BpcTicMenuStatus; for level 2, a list of PanelGroupStatus lists and a
 * list of BpcTicMenuStatus. The constructor fills every property with an empty list or a new menu
 * state, so callers can add entries without null checks.
 */
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    class GraphViewStatus
    {
        /// <summary>
        /// Tree level of the node whose graphs are shown (compared with GraphView.TreeNodeLevel):
        /// none selected, a result file or raw data (level 0 is treated the same), an added analysis.
        /// </summary>
        internal enum GRAPH_VIEW_LEVEL
        {
            GraphNotSelect = -1,
            MsOneGraphSelect = 1,
            MsNGraphSelect = 2
        }

        private List<PanelGroupStatus>                graphStatusL1;
        /// <summary>
        /// Nested list: each inner list plays the role that GraphStatusL1 plays for level 1.
        /// </summary>
        private List<List<PanelGroupStatus>>          arrGraphStatusL2;
        private BpcTicMenuStatus                      bpcTicMenuStatusL1;
        private List<BpcTicMenuStatus>                arrBpcTicMenuStatusL2;

        public List<PanelGroupStatus>               GraphStatusL1          { get { return graphStatusL1;}         set { graphStatusL1 = value;}}
        public List<List<PanelGroupStatus>>         ArrGraphStatusL2       { get { return arrGraphStatusL2;}      set { arrGraphStatusL2 = value;}}
        public BpcTicMenuStatus                     BpcTicMenuStatusL1     { get { return bpcTicMenuStatusL1;}    set { bpcTicMenuStatusL1 = value;}}
        public List<BpcTicMenuStatus>               ArrBpcTicMenuStatusL2  { get { return arrBpcTicMenuStatusL2;} set { arrBpcTicMenuStatusL2 = value;}}

        public GraphViewStatus()
        {
            GraphStatusL1           = new List<PanelGroupStatus>();
            ArrGraphStatusL2        = new List<List<PanelGroupStatus>>();
            BpcTicMenuStatusL1      = new BpcTicMenuStatus();
            ArrBpcTicMenuStatusL2   = new List<BpcTicMenuStatus>();
        }
    }
}
