/*
 * Hosts the mass-spectrum graph window: one chromatogram panel on top (a BpcTicOneGraph, or a
 * SelectMSOneGraph listing peak search results when typeOfBPCTICGraph is 2) and one MsOneGraph per
 * MS level below it, stacked in a SplitContainerGroup. The shown scan is fixed by indexOfMsLevel1,
 * which picks the MS1 scan group, and by the static msLevelIndex path, which picks a child at each
 * deeper level. Navigation handlers change these two, then call SetScanNum, SetOneGraphs and
 * DrawAllGraphs in that order to refresh the scan number box, feed the graphs and repaint.
 * InitializeScanIndexes lists every path in the current group, so stepping inside a group and
 * jumping between groups can be combined. View state, panel heights and splitter fractions are
 * copied to and from the Analysis and AnaResult objects, and plots can be exported as PNG or
 * PostScript or copied as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Threading;

using Jp.Go.Renlemex.Glyfin.Graph;
using Jp.Go.Renlemex.Glyfin.Model;
using Jp.Go.Renlemex.Glyfin.Sample;

namespace Jp.Go.Renlemex.Glyfin
{
    /// <summary>
    /// Class that displays a MS graph view
    /// </summary>
    internal partial class GraphView : Form
    {
        /// <summary>
        /// GraphView interface required by GraphForm class
        /// </summary>
        public ContextMenuSetting ContextMenuSetting
        {
          get
          {
            return this.contextMenuSetting;
          }
          set
          {
            this.contextMenuSetting = value;
          }
        }

        /// <summary>
        /// Analysis result management file
        /// </summary>
        internal Glyfin.Model.AnalysisResult AnaResult { get; set; }

        /// <summary>
        /// Tree level for L1, L2, L3 = -1
        /// </summary>
        internal int TreeNodeLevel { get; set; }

        /// <summary>
        /// Index of tree node level 2
        /// </summary>
        internal int IndexOfTreeNodeLevel2 { get; set; }

        /// <summary>
        ///  Panel ID with focus
        /// </summary>
        public int FocusPanelId
        {
          get
          {
            return this.focusPanelId;
          }
          set
          {
            this.focusPanelId = value;
          }
        }
        
        /// <summary>
        /// Previous Panel ID with focus
        /// </summary>
        public int OldId
        {
          get
          {
            return this.oldId;
          }
          set
          {
            this.oldId = value;
          }
        }

        /// <summary>
        /// One entry per split panel (maxMsLevel + 2, filled with zeros in CreateGraphView);
        /// SetNotMinimizedGraphSameSize sums these and gives the total to the trailing panel after
        /// the last MS graph.
        /// </summary>
        internal List<int> SaveHeightMinimum { get; set; }

        /// <summary>
        /// Caches the height given to each non-minimized panel by SetNotMinimizedGraphSameSize;
        /// once an entry is above 0, later calls reuse it instead of recomputing an average. Index
        /// 0 is the chromatogram panel and index k the MS level k panel.
        /// </summary>
        internal List<int> SaveHeightNotMinimum { get; set; }

        /// <summary>
        /// Stays false while CreateGraphView builds and first shows the window, and is set to true
        /// only at its end.
        /// </summary>
        internal bool IsResize { get; set; }

        //-------------------------------------------------------------//
        // Internal Part
        //-------------------------------------------------------------//
        #region - Internal Programs -

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Layout mode handed to every new GraphViewSettings, both on creation and in
        /// UpdateGraphView.
        /// </summary>
        private string DEFAULT_GRAPHIC_MODE = GraphViewSettings.WUXGA;

        /// <summary>
        /// Index of graph default display level MS
        /// </summary>
        const int INITIAL_MSLEVEL = 1;

        /// <summary>
        /// Index of graph default display
        /// </summary>
        const int INITIAL_INDEX = 0;

        /// <summary>
        /// Starting polarity filter, passed later to DataSelector.IsEffective and to the graphs;
        /// the default button and UpdateGraphView restore it.
        /// </summary>
        const int INITIAL_USE_POLARITY = 2;

        /// <summary>
        /// Position of the shown MS1 scan group among the MS1 scans; in select-MS mode SetScanNum
        /// derives it from the selected peak.
        /// </summary>
        private int indexOfMsLevel1 = INITIAL_INDEX;

        /// <summary>
        /// MS level the chromatogram panel is built for and at which SetScanNum reads the shown
        /// scan number.
        /// </summary>
        private int specifiedMsLevel = INITIAL_MSLEVEL;

        private int usePolarity = INITIAL_USE_POLARITY;

        /// <summary>
        /// True only while SetGraphViewInfo copies stored values into this form; SaveGraphViewInfo
        /// returns early during that span.
        /// </summary>
        private bool flagSetting = false;

        /// <summary>
        /// constructor
        /// </summary>
        internal GraphView()
        {
            // focusPanelId and oldId start at -1, which matches no panel index (0 is the
            // chromatogram, 1 and up the MS levels), so DrawAllGraphs draws no panel as focused
            // until one is chosen.
            InitializeComponent();
            this.Width = GraphViewSettings.WIDTH;
            this.Height = GraphViewSettings.HEIGHT;
            this.msHeights = new List<int>();
            bpcTicHeight = 0;
            focusPanelId = -1;
            this.oldId = -1;
            typeOfBPCTICGraph = 0;
            this.SaveHeightMinimum = new List<int>();
            this.SaveHeightNotMinimum = new List<int>();
            this.IsResize = false;
        }
        
        internal Analysis Analysis
        {
            get { return this.analysis; }
            set { this.analysis = value; }
        }
        
        internal MsData MsData
        {
            get { return this.data; }
            set { this.data = value; }
        }
        
        internal int IndexOfMsLevel1
        {
            get { return indexOfMsLevel1; }
            set { indexOfMsLevel1 = value; }
        }

        internal int MaxMsLevel
        {
            get { return this.maxMsLevel; }
            set { this.maxMsLevel = value; }
        }

        internal int SpecifiedMsLevel
        {
            get { return this.specifiedMsLevel; }
            set { this.specifiedMsLevel = value; }
        }

        internal int UsePolarity
        {
            get { return this.usePolarity; }
            set { this.usePolarity = value; }
        }

        internal AnalysisConfig UserDefaultConfig
        {
            get { return this.userDefaultConfig; }
            set { this.userDefaultConfig = value; }
        }

        internal string ImageMagickPath
        {
            get { return this.imageMagickPath; }
            set { this.imageMagickPath = value; }
        }

        internal void SetBPCTICGraphHeight(int height)
        {
            this.bpcTicHeight = height;
        }
        /// <summary>
        /// Chromatogram panel height restored from stored view info; 0 means none, and
        /// SetNotMinimizedGraphSameSize then uses the average height instead.
        /// </summary>
        private int bpcTicHeight;
        internal int GetBPCTICGraphHeight()
        {
            return this.bpcTicHeight;
        }

        internal void SetMSGraphsHeight(List<int> heights)
        {
            this.msHeights = heights;
        }
        /// <summary>
        /// Stored MS panel heights, one per level starting at level 1; used only when the count
        /// equals the number of MS graphs.
        /// </summary>
        private List<int> msHeights;
        internal List<int> GetMSGraphsHeight()
        {
            return this.msHeights;
        }

        internal void SetTypeOfBPCTICGraph(int type)
        {
            this.typeOfBPCTICGraph = type;
        }
        /// <summary>
        /// Value 2 selects select-MS mode, where the top panel is a SelectMSOneGraph over
        /// PeakSearchResults and navigation moves between peaks; any other value builds a
        /// BpcTicOneGraph.
        /// </summary>
        private int typeOfBPCTICGraph;
        internal int GetTypeOfBPCTICGraph()
        {
            return this.typeOfBPCTICGraph;
        }

        #endregion

        //-------------------------------------------------------------//
        // External Part
        //-------------------------------------------------------------//
        #region - External Programs -

        //-----------------------From Sample
        internal void CreateGraphView(Form parent, AnalysisEntry analysisEntry, AnalysisConfig userDefaultConfig)
        {
            // Leaves analysis and monosaccharideTypes unset, so SetTitle gets an empty analysis
            // name and the graphs are set without analysis data.
            this.userDefaultConfig = userDefaultConfig;
            this.data = analysisEntry.MsData;
            this.analysisEntry = analysisEntry;

            this.CreateGraphView(parent);
        }

        //-----------------------From Sample
        internal void CreateGraphView(Form parent, Analysis ana, MsData msdata, AnalysisEntry analysisEntry, AnalysisConfig userDefaultConfig)
        {
            // SetGraphViewInfo runs before the shared CreateGraphView so the stored chromatogram
            // type, polarity, group index and window and panel sizes are in place when the graphs
            // are built.
            this.userDefaultConfig = userDefaultConfig;
            this.data = msdata;
            this.analysis = ana;
            this.monosaccharideTypes = DataSelector.GetMonosaccharideTypes(this.analysis);
            this.analysisEntry = analysisEntry;

            SetGraphViewInfo();

            this.CreateGraphView(parent);
        }

        //----------------------From Tree
        internal void CreateGraphView(Form parent, MsData msData, AnalysisEntry analysisEntry, AnalysisConfig userDefaultConfig)
        {
            this.userDefaultConfig = userDefaultConfig;
            this.data = msData;
            this.analysisEntry = analysisEntry;

            this.CreateGraphView(parent);
        }

        //----------------------From Tree
        internal void CreateGraphView(Form parent, Analysis ana, MsData msdata, AnalysisEntry analysisEntry, AnalysisConfig userDefaultConfig, List<PeakSearchResult> peakSearchResults, SelectMSQuery query)
        {
            // AnaResult must already be set because SelectMSPanelGroupStatus is cleared on it.
            // PeakSearchResults are stored before SetGraphViewInfo, which restores select-MS mode
            // only when that list is non-empty; when stored info exists, SetGraphViewInfo also
            // overwrites the polarity taken from the query.
            this.userDefaultConfig = userDefaultConfig;
            this.data = msdata;
            this.analysis = ana;
            this.monosaccharideTypes = DataSelector.GetMonosaccharideTypes(this.analysis);
            this.analysisEntry = analysisEntry;
            this.analysis.GraphViewInfo.PeakSearchResults = peakSearchResults;
            this.analysis.GraphViewInfo.SelectMSQuery = query;
            this.UsePolarity = query.Polarity;
            this.AnaResult.SelectMSPanelGroupStatus = null;

            SetGraphViewInfo();

            this.CreateGraphView(parent);
        }

        /// <summary>
        /// Getter method for SplitContainerGroup
        /// </summary>
        /// <returns>SplitContainerGroup</returns>
        internal SplitContainerGroup SplitContainerGroup
        {
          get
          {
            return this.splitContainerGroup;
          }
          set
          {
            this.splitContainerGroup = value;
          }
        }

        internal List<BpcTicOneGraph> BpcTicOneGraphs
        {
          get
          {
            return this.bpcTicOneGraphs;
          }
          set
          {
            this.bpcTicOneGraphs = value;
          }
        }

        internal List<MsOneGraph> MSOneGraphs
        {
          get
          {
            return this.msOneGraphs;
          }
          set
          {
            this.msOneGraphs = value;
          }
        }

        #endregion

        //-------------------------------------------------------------//
        // Private data
        //-------------------------------------------------------------//
        #region - Private Method -

        private AnalysisConfig userDefaultConfig;

        private MsData data;

        private Analysis analysis;

        private List<Color> bpcTicColors;

        private List<MonosaccharideType> monosaccharideTypes;

        private GraphViewSettings graphViewSettings;

        private SplitContainerGroup splitContainerGroup;

        private List<BpcTicOneGraph> bpcTicOneGraphs;

        private List<MsOneGraph> msOneGraphs;

        private int focusPanelId;

        private int oldId;

        private string imageMagickPath;

        private ContextMenuSetting contextMenuSetting;
        
        /// <summary>
        /// Static, so one path list is shared by every GraphView instance and by the static
        /// GetCurrentScan. Layout: element 0 is 0 when the current MS1 group has a branch (a scan
        /// with more than one child) and -1 otherwise, element 1 holds 0 for the MS1 root, and
        /// element k (k ≥ 2) is the child index chosen at MS level k, or -1 below the end of the
        /// path.
        /// </summary>
        private static List<int> msLevelIndex;

        /// <summary>
        /// Copies of every msLevelIndex path in the current MS1 group, in stepping order, built by
        /// InitializeScanIndexes.
        /// </summary>
        private List<List<int>> msLevelIndexList;

        /// <summary>
        /// Positions in msLevelIndexList of paths holding at least one assigned scan; selection
        /// navigation steps only among these.
        /// </summary>
        private List<int> assignedLevelIndex;

        /// <summary>
        /// The path last passed to the graphs by SetOneGraphs; GraphView_Activated puts it back
        /// into the shared msLevelIndex.
        /// </summary>
        private List<int> shownMsLevelIndex;

        private int maxMsLevel;
        
        /// <summary>
        /// Number of the shown scan, or -1 when none is found; mirrored as text in
        /// toolStripTextBoxScanNum.
        /// </summary>
        private int scanNum;

        private AnalysisEntry analysisEntry;

        /// <summary>
        /// Create GraphView
        /// </summary>
        /// <param name="parent"></param>
        private void CreateGraphView(Form parent)
        {
            /*** graph view ***/
            this.KeyUp += new KeyEventHandler(OnKeyUp);
            // Activated restores this window's path when another window has changed the shared
            // msLevelIndex.
            this.Activated += new EventHandler(GraphView_Activated);
            this.bpcTicColors = DataSelector.GetBpcTicColors(this.data, INITIAL_MSLEVEL, this.analysis, this.userDefaultConfig);
            this.maxMsLevel = this.data.GetMaxMsLevel();
            this.graphViewSettings = new GraphViewSettings(DEFAULT_GRAPHIC_MODE);
            // Panel layout: index 0 is the chromatogram, 1 to maxMsLevel are the MS levels, and
            // maxMsLevel + 1 is a trailing panel. For maxMsLevel 3 that is five panels.
            this.splitContainerGroup = new SplitContainerGroup(this.maxMsLevel + 2);
            this.panel1.Controls.Add(this.splitContainerGroup.GetRoot());

            // Gives both height caches one zero per panel, matching the maxMsLevel + 2 panels
            // above.
            for (int i = 0; i < (maxMsLevel + 2); i++)
            {
                SaveHeightMinimum.Add(0);
                SaveHeightNotMinimum.Add(0);
            }

            // SetBpcTicMenuStatus runs after SetScanNum and before CreateOneGraphs, so a menu
            // state stored in AnaResult for this tree node replaces the type, polarity and level
            // set earlier by SetGraphViewInfo before any graph is built.
            SetScanNum();

            SetBpcTicMenuStatus();

            // Each pass replaces the contextMenuSetting field, and the descending order leaves it
            // on the panel 0 setting. CreateOneGraphs reads GetSelMsLevel and SetOneGraphs reads
            // GetSelIsTic from that one.
            for (int i = this.maxMsLevel; i >= 0; --i )
            {
              contextMenuSetting = new ContextMenuSetting(this.splitContainerGroup.Panels[i], maxMsLevel, this, i);
              contextMenuSetting.PanelGroupId = i;
            }
            // The parent is cast to Sample.Sample, so any other parent form type throws
            // InvalidCastException here.
            ImageMagickPath=((Sample.Sample)parent).Properties.ImageMagickPath;

            /*** Graph contents ***/
            CreateOneGraphs();
            // Graphs must exist before SetOneGraphs feeds them data, and their minimize state is
            // needed before SetNotMinimizedGraphSameSize sizes the panels.
            SetOneGraphs();
            SetNotMinimizedGraphSameSize();
            
            // Allows 26 pixels for each graph entry, the null placeholder at msOneGraphs[0]
            // included, plus the top offset. With maxMsLevel 3 that is 26 × (1 + 4) = 130 pixels
            // plus GetTop().
            this.MinimumSize = new Size(this.graphViewSettings.GetMinSize().Width, 26 * (this.bpcTicOneGraphs.Count + this.msOneGraphs.Count) + this.graphViewSettings.GetTop());
            //Render
            DrawAllGraphs(this.BpcTicOneGraphs, this.MSOneGraphs);
            SetTitle(analysisEntry.RawDataName, analysis == null ? "" : analysis.Name);
            this.MdiParent = parent;
            
            this.WindowState = this.WindowState;
            this.Show();
            this.Update();

            // Set only once the window has been shown and painted.
            this.IsResize = true;
        }
        
        //-----------------------From Sample, From Tree
        private void SetTitle(string rawDataPath, string analyzeName)
        {
            // Appends to the current title, so each call adds another bracket. An empty name or
            // "analysis0" gives "GraphView [run1.raw]"; any other name shows the raw file with a
            // .gly extension, as "GraphView [run1.gly : a1]".
            this.Text =
                (((analyzeName == null) || (analyzeName.Length == 0))
                    ? String.Format("{0} [{1}]", this.Text, Path.GetFileName(rawDataPath))
                    : (analyzeName == "analysis0")
                        ? String.Format("{0} [{1}]", this.Text, Path.GetFileName(rawDataPath))
                        : String.Format("{0} [{1} : {2}]", this.Text, Path.GetFileName(Path.ChangeExtension(rawDataPath, "gly")), analyzeName)
                );
        }

        //-----------------------From Sample
        private void UpdateGraphView(Analysis ana)
        {
            // Reloads monosaccharide types for the new analysis before the graphs are rebuilt with
            // them.
            this.analysis = ana;
            this.monosaccharideTypes = DataSelector.GetMonosaccharideTypes(this.analysis);
            this.UpdateGraphView();
        }

        //----------------------From Tree
        private void UpdateGraphView()
        {
            // Rebuilds settings and the split container group, resets the MS level, group index
            // and polarity to their initial values, then repeats the create path's menu setup,
            // graph creation, sizing and drawing.
            this.maxMsLevel = this.data.GetMaxMsLevel();
            this.graphViewSettings = new GraphViewSettings(DEFAULT_GRAPHIC_MODE);
            this.splitContainerGroup = new SplitContainerGroup(this.maxMsLevel + 1);

            this.specifiedMsLevel = INITIAL_MSLEVEL;
            this.indexOfMsLevel1 = INITIAL_INDEX;
            this.usePolarity = INITIAL_USE_POLARITY;

            SetScanNum();
            
            for (int i = this.maxMsLevel; i >= 0; --i)
            {
              contextMenuSetting = new ContextMenuSetting(this.splitContainerGroup.Panels[i], maxMsLevel, this, i);
              contextMenuSetting.PanelGroupId = i;
            }

            CreateOneGraphs();
            SetOneGraphs();
            SetNotMinimizedGraphSameSize();

            //Render
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
            SetTitle(analysisEntry.RawDataName, analysis == null ? "" : analysis.Name);
            this.Show();
            this.Update();
        }

        /// <summary>
        /// Updates scanNum and the number box for the current view. In select-MS mode the number
        /// comes from the MS1 ancestor of the selected peak's scan, and indexOfMsLevel1 is set to
        /// that ancestor's group; otherwise the number is that of the scan on the current path at
        /// specifiedMsLevel. Either way the state is then copied to the analysis.
        /// </summary>
        internal void SetScanNum()
        {
          if (this.typeOfBPCTICGraph == 2)
          {
            // The selected peak index must be within PeakSearchResults here.
            Scan scan = this.analysis.GraphViewInfo.PeakSearchResults[this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex].Scan;
            if (scan.Parent != null)
            {
              // Climbs until the scan's parent is at MS level 1. For an MS3 peak: the MS3 scan's
              // parent is MS2, so it climbs to the MS2 scan, whose parent is MS1, and stops; that
              // MS1 parent gives scanNum and the group index.
              for (; scan.Parent != null; scan = scan.Parent)
                if (scan.Parent.MsLevel == 1)
                  break;

              this.scanNum = scan.Parent.Num;
              this.indexOfMsLevel1 = DataSelector.GetScanIndex(this.data, 1, scan.Parent);
            }
            else
            {
              this.scanNum = scan.Num;
              this.indexOfMsLevel1 = DataSelector.GetScanIndex(this.data, 1, scan);
            }

            this.toolStripTextBoxScanNum.Text = this.scanNum.ToString();
          }
          else
          {
            // This check only decides whether the group has scans at the chosen level; when it has
            // none, the box shows "-" and scanNum is -1.
            List<Scan> tmpScans = DataSelector.GetScans(this.data, this.specifiedMsLevel, this.indexOfMsLevel1);
            if ((tmpScans != null) && (tmpScans.Count > 0))
            {
              // GetCurrentScan walks down from the group's MS1 root, so the level 1 list is
              // fetched again; a path that ends above specifiedMsLevel yields null and "-".
              tmpScans = DataSelector.GetScans(this.data, 1, this.indexOfMsLevel1);
              Scan scan = GetCurrentScan(tmpScans, specifiedMsLevel);
              this.toolStripTextBoxScanNum.Text = (scan == null) ? "-" : scan.Num.ToString();
              this.scanNum = (scan == null) ? -1 : scan.Num;
            }
            else
            {
                this.toolStripTextBoxScanNum.Text = "-";
                this.scanNum = -1;
            }
          }

          // Copies type, polarity, group index and MS level to the analysis after every scan
          // change.
          SaveGraphViewInfo_Sub();
        }

        #endregion        
        
        #region - Methods for updating GraphView - 
        
        /// <summary>
        /// Getter method for maximum MS level of the plot
        /// </summary>
        internal int GetMaxMsLevel()
        {
            return maxMsLevel;
        }

        /// <summary>
        /// Getter method for SplitContainerGroup
        /// </summary>
        internal SplitContainerGroup GetSplitContainerGroup()
        {
            return this.splitContainerGroup;
        }

        /// <summary>
        /// Getter method for graph type
        /// </summary>
        internal GraphViewSettings GetSettings()
        {
            return this.graphViewSettings;
        }

        /// <summary>
        /// In select-MS mode index is a peak position and becomes the selected peak; otherwise
        /// DataSelector.GetIndexOfMsLevel1 maps it to an MS1 group index using the current MS
        /// level.
        /// </summary>
        internal void UpdateIndex(int index)
        {
          if (this.typeOfBPCTICGraph == 2)
          {
            this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = index;
          }
          else
          {
            this.indexOfMsLevel1 = DataSelector.GetIndexOfMsLevel1(data, specifiedMsLevel, index);
          }

          SetScanNum();
          // Paths are rebuilt for the new group and the first one is selected.
          this.InitializeScanIndexes();
          if (this.typeOfBPCTICGraph == 2)
          {
            //クリックしたピークのスキャンまで進める
            Scan scan = this.analysis.GraphViewInfo.PeakSearchResults[index].Scan;
            // Steps forward through the group's paths until the scan at the peak's MS level on the
            // current path is that peak's scan, or until NextScanIndex(1) returns 0 at the last
            // path.
            while ((GetCurrentScan(DataSelector.GetScans(this.data, 1, this.indexOfMsLevel1), scan.MsLevel) != scan) && (this.NextScanIndex(1) != 0))
              ;
          }

          SetOneGraphs();
          DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        internal void UpdateMsLevel(int msLevel)
        {
            // Restores this window's path first, then changes the level; SetScanNum must follow
            // the change so the number box shows the scan at the new level.
            this.GraphView_Activated(null, null);
            specifiedMsLevel = msLevel;

            SetScanNum();

            //graph update
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        /// <summary>
        /// Same order as UpdateMsLevel: restore the path, change the polarity filter, refresh the
        /// number, then set and redraw all graphs.
        /// </summary>
        internal void UpdateUsePolarity(int usePolarity)
        {
            this.GraphView_Activated(null, null);
            this.usePolarity = usePolarity;

            SetScanNum();

            //graph update
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        /// <summary>
        /// Changes type, level and polarity together but keeps the existing top graph object;
        /// CreateBpcTic replaces that object instead.
        /// </summary>
        internal void UpdateBpcTic(int type, int msLevel, int polarity)
        {
            this.GraphView_Activated(null, null);
            this.typeOfBPCTICGraph = type;
            this.specifiedMsLevel = msLevel;
            this.usePolarity = polarity;

            SetScanNum();

            //graph update
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        /// <summary>
        /// Switches to select-MS mode with a new result list and selects its first peak, so the
        /// list must have at least one entry for SetScanNum. Paths are rebuilt for the group that
        /// peak belongs to.
        /// </summary>
        internal void UpdateSelectMS(SelectMSQuery query, List<PeakSearchResult> selectMSResult)
        {
            this.typeOfBPCTICGraph = 2;
            this.analysis.GraphViewInfo.SelectMSQuery = query;
            this.analysis.GraphViewInfo.PeakSearchResults = selectMSResult;
            this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = 0;
            this.AnaResult.SelectMSPanelGroupStatus = null;

            SetScanNum();
            this.InitializeScanIndexes();

            //graph update
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        /// <summary>
        /// Same state changes as UpdateSelectMS, but the top graph is replaced by a
        /// SelectMSOneGraph before the graphs are set and drawn.
        /// </summary>
        internal void CreateSelectMS(SelectMSQuery query, List<PeakSearchResult> selectMSResult)
        {
            this.typeOfBPCTICGraph = 2;
            this.analysis.GraphViewInfo.SelectMSQuery = query;
            this.analysis.GraphViewInfo.PeakSearchResults = selectMSResult;
            this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = 0;
            this.AnaResult.SelectMSPanelGroupStatus = null;

            SetScanNum();
            this.InitializeScanIndexes();

            //Graph update
            this.bpcTicOneGraphs.RemoveAt(0);
            // The list holds one chromatogram graph, so removing index 0 and appending puts the
            // replacement back at index 0, where SetOneGraphs and DrawAllGraphs look for it.
            this.bpcTicOneGraphs.Add(new SelectMSOneGraph(this, 0, userDefaultConfig));
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
            this.Show();
            this.Update();
        }

        /// <summary>
        /// Returns from select-MS mode to a chromatogram by replacing the top graph with a new
        /// BpcTicOneGraph built for the MS level chosen in the panel 0 menu.
        /// </summary>
        internal void CreateBpcTic(int type, int msLevel, int polarity)
        {
            this.GraphView_Activated(null, null);
            this.typeOfBPCTICGraph = type;
            this.specifiedMsLevel = msLevel;
            this.usePolarity = polarity;

            SetScanNum();

            //Graph update
            this.bpcTicOneGraphs.RemoveAt(0);
              // The MS level comes from contextMenuSetting, which the constructor loops leave on
              // panel 0.
              this.bpcTicOneGraphs.Add(new BpcTicOneGraph(this, this.contextMenuSetting.GetSelMsLevel(), userDefaultConfig));
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
            this.Show();
            this.Update();
        }

        /// <summary>
        /// Sizes the panels. The trailing panel gets the summed SaveHeightMinimum heights; unless
        /// saved splitter fractions are applied, every non-minimized panel then gets its cached
        /// height, a stored height, or the average of the current non-minimized heights.
        /// </summary>
        internal void SetNotMinimizedGraphSameSize()
        {
            // Sum of SaveHeightMinimum entries; in the code shown these stay 0, so the trailing
            // panel is set to 0 and the final step below runs.
            int height = 0;
            for (int i = 0; i < this.SaveHeightMinimum.Count; i++)
            {
                height += this.SaveHeightMinimum[i];
            }
            this.splitContainerGroup.SetPanelHeight(height, this.maxMsLevel + 1);
            
            int sumHeight = 0;
            int num = 0;
            for (int i = 0; i < this.bpcTicOneGraphs.Count; i++)
            {
                if (this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().GetIsMinimizeMode() == false)
                {
                    sumHeight += this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().GetHeight();
                    num++;
                }
            }
            for (int i = 1; i < this.msOneGraphs.Count; i++)
            {
                if (this.msOneGraphs[i].GetMSPanelGroup().GetIsMinimizeMode() == false)
                {
                    sumHeight += this.msOneGraphs[i].GetMSPanelGroup().GetHeight();
                    num++;
                }
            }
            // Average minus one pixel over non-minimized panels: heights 300 and 200 give 500 / 2
            // - 1 = 249. When all are minimized sumHeight is 0 and h is 0, so num is never 0 in
            // the division.
            int h = (sumHeight > 0) ? sumHeight / num - 1 : 0;

            // SetSplitContainerSize returns true only after applying a stored fraction to every
            // splitter; then the height loops are skipped.
            if (this.SetSplitContainerSize() == false)
            { 
            for (int i = 0; i < this.bpcTicOneGraphs.Count; i++)
            {
                if (this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().GetIsMinimizeMode() == false)
                {
                    // A cached height wins, so the first size chosen for a panel is kept on later
                    // calls.
                    if (SaveHeightNotMinimum[i] > 0)
                    {
                        this.splitContainerGroup.SetPanelHeight(SaveHeightNotMinimum[i], i);
                    }                       
                    else
                    {
                        // The chromatogram uses the stored bpcTicHeight when one was restored,
                        // otherwise the average, and caches the result.
                        if (this.bpcTicHeight != 0)
                        {
                            this.splitContainerGroup.SetPanelHeight(this.bpcTicHeight, i);
                            SaveHeightNotMinimum[i] = this.bpcTicHeight;
                        }
                        else
                        {
                            this.splitContainerGroup.SetPanelHeight(h, i);
                            SaveHeightNotMinimum[i] = h;
                        }
                    }
                }
            }
            for (int i = 1; i < this.msOneGraphs.Count; i++)
            {
                if (this.msOneGraphs[i].GetMSPanelGroup().GetIsMinimizeMode() == false)
                {
                    if (SaveHeightNotMinimum[i] > 0)
                    {
                        this.splitContainerGroup.SetPanelHeight(SaveHeightNotMinimum[i], i);
                    }
                    else
                    {
                        // Stored MS heights are used only when there is one per MS graph;
                        // msHeights[i - 1] belongs to level i because msOneGraphs[0] is a null
                        // placeholder.
                        if ((this.msHeights.Count == (this.msOneGraphs.Count - 1)) )
                        {
                            this.splitContainerGroup.SetPanelHeight(this.msHeights[i - 1], i);
                            SaveHeightNotMinimum[i] = this.msHeights[i - 1];
                        }
                        else
                        {
                            this.splitContainerGroup.SetPanelHeight(h, i);
                            SaveHeightNotMinimum[i] = h;
                        }
                    }
                }
            }
            }
            
            // With an empty trailing panel and the last MS graph visible, that graph takes over
            // the trailing panel's height so no blank space is left below it.
            if ((height == 0) && (!this.msOneGraphs[this.maxMsLevel].GetMSPanelGroup().GetIsMinimizeMode()))
              this.GetSplitContainerGroup().SetPanelHeight(this.GetSplitContainerGroup().GetPanelHeight(this.maxMsLevel) + this.GetSplitContainerGroup().GetPanelHeight(this.maxMsLevel + 1), this.maxMsLevel);
        }

        /// <summary>
        /// Clears minimize mode and calls each panel group's default-button handler, resizes the
        /// window, then gives every graph panel an equal share of panel1 and collapses the trailing
        /// panel.
        /// </summary>
        private void SetAllDefault()
        {
            for (int i = 0; i < this.bpcTicOneGraphs.Count; i++)
            {
                this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().SetIsMinimizeMode(false);
                this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().defaultButton_Click(null, null);
            }
            for (int i = 1; i < this.msOneGraphs.Count; i++)
            {
                this.msOneGraphs[i].GetMSPanelGroup().SetIsMinimizeMode(false);
                this.msOneGraphs[i].GetMSPanelGroup().defaultButton_Click(null, null);
            }
            // Uses the default height if the primary screen is taller than it, otherwise the
            // screen height, plus 2 pixels for each graph entry, the null MS placeholder included.
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height > GraphViewSettings.HEIGHT)
            {
                this.Size = new Size(GraphViewSettings.WIDTH, GraphViewSettings.HEIGHT + (this.bpcTicOneGraphs.Count + this.msOneGraphs.Count) * 2); 
            }
            else
            {
                this.Size = new Size(GraphViewSettings.WIDTH, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height + (this.bpcTicOneGraphs.Count + this.msOneGraphs.Count) * 2);
            }
             
            this.SetNotMinimizedGraphSameSize();
            // The divisor counts real panels: one chromatogram plus msOneGraphs.Count - 1 MS
            // graphs. With maxMsLevel 3 and panel1 720 pixels high, 1 + 4 - 1 = 4 panels of 180
            // pixels.
            int height = this.panel1.Height / (this.bpcTicOneGraphs.Count + this.msOneGraphs.Count - 1);
            for (int i = 0; i < this.bpcTicOneGraphs.Count; i++)
            {
                this.splitContainerGroup.SetPanelHeight(height, i);
            }
            for (int i = 1; i < this.msOneGraphs.Count; i++)
            {
                this.splitContainerGroup.SetPanelHeight(height, i);
            }
            // msOneGraphs.Count equals maxMsLevel + 1, the trailing panel's index.
            this.splitContainerGroup.SetPanelHeight(0, this.msOneGraphs.Count);
        }

        /// <summary>
        /// Retention time of the current group's MS1 scan, or -1 when the group has no scans.
        /// </summary>
        internal float GetSelectedRootScanRetentionTime()
        {
            List<Scan> aScan = DataSelector.GetScans(this.data, 1, this.indexOfMsLevel1);
            if ((aScan != null) && (aScan.Count > 0))
                return aScan[0].RetentionTime;
            else
                return -1f;
        }

        /// <summary>
        /// Reads the first scan of the group at specifiedMsLevel, not the one on the current path;
        /// -1 when there is none.
        /// </summary>
        internal float GetSelectedScanRetentionTime()
        {            
            List <Scan> aScan = DataSelector.GetScans(this.data, this.specifiedMsLevel, this.indexOfMsLevel1);
            if ((aScan != null) && (aScan.Count > 0))
                return aScan[0].RetentionTime;
            else
                return -1f;
        }

        /// <summary>
        /// Requires select-MS mode data: the selected peak index must lie within PeakSearchResults.
        /// </summary>
        internal float GetSelectedSelectMSScanRetentionTime()
        {            
            return this.analysis.GraphViewInfo.PeakSearchResults[this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex].Scan.RetentionTime;
        }

        internal int GetUsePolarity()
        {
            return this.usePolarity;
        }

        #endregion

        #region - Create graphs and Draw graphs - 

        /// <summary>
        /// Builds one chromatogram graph (select-MS or BPC/TIC by typeOfBPCTICGraph) and one MS
        /// graph per level, and resets the shared path to the layout described at msLevelIndex.
        /// </summary>
        private void CreateOneGraphs()
        {
            this.bpcTicOneGraphs = new List<BpcTicOneGraph>();
            this.msOneGraphs = new List<MsOneGraph>();
            msLevelIndex = new List<int>();
            if (this.typeOfBPCTICGraph == 2)
            {
                this.bpcTicOneGraphs.Add(new SelectMSOneGraph(this, 0, userDefaultConfig));
            }
            else
            {
                this.bpcTicOneGraphs.Add(new BpcTicOneGraph(this, this.contextMenuSetting.GetSelMsLevel(), this.userDefaultConfig));
            }
            // The null entry at 0 makes each MS graph's list index equal its MS level; every loop
            // over MS graphs starts at 1.
            this.msOneGraphs.Add(null);
            msLevelIndex.Add(-1);
            for (int i = 1; i < (this.maxMsLevel + 1); i++)
            {
                this.msOneGraphs.Add(new MsOneGraph(this, i, userDefaultConfig));
                msLevelIndex.Add(0);
            }
            // Fills msLevelIndexList for the current group and selects its first path.
            InitializeScanIndexes();
        }

        
        private void SetOneGraphs()
        {
            // Keeps a reference, not a copy; ManageMsLevelIndex copies msLevelIndex before
            // changing it, so this snapshot is not altered by later steps.
            this.shownMsLevelIndex = msLevelIndex;
            SetScanNum();//表示するスキャンの位置が決まってからの番号にする
            // The TIC or BPC choice comes from the panel 0 menu setting; MS graph i is given its
            // own level i with the same group, polarity and settings.
            this.bpcTicOneGraphs[0].Set(this.data, this.analysis, this.contextMenuSetting.GetSelIsTic(), this.specifiedMsLevel, this.indexOfMsLevel1, this.usePolarity, this.monosaccharideTypes, this.graphViewSettings);
            for (int i = 1; i < this.maxMsLevel + 1; i++)
                this.msOneGraphs[i].Set(this.data, this.analysis, i, this.indexOfMsLevel1, this.usePolarity, this.monosaccharideTypes, this.graphViewSettings);
        }

        /// <summary>
        /// Panels share one numbering, 0 for the chromatogram and the MS level for each MS graph,
        /// so the panel whose number equals focusPanelId is drawn as focused and -1 focuses none.
        /// </summary>
        private void DrawAllGraphs(List<BpcTicOneGraph> bpcTicOneGraphs, List<MsOneGraph> msOneGraphs)
        {
            for (int i = 0; i < bpcTicOneGraphs.Count; i++)
            {
                bool focus = false;
                if (i == this.focusPanelId)
                    focus = true;
                bpcTicOneGraphs[i].GetBpcTicPanelGroup().IsFocus = focus;
                bpcTicOneGraphs[i].GetBpcTicPanelGroup().Draw();
            }
            for (int i = 1; i < msOneGraphs.Count; i++)
            {
                bool focus = false;
                if (i == this.focusPanelId)
                    focus = true;
                msOneGraphs[i].GetMSPanelGroup().IsFocus = focus;
                // Selected assignments on each MS panel are cleared before every redraw.
                msOneGraphs[i].GetMSPanelGroup().ClearSelectAssign();
                msOneGraphs[i].GetMSPanelGroup().Draw();
            }
        }

        #endregion

        #region - Methods for next index acquiring and index updating - 

        internal bool IsChangeFocus { get; set; }

        /// <summary>
        /// IsChangeFocus is true only for the duration of this redraw.
        /// </summary>
        internal void ChangePanelFocus()
        {
          this.IsChangeFocus = true;
            this.DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
            this.IsChangeFocus = false;
        }

        /// <summary>
        /// First tries one path back inside the group; NextScanIndex returns 1 when that works, and
        /// the group stays. Only at the first path (flg 0) does it move to the previous group and
        /// land on its last path.
        /// </summary>
        private void toolStripButtonPreviousGroup_Click(object sender, EventArgs e)
        {
            this.GraphView_Activated(null, null);
            int groupID = -1;
            int flg = 0;
            // INITIAL_INDEX - 1 is -1, a step back by one path.
            flg = this.NextScanIndex(INITIAL_INDEX - 1);
            if (this.typeOfBPCTICGraph == 2)
            {
                if (flg == 0)
                {
                    // Walks the peak list backwards to the nearest peak whose MS1 root number
                    // differs from the one in the number box; with none, the current peak is kept
                    // and the same group is reloaded.
                    int tmpSelectMSPeakIndex = this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex;
                    Scan scan, tmpScan;
                    while (true)
                    {
                        tmpSelectMSPeakIndex--;
                        if (tmpSelectMSPeakIndex < 0)
                        {
                            tmpSelectMSPeakIndex = this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex;
                            break;
                        }
                        else
                        {
                            scan = this.analysis.GraphViewInfo.PeakSearchResults[tmpSelectMSPeakIndex].Scan;
                            while (scan.Parent != null)
                                scan = scan.Parent;
                            if (this.toolStripTextBoxScanNum.Text != (tmpScan = scan).Num.ToString())
                            {
                                break;
                            }
                        }
                    }
                    //アナライズ結果に保持しているカレントを設定
                    this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = tmpSelectMSPeakIndex;
                    //ここで次のグループに切り替え
                    groupID = tmpSelectMSPeakIndex;
                }
            }
            else
            {
                // Nearest earlier MS1 group with a matching polarity; -1 at the start ends the
                // handler with nothing changed.
                groupID = GetScanGroupID(this.indexOfMsLevel1, false);
                if ((flg == 0) && (groupID == -1))
                {
                    return;
                }
            }

            // In select-MS mode this stores a peak index, but SetScanNum below recomputes
            // indexOfMsLevel1 from the selected peak, so the order of these two steps matters.
            if (flg == 0)
            {
                this.indexOfMsLevel1 = groupID;
            }

            SetScanNum();
            if (flg == 0)
            {
                this.InitializeScanIndexes();
                // After a group change the new group's paths are rebuilt and the last one is
                // chosen, so going back continues from the end of the earlier group.
                this.NextScanIndex(9);
            }

            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        /// <summary>
        /// Like the previous-group handler, but steps only among paths with assigned scans and
        /// among groups holding identified scans.
        /// </summary>
        private void toolStripButtonPreviousSelection_Click(object sender, EventArgs e)
        {
            this.GraphView_Activated(null, null);
            int selectedMSPeakGroupIndex = -1;

            // Returns 1 when an earlier assigned path exists in this group; otherwise a group
            // change is needed.
            int flg = this.NextSelectedScanIndex(INITIAL_INDEX - 1);
            if (this.typeOfBPCTICGraph == 2)
            {
                selectedMSPeakGroupIndex = GetSelectMSIdentifiedID(false);
            }
            else
            {
                selectedMSPeakGroupIndex = GetIdentifiedID(this.indexOfMsLevel1, false);
            }

            // At the first assigned path with no earlier identified group, nothing is changed or
            // redrawn.
            if ((flg == 0) && (-1 == selectedMSPeakGroupIndex))
            {
            }
            else
            {
                if (this.typeOfBPCTICGraph == 2)
                {
                    if (flg == 0)
                    {
                        //アナライズ結果に保持しているカレントを設定
                        this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = selectedMSPeakGroupIndex;

                        // If the found peak's parent (or the scan itself when it has none) is the
                        // root already shown in the number box, a further search runs from the new
                        // selection so the view reaches a different group.
                        Scan scan = this.analysis.GraphViewInfo.PeakSearchResults[this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex].Scan;
                        if (scan.Parent != null)
                        {
                            if (this.toolStripTextBoxScanNum.Text == scan.Parent.Num.ToString())
                                selectedMSPeakGroupIndex = GetSelectMSIdentifiedID(false);//設定後のカレントから次のグループに切り替え
                        }
                        else
                        {
                            if (this.toolStripTextBoxScanNum.Text == scan.Num.ToString())
                                selectedMSPeakGroupIndex = GetSelectMSIdentifiedID(false);//設定後のカレントから次のグループに切り替え
                        }
                        if (-1 == selectedMSPeakGroupIndex)
                        {
                            return;
                        }

                        this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = selectedMSPeakGroupIndex;
                    }
                }

                if (flg == 0)
                {
                    // Outside select-MS mode this is the MS1 index from GetIdentifiedID; in
                    // select-MS mode SetScanNum replaces it.
                    this.indexOfMsLevel1 = selectedMSPeakGroupIndex;
                }
                SetScanNum();
                if (flg == 0)
                {
                    this.InitializeScanIndexes();
                    // Lands on the last assigned path of the group just entered.
                    this.NextSelectedScanIndex(9);
                }

                SetOneGraphs();
                DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
            }
        }

        /// <summary>
        /// Mirrors the previous-group handler: steps one path forward first and only at the last
        /// path moves to the next group, whose first path InitializeScanIndexes selects.
        /// </summary>
        private void toolStripButtonNextGroup_Click(object sender, EventArgs e)
        {
            this.GraphView_Activated(null, null);
            int nextGroupID = -1;

            int flg = 0;
            // Returns 1 when a later path exists in the current group.
            flg = this.NextScanIndex(1);
            if (this.typeOfBPCTICGraph == 2)
            {
                if (flg == 0)
                {
                    int tmpSelectMSPeakIndex = this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex;
                    Scan scan = null;

                    Scan tmpScan;

                    while (true)
                    {
                        tmpSelectMSPeakIndex++;
                        if (tmpSelectMSPeakIndex >= this.analysis.GraphViewInfo.PeakSearchResults.Count)
                        {
                            tmpSelectMSPeakIndex = this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex;
                            break;
                        }
                        else
                        {
                            tmpScan = this.analysis.GraphViewInfo.PeakSearchResults[tmpSelectMSPeakIndex].Scan;
                            while (tmpScan.Parent != null)
                                tmpScan = tmpScan.Parent;
                            scan = tmpScan;
                            if (this.toolStripTextBoxScanNum.Text != scan.Num.ToString())
                            {
                                break;
                            }
                        }
                    }
                    //アナライズ結果に保持しているカレントを設定
                    this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = tmpSelectMSPeakIndex;

                    //ここで次のグループに切り替え
                    nextGroupID = tmpSelectMSPeakIndex;
                }
            }
            else
            {
                // Nearest later MS1 group with a matching polarity; -1 at the end leaves the view
                // unchanged.
                nextGroupID = GetScanGroupID(this.indexOfMsLevel1, true);
                if ((flg == 0) && (nextGroupID == -1))
                {
                    return;
                }
            }

            if (flg == 0)
            {
                this.indexOfMsLevel1 = nextGroupID;

            }
            SetScanNum();
            if (flg == 0)
            {
                // No extra call is needed here because InitializeScanIndexes already ends on the
                // first path.
                this.InitializeScanIndexes();
            }

            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        /// <summary>
        /// Shift+Right: moves to the next leaf path in the current group through
        /// ManageMsLevelIndex, without the path list or group change.
        /// </summary>
        private void toolStripButtonNextScan_Click(object sender, EventArgs e)
        {
            this.GraphView_Activated(null, null);
            this.ManageMsLevelIndex(1);

            SetScanNum();

            //Draw
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }
        /// <summary>
        /// Shift+Left: the same step backwards.
        /// </summary>
        private void toolStripButtonPreviousScan_Click(object sender, EventArgs e)
        {
            this.GraphView_Activated(null, null);
            this.ManageMsLevelIndex(INITIAL_INDEX - 1);

            SetScanNum();

            //Draw
            SetOneGraphs();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }
        /// <summary>
        /// Starts from the selected peak and steps forward or backward until a peak's MS1 root
        /// number differs from the number box. Moving forward, it returns PeakSearchResults.Count
        /// when no later peak qualifies.
        /// </summary>
        private int GetNextPeakIndex(int current_index, bool isNext)
        {
            int nPeakIndex = this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex;

            Scan scan, tmpScan;
            while (true)
            {
                if (isNext == true)
                    nPeakIndex++;
                else
                    nPeakIndex--;

                if (nPeakIndex >= this.analysis.GraphViewInfo.PeakSearchResults.Count)
                    break;
                else
                {
                    scan = this.analysis.GraphViewInfo.PeakSearchResults[nPeakIndex].Scan;
                    while (scan.Parent != null)
                        scan = scan.Parent;
                    tmpScan = scan;
                    if (this.toolStripTextBoxScanNum.Text != tmpScan.Num.ToString())
                    {
                        break;
                    }
                }
            }
            return nPeakIndex;
        }
        /// <summary>
        /// Forward counterpart of the previous-selection handler: tries the next assigned path in
        /// the group, otherwise moves to the next identified group.
        /// </summary>
        private void toolStripButtonNextSelection_Click(object sender, EventArgs e)
        {
            this.GraphView_Activated(null, null);
            int selectedMSPeakGroupIndex = -1;

            int flg = this.NextSelectedScanIndex(1);
            if (this.typeOfBPCTICGraph == 2)
            {
                selectedMSPeakGroupIndex = this.GetSelectMSIdentifiedID(true);
            }
            else
            {
                selectedMSPeakGroupIndex = this.GetIdentifiedID(this.indexOfMsLevel1, true);
            }

            if ((flg == 0) && (-1 == selectedMSPeakGroupIndex))
            {
            }
            else
            {
                if (this.typeOfBPCTICGraph == 2)
                {
                    if (flg == 0)
                    {
                        //アナライズ結果に保持しているカレントを設定
                        this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = selectedMSPeakGroupIndex;

                        Scan scan = this.analysis.GraphViewInfo.PeakSearchResults[this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex].Scan;
                        if (scan.Parent != null)
                        {
                            if (this.toolStripTextBoxScanNum.Text == scan.Parent.Num.ToString())
                                selectedMSPeakGroupIndex = GetSelectMSIdentifiedID(true);//設定後のカレントから次のグループに切り替え
                        }
                        else
                        {
                            if (this.toolStripTextBoxScanNum.Text == scan.Num.ToString())
                                selectedMSPeakGroupIndex = GetSelectMSIdentifiedID(true);//設定後のカレントから次のグループに切り替え
                        }
                        if (-1 == selectedMSPeakGroupIndex)
                        {
                            return;
                        }

                        this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex = selectedMSPeakGroupIndex;
                    }
                }

                if (flg == 0)
                {
                    this.indexOfMsLevel1 = selectedMSPeakGroupIndex;
                }
                SetScanNum();
                if (flg == 0)
                {
                    this.InitializeScanIndexes();
                    // INITIAL_INDEX is 0, so the first assigned path of the new group is chosen.
                    this.NextSelectedScanIndex(INITIAL_INDEX);
                }

                //Draw
                SetOneGraphs();
                DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
            }
        }

        /// <summary>
        /// Looks for the nearest MS1 group before or after indexOfMsLevel1 that counts as
        /// identified, returning -1 at either end. With 10 groups, from index 5 going forward it
        /// checks 6 through 9, then returns -1.
        /// </summary>
        private int GetIdentifiedID(int indexOfMsLevel1, bool isNext)
        {
            List<Scan> scans = this.data.GetScansByMsLevel(1);
            int idx = indexOfMsLevel1;
            while (true)
            {
                if (isNext == true)
                {
                    if ((scans.Count - 1) == idx)//index情報にスキャン数を加える事により最終インデックス判定
                        return -1;
                    else
                        idx++;
                }
                else
                {
                    if (0 == idx)//index情報にスキャン数を加える事により最終インデックス判定
                        return -1;
                    else
                        idx--;
                }

                // A group qualifies when its chromatogram colour is not black and its polarity
                // passes the filter, or when it holds an assigned scan; groups without scans at
                // specifiedMsLevel are skipped.
                List<Scan> scan = DataSelector.GetScans(this.data, specifiedMsLevel, idx);
                if (scan != null && scan.Count != 0 && scan[0] != null)
                {
                    //２つ目の指定として、今解析している(中のスキャン有り)or解析済みかどうかの条件を追加
                    if (bpcTicColors[idx] != Color.Black && DataSelector.IsEffective(scan[0].Polarity, this.usePolarity))
                    {
                        return idx;
                    }
                    else if (IsAssignedScan(scan[0]))
                    {
                        return idx;
                    }
                }
            }
        }

        /// <summary>
        /// True when the scan's result has manual additions, manual amino acid additions, fixes or
        /// peak distances, or when any descendant scan does; the check recurses through children.
        /// Unlike the per-path check in InitializeScanIndexes, sugar chains alone do not count
        /// here.
        /// </summary>
        private bool IsAssignedScan(Scan scan)
        {
          bool isAssigned = false;
          Result result = this.Analysis.GetResult(scan.Num);

          if (result.ManualAdditions != null && result.ManualAdditions.Count > 0 ||
            result.ManualAminoAcidAdditions != null && result.ManualAminoAcidAdditions.Count > 0 ||
            result.Fixs != null && result.Fixs.Count > 0 ||
            result.PeakDistances != null && result.PeakDistances.Count > 0)
            isAssigned = true;
          else
          {
            //投資的スキャンの場合は子もチェックする
            for (int j = 0; j < scan.Scans.Count; j++)
            {
              isAssigned = this.IsAssignedScan(scan.Scans[j]);
              if (isAssigned == true)
                break;
            }
          }

          return isAssigned;
        }

        /// <summary>
        /// Lists every leaf path in the current MS1 group by resetting to the first path and
        /// stepping forward until nothing changes, storing a copy of each. Paths with assigned
        /// scans go into assignedLevelIndex. Ends on the first path, so callers needing another
        /// path move there afterwards.
        /// </summary>
        internal void InitializeScanIndexes()
        {
          msLevelIndexList = new List<List<int>>();
          assignedLevelIndex = new List<int>();

          // Resets msLevelIndex to the first-child path; it must already have the right length,
          // because ManageMsLevelIndex copies it.
          this.ManageMsLevelIndex(INITIAL_INDEX);

          List<Scan> rootScans = DataSelector.GetScans(this.data, 1, this.indexOfMsLevel1);
          List<bool> isPreviousAssigned = new List<bool>();
          do
          {
            // Stored as a copy, so later changes to msLevelIndex do not alter saved paths.
            msLevelIndexList.Add(new List<int>(msLevelIndex));
            Scan tmpScan = rootScans[0];
            List<bool> isAssigned = new List<bool>();
            for (int j = 0; j < msLevelIndex.Count; j++)
            {
              bool assigned = false;
              // Levels 0 and 1 are never marked, since element 0 is the branch flag and element 1
              // the MS1 root; for deeper levels the walk follows the path and checks that scan's
              // result.
              if ((j > 1) && (msLevelIndex[j] != -1))
              {
                tmpScan = tmpScan.Scans[msLevelIndex[j]];
                Result result = this.Analysis.GetResult(tmpScan.Num);
                if (result.ManualAdditions != null && result.ManualAdditions.Count > 0 ||
                  result.ManualAminoAcidAdditions != null && result.ManualAminoAcidAdditions.Count > 0 ||
                  result.Fixs != null && result.Fixs.Count > 0 ||
                  result.PeakDistances != null && result.PeakDistances.Count > 0 ||
                  result.SugarChains != null && result.SugarChains.Count > 0)
                  assigned = true;
              }
              isAssigned.Add(assigned);
            }
            // The first assigned path is always recorded; later ones are recorded when their
            // per-level flags or their indices differ from the last recorded path.
            if (isAssigned.IndexOf(true) >= 0)
            {
              if (isPreviousAssigned.Count == 0)
              {
                isPreviousAssigned = isAssigned;
                assignedLevelIndex.Add(msLevelIndexList.Count - 1);
              }
              else
              {
                //Check differences between the trees and the MS levels
                List<int> previousIndex = msLevelIndexList[assignedLevelIndex.Last()];
                // Differences are checked level by level, stopping at the first mismatch.
                bool existDifferences = false;
                for (int j = 0; j < msLevelIndex.Count; j++)
                {
                  if (isPreviousAssigned[j] != isAssigned[j])
                  {
                    existDifferences = true;
                    break;
                  }
                  else
                    if (msLevelIndex[j] != previousIndex[j])
                    {
                      existDifferences = true;
                      break;
                    }
                }

                if (existDifferences)
                {
                  assignedLevelIndex.Add(msLevelIndexList.Count - 1);
                  isPreviousAssigned = isAssigned;
                }
              }
            }
          }
          while (this.ManageMsLevelIndex(1) != 0);
          // Selects the first listed path.
          this.NextScanIndex(0);
        }

        /// <summary>
        /// flg 0 selects the first listed path and flg 9 the last, both returning 0. Any other flg
        /// is a step: from the current path's position it moves by flg and returns 1, or returns 0
        /// when the step leaves the list or the current path is not in it.
        /// </summary>
        internal int NextScanIndex(int flg)
        {
          int ret = 0;
          int i;
          if ((flg == 0) || (flg == 9))
          {
            if (flg == 9)
              i = msLevelIndexList.Count - 1;
            else
              i = 0;

            msLevelIndex = msLevelIndexList[i];
          }
          else
          {
            // Paths are matched by content, since msLevelIndex may be a copy rather than the
            // stored list.
            i = msLevelIndexList.FindIndex(x => x.SequenceEqual(msLevelIndex));
            if (i >= 0)
            {
              i += flg;
              if ((i >= 0) && (i < msLevelIndexList.Count))
              {
                msLevelIndex = msLevelIndexList[i];
                ret = 1;
              }
            }
          }
          return ret;
        }

        /// <summary>
        /// Same as NextScanIndex but only over assigned paths: 0 picks the first and 9 the last
        /// (both return 0), and 1 or -1 searches onward for the next position listed in
        /// assignedLevelIndex, returning 1 when found.
        /// </summary>
        internal int NextSelectedScanIndex(int flg)
        {
          int ret = 0;
          int i;
          if ((flg == 0) || (flg == 9))
          {
            if (flg == 0)
              i = 0;
            else
              i = assignedLevelIndex.Count - 1;

            if (i >= 0)
            {
              msLevelIndex = msLevelIndexList[assignedLevelIndex[i]];
            }
          }
          else
            if ((flg == 1) || (flg == -1))
            {
              // Steps one position at a time and skips paths that are not assigned, stopping at
              // either end of the list.
              i = msLevelIndexList.FindIndex(x => x.SequenceEqual(msLevelIndex));
              while (true)
              {
                i += flg;
                if ((i >= 0) && (i < msLevelIndexList.Count))
                {
                  if (assignedLevelIndex.IndexOf(i) >= 0)
                  {
                    msLevelIndex = msLevelIndexList[i];
                    ret = 1;
                    break;
                  }
                }
                else
                  break;
              }
            }

          return ret;
        }

        /// <summary>
        /// Walks the peak list from the selected peak forwards or backwards, skipping peaks in the
        /// same MS1 group, and returns the first peak whose group root result is identified at all
        /// levels or holds an assigned scan; -1 at either end.
        /// </summary>
        private int GetSelectMSIdentifiedID(bool isNext)
        {
            int tmpSelectMSPeakIndex = this.analysis.GraphViewInfo.SelectedSelectMSPeakIndex;

            Scan rootScan = this.analysis.GraphViewInfo.PeakSearchResults[tmpSelectMSPeakIndex].Scan.GetGroupRoot();

            while (true)
            {
                if (isNext == true)
                {
                    if ((this.analysis.GraphViewInfo.PeakSearchResults.Count - 1) <= tmpSelectMSPeakIndex)
                        return -1;//インデックスの最終判定
                    else
                        tmpSelectMSPeakIndex++;
                }
                else
                {
                    if (0 == tmpSelectMSPeakIndex)
                        return -1;
                    else
                        tmpSelectMSPeakIndex--;//インデックスの最終判定
                }

                PeakSearchResult result = this.analysis.GraphViewInfo.PeakSearchResults[tmpSelectMSPeakIndex];
                Scan tmpScan = result.Scan.GetGroupRoot();

                // Peaks sharing the current group root are passed over.
                if (tmpScan.Num == rootScan.Num)
                {
                }
                else
                {
                    if (this.analysis != null && tmpScan != null)
                    {
                        Result retResult = this.analysis.GetResult(tmpScan.Num);
                        if (retResult != null && retResult.ScanGroupInfo != null)
                        {
                            // A group root counts only when its result has ScanGroupInfo; AllLevel
                            // is enough on its own, otherwise an assigned scan is needed.
                            IdentifiedType type = retResult.ScanGroupInfo.IdentifiedType;
                            if (type == IdentifiedType.AllLevel)
                            {
                                return tmpSelectMSPeakIndex;
                            }
                            if (this.IsAssignedScan(tmpScan) == true)
                            {
                                return tmpSelectMSPeakIndex;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the nearest MS1 index before or after index whose chromatogram polarity passes
        /// the filter, or -1 when the end is reached first.
        /// </summary>
        private int GetScanGroupID(int index, bool isNext)
        {
            List<Scan> scans = this.data.GetScansByMsLevel(1);
            int idx = index;
            while (true)
            {
                if (isNext == true)
                {
                    if ((scans.Count - 1) == idx)//index情報にスキャン数を加える事により最終インデックス判定
                        break;
                    else
                        idx++;
                }
                else
                {
                    if (0 == idx)//index情報にスキャン数を加える事により最終インデックス判定
                        break;
                    else
                        idx--;
                }

                // Polarities come from the chromatogram graph and are indexed by MS1 position, so
                // they must cover every MS1 scan.
                if (DataSelector.IsEffective(this.bpcTicOneGraphs[0].GetBpcTic().GetPolarities()[idx], usePolarity))
                {
                    return idx;
                }
            }

            return -1;
        }

        #endregion

        #region - Export graph as image or PS -

        /// <summary>
        /// Resets level, group and polarity, rebuilds the menu settings (leaving the field on panel
        /// 0), rebuilds paths, feeds the graphs, then resets panel sizes before drawing.
        /// </summary>
        private void toolStripButtonDefault_Click(object sender, EventArgs e)
        {
            this.specifiedMsLevel = INITIAL_MSLEVEL;
            this.indexOfMsLevel1 = INITIAL_INDEX;
            this.usePolarity = INITIAL_USE_POLARITY;

            SetScanNum();
            
            for (int i = this.maxMsLevel; i >= 0; --i)
            {
              contextMenuSetting = new ContextMenuSetting(this.splitContainerGroup.Panels[i], maxMsLevel, this, i);
              contextMenuSetting.PanelGroupId = i;
            }

            this.InitializeScanIndexes();
            SetOneGraphs();
            // Runs after SetOneGraphs so the graphs already hold the reset data when their default
            // handlers and new sizes apply.
            this.SetAllDefault();
            DrawAllGraphs(this.bpcTicOneGraphs, this.msOneGraphs);
        }

        /// <summary>
        /// Exports a single panel: 0 is the chromatogram and 1 to 4 are MS levels; other numbers
        /// return at once. Filter 1 writes a PNG bitmap and any other filter writes PostScript from
        /// the panel's builder.
        /// </summary>
        internal void ExportPlotAsImage(int panelNo)
        {
            if ((panelNo < 0) || (panelNo > 4))
                return;

            if (this.exportFileDialog.ShowDialog() != DialogResult.OK)
                return;

            string path = this.exportFileDialog.FileName;

            Bitmap image;
            if (this.exportFileDialog.FilterIndex == 1)
            {
                if (panelNo == 0)//TYPE_BPCTIC
                {
                    BpcTicOneGraph bpcTicOneGraph = this.bpcTicOneGraphs[panelNo];
                    image = bpcTicOneGraph.GetBpcTicPanelGroup().GetPlotAsBitmapForExport();
                }
                else
                {
                    MsOneGraph msOneGraph = this.msOneGraphs[panelNo];
                    image = msOneGraph.GetMSPanelGroup().GetPlotAsBitmapForExport();
                }
                saveAsPng(path, image);
            }
            else
            {
                PostscriptBuilder psBuilder = null;
                if (panelNo == 0)//TYPE_BPCTIC
                {
                    BpcTicOneGraph bpcTicOneGraph = this.bpcTicOneGraphs[panelNo];
                    psBuilder = bpcTicOneGraph.GetBpcTicPanelGroup().GetPlotAsPSForExport();
                }
                else
                {
                    MsOneGraph msOneGraph = this.msOneGraphs[panelNo];
                    psBuilder = msOneGraph.GetMSPanelGroup().GetPlotAsPSForExport();
                }
                saveAsPostscript(path, psBuilder);
            }
        }
        /// <summary>
        /// Measures every panel, makes a builder as wide as the widest and as tall as all heights
        /// summed, then renders each panel into it at its own offset.
        /// </summary>
        private PostscriptBuilder CreateCombinedPS()
        {
            int width = 0, height = 0;
            Size[] sizes = new Size[msOneGraphs.Count];

            for (int i = 0; i < this.bpcTicOneGraphs.Count; ++i)
            {
                sizes[i] = this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().GetPanelSize();
                height += sizes[i].Height;
                width = width < sizes[i].Width ? sizes[i].Width : width;
            }
            for (int i = 1; i < this.msOneGraphs.Count; ++i)
            {
                sizes[i] = this.msOneGraphs[i].GetMSPanelGroup().GetPanelSize();
                height += sizes[i].Height;
                width = width < sizes[i].Width ? sizes[i].Width : width;
            }

            PostscriptBuilder psBuilder = new PostscriptBuilder(width, height);
            int offset;
            offset = 0;
            // Offsets grow by each panel height in turn: heights 200, 150 and 150 give offsets 0,
            // 200 and 350 in a 500-unit page.
            for (int i = 0; i < this.msOneGraphs.Count; ++i)
            {
                psBuilder.SetOffset(offset, sizes[i].Height);
                if (i == 0)
                {
                    this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().GetPlotAsPSForExport(psBuilder);
                }
                else
                {
                    this.msOneGraphs[i].GetMSPanelGroup().GetPlotAsPSForExport(psBuilder);
                }
                offset += sizes[i].Height;
            }

            return psBuilder;
        }

        /// <summary>
        /// Returns on an empty path or no image. Adds ".png" unless the name already ends with it
        /// in any case, so "plot" becomes "plot.png" and "plot.PNG" is kept.
        /// </summary>
        private void saveAsPng(string path, Bitmap image)
        {
            if (path == null || path.Length == 0 || image == null)
                return;

            if (!path.ToLower().EndsWith(".png"))
                path += ".png";

            image.Save(path);
        }

        /// <summary>
        /// Returns on an empty path or no builder, adds ".ps" like saveAsPng, and overwrites any
        /// existing file.
        /// </summary>
        private void saveAsPostscript(string path, PostscriptBuilder psb)
        {
            if (path == null || path.Length == 0 || psb == null)
                return;

            if (!path.ToLower().EndsWith(".ps"))
                path += ".ps";

            // Finish must run before GetByString so the returned text is complete.
            psb.Finish();

            // The text is written in EUC-JP encoding.
            StreamWriter writer = new StreamWriter(path, false, Encoding.GetEncoding("euc-jp"));
            writer.Write(psb.GetByString());
            writer.Close();
        }

        /// <summary>
        /// Converts a bitmap through the external converter found at ImageMagickPath: it saves a
        /// temporary PNG, runs the converter on it and waits for it to exit. A missing converter
        /// shows an error and writes nothing.
        /// </summary>
        private void saveAsPostscript(string path, Bitmap image)
        {
            if (path == null || path.Length == 0 || image == null)
                return;

            String converter = this.ImageMagickPath;
            if (!File.Exists(converter))
            {
                MessageBox.Show("'convert.exe' is not found.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!path.ToLower().EndsWith(".ps"))
                path += ".ps";


            // GetTempFileName creates an empty file, so both it and the PNG named after it are
            // deleted at the end.
            String tmpfile = Path.GetTempFileName();
            String imgfile = tmpfile + ".png";

            this.saveAsPng(imgfile, image);

            ProcessStartInfo info = new ProcessStartInfo(converter);
            info.RedirectStandardInput = false;
            info.RedirectStandardOutput = true;
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            // Input and output paths are quoted so paths with spaces pass as single arguments.
            info.Arguments = "\"" + imgfile + "\" \"" + path + "\"";

            try
            {
                Process process = Process.Start(info);
                // Polls every 50 milliseconds until the converter process exits, blocking the UI
                // thread while it runs.
                while (!process.HasExited)
                {
                    process.Refresh();
                    System.Threading.Thread.Sleep(50);
                }
                process.Dispose();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.StackTrace);
            }

            File.Delete(tmpfile);
            File.Delete(imgfile);
        }

        /// <summary>
        /// Restores this window's path first, so the copied text describes the scan this window
        /// shows.
        /// </summary>
        internal void clipPlotInformation(int panelNo)
        {
            this.GraphView_Activated(null, null);
            Clipboard.SetDataObject(this.createInformationString(panelNo));
        }
        /// <summary>
        /// Builds clipboard text for one panel (0 chromatogram, 1 to 4 MS levels): the .gly file
        /// name, then for MS panels the filter line, retention time and scan number, then peak
        /// count and one tab-separated Mass and Intensity line per point.
        /// </summary>
        private String createInformationString(int panelNo)
        {
            if (panelNo < 0 || panelNo > 4)
                return "";

            StringBuilder buff = new StringBuilder();
            // Uses the raw data path with a .gly extension, and an empty name when no entry is
            // set.
            String title = (this.analysisEntry == null ? "" : Path.ChangeExtension(this.analysisEntry.RawDataName, "gly"));
            buff.Append(System.IO.Path.GetFileName(title) + "\n");

            List<Glyfin.Graph.Tuple> list;
            if (panelNo == 0)//TYPE_BPCTIC
            {
                // The chromatogram panel lists the points of its BPC or TIC trace.
                list = this.bpcTicOneGraphs[0].GetBpcTic().GetValues();
            }
            else
            {
                int tmpMsLevel = panelNo;
                List<Scan> scans = DataSelector.GetScans(this.data, tmpMsLevel, this.indexOfMsLevel1);
                if (scans == null || scans.Count == 0)
                    return buff.ToString();
                // The first scan found at this level is replaced by the scan on the current path,
                // which may differ; for MS panels panelNo is used as the MS level.
                scans[0] = GetCurrentScan(DataSelector.GetScans(this.data, 1, this.indexOfMsLevel1), tmpMsLevel);//表示中のスキャン

                String filterLine = scans[0].FilterLine;
                if (filterLine == null || filterLine.Length == 0)
                    filterLine = "MS" + scans[0].MsLevel + "@" + scans[0].PrecursorMz + " #" + scans[0].Num;


                buff.Append("FilterLine:" + filterLine + "\n");
                buff.Append("RT:" + scans[0].RetentionTime + "\n");
                buff.Append("Scan # :" + scans[0].Num + "\n");


                list = DataSelector.GetMsValues(scans[0]);
            }
            // Peak count and header come after the scan details and before the point lines.
            buff.Append("PeakCount:" + list.Count + "\n");
            buff.Append("--------------------------------\n");
            buff.Append("Mass\tIntensity\n");

            for (int i = 0; i < list.Count; ++i)
            {
                buff.Append(list[i].X + "\t" + list[i].Y + "\n");
            }

            String str = buff.ToString();
            buff.Length = 0;

            return str;
        }

        /// <summary>
        /// Exports all panels stacked in one file: filter 1 as PNG, filter 2 as PostScript.
        /// </summary>
        internal void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            if (this.exportFileDialog.ShowDialog() != DialogResult.OK)
                return;

            string path = this.exportFileDialog.FileName;

            switch (this.exportFileDialog.FilterIndex)
            {
                // Export BPC/TIC Graph as PNG
                case 1:
                {
                    Bitmap image = CreateCombinedImage();
                    saveAsPng(path, image);
                    image.Dispose();
                    break;
                }
                // Export BPC/TIC Graph as PostScript
                case 2:
                {
                    saveAsPostscript(path, CreateCombinedPS());
                    break;
                }
            }
        }

        /// <summary>
        /// Renders each panel to a bitmap and draws them top to bottom into one image whose height
        /// is their sum; index 0 is the chromatogram and index k the MS level k panel.
        /// </summary>
        private Bitmap CreateCombinedImage()
        {
            int width = 0, height = 0;
            Bitmap[] images = new Bitmap[msOneGraphs.Count];

            for (int i = 0; i < this.bpcTicOneGraphs.Count; ++i)
            {
                images[i] = this.bpcTicOneGraphs[i].GetBpcTicPanelGroup().GetPlotAsBitmapForExport();
                // The width is taken from each bitmap in turn, so the last one sets the combined
                // width.
                width = images[i].Width;
                height += images[i].Height;
            }
            
            for (int i = 1; i < this.msOneGraphs.Count; ++i)
            {
                images[i] = this.msOneGraphs[i].GetMSPanelGroup().GetPlotAsBitmapForExport();
                width = images[i].Width;
                height += images[i].Height;
            }

            Bitmap combinedImage = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(combinedImage);
            int offsetX = 0;
            int offsetY = 0;
            // Each image is placed directly below the one before it.
            for (int i = 0; i < images.Length; ++i)
            {
                g.DrawImage(images[i], new System.Drawing.Point(offsetX, offsetY));
                offsetY += images[i].Height;
            }
            g.Dispose();
            return combinedImage;
        }

        /// <summary>
        /// Copies text for the chromatogram and then each MS level, with blank lines between
        /// blocks.
        /// </summary>
        internal void toolStripButtonInfo_Click(object sender, EventArgs e)
        {
            this.GraphView_Activated(null, null);
            //横断ペインの情報も含めるために、BPCTIC、MS1、MS2の順に表記するかたちにするために一旦StringBuilderを使用。
            StringBuilder buff = new StringBuilder();
            for (int i = 0; i < this.bpcTicOneGraphs.Count; ++i)
            {
                    buff.Append(this.createInformationString(i));
                    buff.AppendLine().AppendLine();
            }

            for (int i = 1; i < this.msOneGraphs.Count; ++i)
            {
                buff.Append(this.createInformationString(i));
                buff.AppendLine().AppendLine();
            }
            
            Clipboard.SetDataObject(buff.ToString());
        }

        /// <summary>
        /// Every dialog key, Up, Down and Tab included, is reported as handled without calling the
        /// base method, so none moves focus between controls; Left and Right navigation goes
        /// through OnKeyUp instead.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) 
        {  
          if ((keyData & Keys.KeyCode) == Keys.Up)
            return true;
          if ((keyData & Keys.KeyCode) == Keys.Down)
            return true;
          if ((keyData & Keys.KeyCode) == Keys.Tab)
            return true;
          return true;
        }

        #endregion

        /// <summary>
        /// Stores each splitter position as a fraction of its container height scaled by 1,000,000,
        /// under the level 1 status for tree levels 0 and 1 or under the level 2 entry for tree
        /// level 2. Tree level -1 saves nothing.
        /// </summary>
        internal void SaveSplitContainerSize()
        {
            int treeNodeLevel = this.TreeNodeLevel;
            int indexOfTreeNodeLevel2 = this.IndexOfTreeNodeLevel2;
            if (treeNodeLevel == -1) return;
            for (int i = 0; i < this.msOneGraphs.Count - 1; i++)
            {
              System.Windows.Forms.SplitContainer split = this.GetSplitContainerGroup().SplitContainers[i];

              int Height = split.Height;
              // A splitter at 200 in an 800-pixel container stores 200 / 800 × 1,000,000 =
              // 250,000.
              double percentSplitDistance = ((double)split.SplitterDistance / (double)Height) * 1000000;

              if ((treeNodeLevel == 1) || (treeNodeLevel == 0))
              {
                AnaResult.GraphViewStatus.GraphStatusL1[i].PercentSplitDistance = percentSplitDistance;
              }
              else
              {
                if (treeNodeLevel == 2)
                {
                  AnaResult.GraphViewStatus.ArrGraphStatusL2[indexOfTreeNodeLevel2][i].PercentSplitDistance = percentSplitDistance;
                }
              }
            }
        }

        /// <summary>
        /// Applies stored splitter fractions and returns true only when every splitter had one; it
        /// returns false at tree level -1 or on the first stored 0, so the caller falls back to
        /// computed heights.
        /// </summary>
        internal bool SetSplitContainerSize()
        {
            int treeNodeLevel = this.TreeNodeLevel;
            int indexOfTreeNodeLevel2 = this.IndexOfTreeNodeLevel2;
            if (treeNodeLevel == -1) return false;
            for (int i = 0; i < this.msOneGraphs.Count - 1; i++)
            {
                System.Windows.Forms.SplitContainer split = this.GetSplitContainerGroup().SplitContainers[i];

                int Height = split.Height;
                double percentSplitDistance = 0d;
                if ((treeNodeLevel == 1) || (treeNodeLevel == 0))
                {
                  percentSplitDistance = AnaResult.GraphViewStatus.GraphStatusL1[i].PercentSplitDistance;
                }
                else
                {
                  if (treeNodeLevel == 2)
                  {
                    percentSplitDistance = AnaResult.GraphViewStatus.ArrGraphStatusL2[indexOfTreeNodeLevel2][i].PercentSplitDistance;
                  }
                }

                // A stored 0 means no fraction was saved for this splitter.
                if (percentSplitDistance == 0) return false;

                if (percentSplitDistance > 0)
                {
                  // The cast applies to the stored fraction before multiplying: 250,000 × 800 /
                  // 1,000,000 = 200, then one pixel is added, giving 201.
                  split.SplitterDistance = (int)percentSplitDistance * Height / 1000000;
                  split.SplitterDistance += 1;
                }
            }

            return true;
        }

        /// <summary>
        /// Saves chromatogram type, polarity and MS level under the level 1 or the level 2 status
        /// for this node; other tree levels save nothing.
        /// </summary>
        internal void SaveBpcTicMenuStatus()
        {
            int treeNodeLevel = this.TreeNodeLevel;
            int indexOfTreeNodeLevel2 = this.IndexOfTreeNodeLevel2;
            if (treeNodeLevel == -1) return;
            if (treeNodeLevel == 1)
            {
                AnaResult.GraphViewStatus.BpcTicMenuStatusL1.TypeOfBPCTICGraph = typeOfBPCTICGraph;
                AnaResult.GraphViewStatus.BpcTicMenuStatusL1.Polarity = usePolarity;
                AnaResult.GraphViewStatus.BpcTicMenuStatusL1.SpecifiedMsLevel = specifiedMsLevel;
            }
            else if (treeNodeLevel == 2)
            {
                AnaResult.GraphViewStatus.ArrBpcTicMenuStatusL2[indexOfTreeNodeLevel2].TypeOfBPCTICGraph = typeOfBPCTICGraph;
                AnaResult.GraphViewStatus.ArrBpcTicMenuStatusL2[indexOfTreeNodeLevel2].Polarity = usePolarity;
                AnaResult.GraphViewStatus.ArrBpcTicMenuStatusL2[indexOfTreeNodeLevel2].SpecifiedMsLevel = specifiedMsLevel;
            }
        }

        /// <summary>
        /// Restores the saved menu state only when a non-zero MS level was stored, 0 marking an
        /// empty entry; levels other than 1 and 2 keep the current values.
        /// </summary>
        internal void SetBpcTicMenuStatus()
        {
            int treeNodeLevel = this.TreeNodeLevel;
            int indexOfTreeNodeLevel2 = this.IndexOfTreeNodeLevel2;
            if (treeNodeLevel == -1) return;
            if (treeNodeLevel == 1 && AnaResult.GraphViewStatus.BpcTicMenuStatusL1.SpecifiedMsLevel != 0)
            {
                typeOfBPCTICGraph = AnaResult.GraphViewStatus.BpcTicMenuStatusL1.TypeOfBPCTICGraph;
                usePolarity = AnaResult.GraphViewStatus.BpcTicMenuStatusL1.Polarity;
                specifiedMsLevel = AnaResult.GraphViewStatus.BpcTicMenuStatusL1.SpecifiedMsLevel;
            }
            else
                if (treeNodeLevel == 2 && AnaResult.GraphViewStatus.ArrBpcTicMenuStatusL2[indexOfTreeNodeLevel2].SpecifiedMsLevel != 0)
                {
                    typeOfBPCTICGraph = AnaResult.GraphViewStatus.ArrBpcTicMenuStatusL2[indexOfTreeNodeLevel2].TypeOfBPCTICGraph;
                    usePolarity = AnaResult.GraphViewStatus.ArrBpcTicMenuStatusL2[indexOfTreeNodeLevel2].Polarity;
                    specifiedMsLevel = AnaResult.GraphViewStatus.ArrBpcTicMenuStatusL2[indexOfTreeNodeLevel2].SpecifiedMsLevel;
                }
        }

        internal void SetSelectMSQuery(SelectMSQuery query)
        {
            this.analysis.GraphViewInfo.SelectMSQuery = query;
        }

        internal SelectMSQuery GetSelectMSQuery()
        {
            return this.analysis.GraphViewInfo.SelectMSQuery;
        }

        /// <summary>
        /// Writes the view state into the analysis, creating GraphViewInfo and its chromatogram
        /// record when missing: chromatogram height and settings, one MsGraph per MS level with its
        /// current height, and the window size.
        /// </summary>
        internal void SaveGraphViewInfo()
        {
            // Skipped while SetGraphViewInfo is applying stored values, and when there is no
            // analysis.
            if (flagSetting) return;
            if (this.analysis == null) return;
            if (this.analysis.GraphViewInfo == null)
                this.analysis.GraphViewInfo = new GraphViewInfo();

            if (this.analysis.GraphViewInfo.BpcticGraph == null)//初回対応
                this.analysis.GraphViewInfo.BpcticGraph = new BPCTICGraph();
            this.analysis.GraphViewInfo.BpcticGraph.Height = this.bpcTicHeight;

            this.SaveGraphViewInfo_Sub();

            if (this.analysis.GraphViewInfo.MsGraphs == null)//初回対応
                this.analysis.GraphViewInfo.MsGraphs = new List<MsGraph>();

            // The MS graph list is rebuilt each time, so it holds exactly one entry per current MS
            // level.
            this.analysis.GraphViewInfo.MsGraphs.Clear();
            if (this.msOneGraphs != null && this.msOneGraphs.Count > 1)
            {
                for (int i = 1; i < msOneGraphs.Count; ++i)
                {
                    MsGraph msGraph = new MsGraph();
                    msGraph.Height = this.msOneGraphs[i].GetMSPanelGroup().GetHeight();
                    msGraph.Level = i;

                    this.analysis.GraphViewInfo.MsGraphs.Add(msGraph);
                }
            }
            // The window size saved here is what SetGraphViewInfo later applies.
            this.analysis.GraphViewInfo.Height = this.Height;
            this.analysis.GraphViewInfo.Width = this.Width;
        }

        /// <summary>
        /// Returns when the chromatogram record does not exist yet; SaveGraphViewInfo creates it
        /// first.
        /// </summary>
        internal void SaveGraphViewInfo_Sub()
        {
            if (this.analysis == null || this.analysis.GraphViewInfo == null || this.analysis.GraphViewInfo.BpcticGraph == null)//初回対応
                return;

            this.analysis.GraphViewInfo.BpcticGraph.Type = this.typeOfBPCTICGraph;
            this.analysis.GraphViewInfo.BpcticGraph.Polarity = this.usePolarity;
            this.analysis.GraphViewInfo.BpcticGraph.IndexOfMsLevel1 = this.indexOfMsLevel1;
            this.analysis.GraphViewInfo.BpcticGraph.SpecifiedMsLevel = this.specifiedMsLevel;
        }

        internal void SetGraphViewInfo(Analysis ana)
        {
            this.analysis = ana;
            SetGraphViewInfo();
        }

        /// <summary>
        /// Copies stored view state from the analysis into this form. A stored height of 0 or MS
        /// level of 0 means nothing was saved, and the method returns with flagSetting cleared.
        /// </summary>
        internal void SetGraphViewInfo()
        {
          flagSetting = true;
            // GraphViewInfo and its chromatogram record must exist here, as both are read without
            // a null check.
            if (this.analysis.GraphViewInfo.Height == 0 ||
              this.analysis.GraphViewInfo.BpcticGraph.SpecifiedMsLevel == 0)
            {
                flagSetting = false;
                return;
            }

            // Select-MS mode is restored only when peak results are present, since SetScanNum
            // reads the selected peak; otherwise the plain chromatogram (type 0) is used.
            if (this.analysis.GraphViewInfo.BpcticGraph.Type == 2)
            {
                if (this.analysis.GraphViewInfo.PeakSearchResults != null && this.analysis.GraphViewInfo.PeakSearchResults.Count > 0)
                {
                    this.typeOfBPCTICGraph = this.analysis.GraphViewInfo.BpcticGraph.Type;
                }
                else
                {
                    this.typeOfBPCTICGraph = 0;
                }
            }
            else
            {
                this.typeOfBPCTICGraph = this.analysis.GraphViewInfo.BpcticGraph.Type;
            }
            this.bpcTicHeight = this.analysis.GraphViewInfo.BpcticGraph.Height;
            this.usePolarity = this.analysis.GraphViewInfo.BpcticGraph.Polarity;
            this.indexOfMsLevel1 = this.analysis.GraphViewInfo.BpcticGraph.IndexOfMsLevel1;
            this.specifiedMsLevel = this.analysis.GraphViewInfo.BpcticGraph.SpecifiedMsLevel;

            if (this.msHeights == null)
                this.msHeights = new List<int>();

            this.msHeights.Clear();
            // One height per stored MS graph, in level order, for SetNotMinimizedGraphSameSize.
            for (int i = 0; i < this.analysis.GraphViewInfo.MsGraphs.Count; i++)
            {
                MsGraph msGraph = this.analysis.GraphViewInfo.MsGraphs[i];
                this.msHeights.Add(msGraph.Height);
            }

            // Resizing the form here happens while flagSetting is still true.
            this.Height = this.analysis.GraphViewInfo.Height;
            this.Width = this.analysis.GraphViewInfo.Width;
            flagSetting = false;
        }

        /// <summary>
        /// Only Left and Right are handled. Without Ctrl or Shift they change group, with Ctrl they
        /// change selection, and with Shift they step between paths; modifiers are compared
        /// exactly, so Ctrl+Shift does nothing.
        /// </summary>
        protected void OnKeyUp(object sender, KeyEventArgs e)
        {
          if ((e.KeyCode != Keys.Left) && (e.KeyCode != Keys.Right))
            return;
          this.GraphView_Activated(null, null);

          if (ModifierKeys != Keys.Control && ModifierKeys != Keys.Shift)
          {
            if (e.KeyCode == Keys.Left)
              this.toolStripButtonPreviousGroup_Click(null, null);
            else 
              if (e.KeyCode == Keys.Right)
                this.toolStripButtonNextGroup_Click(null, null);
          }
          else
            if (ModifierKeys == Keys.Control)
            {
              if (e.KeyCode == Keys.Left)
                this.toolStripButtonPreviousSelection_Click(null, null);
              else
                if (e.KeyCode == Keys.Right)
                  this.toolStripButtonNextSelection_Click(null, null);
            }
            else
              if (ModifierKeys == Keys.Shift)
              {
                // Path stepping is allowed only when element 0 marks a branch in the current
                // group.
                if ((msLevelIndex != null) && (msLevelIndex[0] == 0))
                {
                  if (e.KeyCode == Keys.Left)
                  {
                    this.toolStripButtonPreviousScan_Click(sender, e);
                  }
                  else
                    if (e.KeyCode == Keys.Right)
                    {
                      this.toolStripButtonNextScan_Click(sender, e);
                    }
                }
              }
        }

        internal void SetDefaultSelectMSQuery()
        {
        }

        /// <summary>
        /// Builds a query over the first MS1 scan's m/z range, with four MS level entries of 1 and
        /// the current polarity; scans must contain at least one MS1 scan.
        /// </summary>
        internal SelectMSQuery GetDefaultSelectMSQuery()
        {
            SelectMSQuery query;
            List<Scan> scans = this.data.GetScansByMsLevel(1);
            Scan scan = scans[0];
            if (scan != null)
            {
                query = new SelectMSQuery();
                query.MsLevels = new List<int>(new int[] { 1, 1, 1, 1 });
                query.FromMz = scan.LowMz;
                query.ToMz = scan.HighMz;
                query.Polarity = this.usePolarity;
            }
            else
            {
                query = new SelectMSQuery();
            }

            return query;

        }

        private void GraphView_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// このウィンドウが表示しているスキャンの位置に戻す。
        /// MonoではMDI子ウィンドウを切り替えてもActivatedが来ないことがあるため、送りやコピー、クロマトグラムの種別・MSレベル・極性の変更の始めにも呼ぶ
        /// </summary>
        private void GraphView_Activated(object sender, EventArgs e)
        {
          // InitializeScanIndexes rebuilds the lists for this window's group and leaves the first
          // path selected, so the shown path is put back afterwards; the first assignment gives it
          // a path of the right length to copy.
          msLevelIndex = this.shownMsLevelIndex;
          this.InitializeScanIndexes();
          msLevelIndex = this.shownMsLevelIndex;
        }

        /// <summary>
        /// With flg 0 it sets the first-child path and with flg 9 the last-child path, both
        /// returning 0. Any other flg steps to the next or previous leaf path: the sibling index at
        /// the deepest level moves by flg, climbing a level when it runs out, and lower levels
        /// restart at their first or last child. Returns 1 when the path changed.
        /// </summary>
        internal int ManageMsLevelIndex(int flg)
        {
          int ret = 0;
          // Works on a copy, so lists stored in msLevelIndexList or kept as shownMsLevelIndex are
          // never changed here.
          msLevelIndex = new List<int>(msLevelIndex);
          List<Scan> rootScans;
          Scan rootScan;
          rootScans = DataSelector.GetScans(this.data, 1, this.indexOfMsLevel1);
          int msLevel;
          if ((flg == INITIAL_INDEX) || (flg == INITIAL_INDEX + 9))
          {
            bool hasBranches;
            // For flg 9 each deeper level takes the last child, and levels below a scan without
            // children become -1.
            if (flg == INITIAL_INDEX + 9)
            {
              hasBranches = false;
              rootScan = rootScans[0];
              for (msLevel = 1; msLevel < msLevelIndex.Count; ++msLevel)
              {
                if (rootScan != null)
                {
                  if (rootScan.Scans.Count > 1)
                    hasBranches = true;
                  if (msLevel + 1 < msLevelIndex.Count)
                  {
                    msLevelIndex[msLevel + 1] = (rootScan.Scans.Count > 0 ? rootScan.Scans.Count - 1 : -1);
                    rootScan = msLevelIndex[msLevel + 1] > -1 ? rootScan.Scans[msLevelIndex[msLevel + 1]] : null;
                  }
                }
                else
                  msLevelIndex[msLevel] = -1;
              }
              msLevelIndex[0] = (hasBranches == true ? 0 : -1);
              msLevelIndex[1] = 0;
            }
            else
            {
              // For flg 0 each level along the path takes the first child; element 0 becomes 0
              // when any scan on that path has more than one child.
              hasBranches = false;
              rootScan = rootScans[0];
              for (msLevel = 1; msLevel < msLevelIndex.Count; ++msLevel)
              {
                if (rootScan != null)
                {
                  if (rootScan.Scans.Count > 1)
                    hasBranches = true;
                  msLevelIndex[msLevel] = 0;
                  rootScan = (rootScan.Scans.Count == 0) ? null : rootScan.Scans[0];
                }
                else
                  msLevelIndex[msLevel] = -1;
              }
              msLevelIndex[0] = (hasBranches == true ? 0 : -1);
            }
          }
          else
          {
            Scan currentScan = null;
            if ((rootScans != null) && (rootScans.Count > 0))
            {
              currentScan = rootScans[0];
            }
            int j = 1;
            Scan tmpScan = currentScan;
            // Descends from the MS1 root along the path to its leaf; j ends at the leaf's level.
            while (true)
            {
              if (tmpScan.Scans == null || tmpScan.Scans.Count == 0)
              {
                break;
              }
              ++j;
              tmpScan = tmpScan.Scans[msLevelIndex[j]];
            }

            List<int> msLevelIndex2 = new List<int>(msLevelIndex);
            int targetIndex = msLevelIndex[j];

            // Example: MS1 has two MS2 children and the first has two MS3 children. From
            // [0,0,0,0], +1 gives [0,0,0,1]; the next +1 runs out at MS3, climbs and moves MS2 to
            // 1, giving [0,0,1,-1] since that MS2 has no children; a further +1 climbs to level 1,
            // where the loop stops, and 0 is returned.
            while (j > 1)
            {
              targetIndex += flg;
              Scan upperScan = tmpScan.Parent;
              if ((targetIndex >= 0) && (upperScan.Scans.Count > targetIndex))
              {
                msLevelIndex[j] = targetIndex;
                Scan tmpScan2 = upperScan.Scans[msLevelIndex[j]];
                for (int k = j + 1; k < msLevelIndex.Count; ++k)
                {
                  if ((tmpScan2 == null) || (tmpScan2.Scans.Count == 0))
                  {
                    msLevelIndex[k] = -1;
                  }
                  else
                  {
                    // Stepping forward enters the new branch at its first child; stepping back
                    // enters at its last child.
                    msLevelIndex[k] = (flg > 0 ? 0 : tmpScan2.Scans.Count - 1);
                    tmpScan2 = tmpScan2.Scans[msLevelIndex[k]];
                  }
                }
                break;
              }
              else
              {
                --j;
                targetIndex = msLevelIndex[j];
                tmpScan = tmpScan.Parent;
              }
            }

            // Reports whether any element differs from the path before the step.
            for (int k = 0; k < msLevelIndex.Count; ++k)
            {
              if (msLevelIndex[k] != msLevelIndex2[k])
              {
                ret = 1;
                break;
              }
            }
          }
          return ret;
        }

        /// <summary>
        /// Walks from scans[0], the MS1 root, down levels 2 to msLevel following the shared
        /// msLevelIndex. Example: path [0,0,1,0] at level 3 gives root.Scans[1].Scans[0]. Null when
        /// scans is null, the path is too short, or an index is -1 or out of range.
        /// </summary>
        internal static Scan GetCurrentScan(List<Scan> scans, int msLevel)
        {
            Scan currentScan = null;
        
            if (scans != null)
            {
                currentScan = scans[0];
                for (int i = 2; i <= msLevel; i++)
                {
                    // msLevelIndex is static, so the result follows whichever path was set last.
                    if ((msLevelIndex != null) && (msLevelIndex.Count > msLevel))
                    {
                        int index = msLevelIndex[i];

                        if ((index >= 0) && (index < currentScan.Scans.Count))
                        {
                            currentScan = currentScan.Scans[index];
                        }
                        else
                        {
                            currentScan = null;
                            break;
                        }
                    }
                    else
                    {
                        currentScan = null;
                        break;
                    }
                }
            }
        
            return currentScan;
        }

        /// <summary>
        /// Builds a path list for currentScan: walking up, each scan's position among its parent's
        /// children is stored under its MS level; walking down, first children are marked 0.
        /// Element 0 stays -1. maxLevels must exceed the deepest MsLevel reached.
        /// </summary>
        internal static List<int> getCurrentScanTree(Scan currentScan, Scan topScan, int maxLevels)
        {
            List<int> indexOfMsLevelList = new List<int>(maxLevels);
            for (int i = 0; i < maxLevels; i++)
            {
                indexOfMsLevelList.Add(-1);
            }

            Scan targetScan = currentScan;
            while (true)
            {
                Scan parent = targetScan.Parent;
                if (parent == null)
                    break;

                // The slot is chosen by the scan's own MS level, not by the number of steps
                // climbed.
                int msLevel = targetScan.MsLevel;
                for (int i = 0; i < parent.Scans.Count; ++i)
                {
                    if (parent.Scans[i] == targetScan)
                    {
                        indexOfMsLevelList[msLevel] = i;
                        break;
                    }
                }

                targetScan = parent;
            }

            // Below the current scan the path follows first children down to a leaf.
            targetScan = currentScan;
            while (true)
            {
                if (targetScan.Scans.Count == 0)
                    break;
                indexOfMsLevelList[targetScan.Scans[0].MsLevel] = 0;
                targetScan = targetScan.Scans[0];
            }
            indexOfMsLevelList[1] = 0;//MSMSの２つ目扱いが分岐したので複数立っている可能性が有り。回避用

            return indexOfMsLevelList;
        }
  }
}
