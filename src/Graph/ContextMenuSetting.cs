/*
 * Builds and owns the right-click menu of one graph panel and turns its clicks into calls on the
 * GraphView. The selected graph type, MS level and polarity live in fields. Check marks are
 * computed from these fields only when the menu is built, so every change goes through SetState,
 * disposes the old ContextMenuStrip, then builds and attaches a new one. Each MenuItemState
 * travels in its item's Tag and is read back by the click handlers. The last level-3 selection is
 * kept in menuItemStateSave so the Select MS item can toggle between a search result graph and the
 * graph shown before it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class ContextMenuSetting
    {
        private GraphView graphView;

        /// <summary>
        /// Panel whose ContextMenuStrip is replaced on every rebuild.
        /// </summary>
        private Panel parentPanel;
        /// <summary>
        /// Highest MS level offered. The gType 0 and gType 1 menus each get one entry per level,
        /// from 1 up to this value.
        /// </summary>
        private int maxMsLevel;
        private int selMsLevel;
        /// <summary>
        /// Polarity index from 0 to 2, matching the third menu level. A MenuItemState polarity of
        /// -1 never overwrites this value.
        /// </summary>
        private int selUsePolarity;
        /// <summary>
        /// Graph type: 0 and 1 are the two top-level chart menus and 2 is the Select MS item,
        /// matching the gType of the menu items.
        /// </summary>
        private int selTypeOfBPCTICGraph;

        /// <summary>
        /// Both dialogs are created once and reused on every click rather than created per click.
        /// </summary>
        private SelectMSForm selectMSForm = new SelectMSForm();
        private NumOfIdentifiedChainForm numOfIdentifiedChainForm = new NumOfIdentifiedChainForm();

        private const bool DEFAULT_IS_TIC = false;
        private const int DEFAULT_MSLEVEL = 1;
        /// <summary>
        /// Default polarity index 2 is the last of the three polarity entries built for each MS
        /// level.
        /// </summary>
        private const int DEFAULT_USE_POLARITY = 2;
        private const int DEFAULT_TYPE_BPCTIC_GRAPH = 0;

        private ContextMenuStrip contextMenuStripSetting;
        internal int GetSelTypeOfBPCTICGraph()
        {
            return selTypeOfBPCTICGraph;
        }
        /// <summary>
        /// A value of 0 adds the chart-selection part of the menu, and values above 1 allow the
        /// chain-count entry. The common items are added for every value.
        /// </summary>
        private int splitPanelNo;

        /// <summary>
        /// Index into GraphView's graph lists used by the Difference and chain-count handlers. For
        /// Difference, 0 picks BpcTicOneGraphs and any other value picks MSOneGraphs.
        /// </summary>
        private int panelGroupId;

        public int PanelGroupId
        {
            get { return panelGroupId; }
            set { panelGroupId = value; }
        }

        //SelectMS個数取得
        private int iCount = 0;
        
        /// <summary>
        /// True only for graph type 1.
        /// </summary>
        internal bool GetSelIsTic()
        {
            if (selTypeOfBPCTICGraph == 1)
                return true;
            else
                return false;
        }

        internal int GetSelMsLevel()
        {
            return selMsLevel;
        }

        internal int GetSelUsePolarity()
        {
            return selUsePolarity;
        }

        //for SelectMSの1つめ保存用
        MenuItemState menuItemStateSave = null;

        #region "初期化"
        /// <summary>
        /// Seeds the selection from the GraphView, where a non-positive MS level, or -1 for
        /// polarity or graph type, keeps the default; SpecifiedMsLevel 0, for example, leaves MS
        /// level 1. The selection must be set before GetToolStripMenuItems runs, because the built
        /// items take their check marks from it.
        /// </summary>
        internal ContextMenuSetting(Panel panel, int maxMsLevel, GraphView graphView, int splitPanelNo)
        {
            this.graphView = graphView;
            this.splitPanelNo = splitPanelNo;

            //TIC or BPCの初期値を決定
            selMsLevel = DEFAULT_MSLEVEL;
            if (graphView.SpecifiedMsLevel > 0) selMsLevel = graphView.SpecifiedMsLevel;
            //UsePolarityの初期値を決定
            selUsePolarity = DEFAULT_USE_POLARITY;
            if (graphView.UsePolarity != -1) selUsePolarity = graphView.UsePolarity;  
            //指定されているグラフ種別を選択

            selTypeOfBPCTICGraph = DEFAULT_TYPE_BPCTIC_GRAPH;

            if (graphView.GetTypeOfBPCTICGraph() != -1)
                selTypeOfBPCTICGraph = graphView.GetTypeOfBPCTICGraph(); 
            
            // メニューの長さを決定するために、ここではまだBpcTicOneGraphsに値をセットできない
            // なのでgraphView.SpecifiedMsLevel を使ってメニューの長さを決定する

            this.maxMsLevel = maxMsLevel;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphView));

            contextMenuStripSetting = this.GetToolStripMenuItems(maxMsLevel);
            parentPanel = panel;
            parentPanel.ContextMenuStrip = contextMenuStripSetting;

            //毎回、"Select MS"メニューを押下した時に、２回前に戻る処理を行うので
            //2回めの呼び出し時にここで初期化しないように_nullにて判断する
            if (menuItemStateSave == null)
                menuItemStateSave = new MenuItemState(
                                            1,selTypeOfBPCTICGraph, selMsLevel, selUsePolarity);
        }

        /// <summary>
        /// Panel number 0 gives the full menu, including the chart and Select MS entries.
        /// </summary>
        internal ContextMenuSetting(Panel panel, int maxMsLevel, GraphView graphView)
            : this(panel, maxMsLevel, graphView, 0)
        {
        }
        #endregion

        #region "コンテキストメニューの作成"
        /// <summary>
        /// Item order matters: difference is always added first, and toolDifference_click finds it
        /// as Items[0].
        /// </summary>
        private ContextMenuStrip GetToolStripMenuItems(int maxMsLevel)
        {
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

            ToolStripMenuItem toolDifference = new ToolStripMenuItem("difference");

            ToolStripMenuItem toolClipboard = new ToolStripMenuItem("clipboard");
            ToolStripMenuItem toolAllClipboard = new ToolStripMenuItem("clipboard");

            ToolStripMenuItem toolMSInfo = new ToolStripMenuItem("info-all");
            ToolStripMenuItem toolGraphInfo = new ToolStripMenuItem("info-selected");
            ToolStripMenuItem toolMSImage = new ToolStripMenuItem("image-all");
            ToolStripMenuItem toolGraphImage = new ToolStripMenuItem("image-selected");
            ToolStripMenuItem toolNumberOfIdentifiedChain = new ToolStripMenuItem("number of identified chain");
            ToolStripMenuItem toolExport = new ToolStripMenuItem("export");

            //Clipboard
            toolClipboard.Click += new System.EventHandler(toolClipboard_Click);
            toolAllClipboard.Click += new System.EventHandler(toolAllClipboard_Click);

            //MenuStripにMenuを追加する
            contextMenuStrip.Items.Add(toolDifference);

            contextMenuStrip.Items.Add(toolExport);
            // The chain-count entry appears only on panels numbered above 1 whose view is at tree
            // node level 2.
            if (splitPanelNo > 1)
            {
                if (graphView.TreeNodeLevel == 2)
                {
                    //トリプル/四重極の場合可能
                    contextMenuStrip.Items.Add(toolNumberOfIdentifiedChain);
                    toolNumberOfIdentifiedChain.Click += new EventHandler(toolNumberOfIdentifiedChain_Click);
                }
            }

            toolExport.DropDownItems.Add(toolMSInfo);
            toolExport.DropDownItems.Add(toolGraphInfo);
            toolMSInfo.DropDownItems.Add(toolAllClipboard);
            toolGraphInfo.DropDownItems.Add(toolClipboard);

            toolExport.DropDownItems.Add(toolMSImage);
            toolExport.DropDownItems.Add(toolGraphImage);

            toolMSImage.Click += new System.EventHandler(toolAllExport_Click);
            toolGraphImage.Click += new System.EventHandler(toolExport_Click);
            toolDifference.Click += new System.EventHandler(toolDifference_click);

            #region "メニューの下地を作る"
            // With maxMsLevel 3, each chart menu gets three MS-level entries with three polarity
            // entries each, so nine leaves per chart. With maxMsLevel 0, the chart menus have no
            // children.
            if (splitPanelNo == 0)
            {
                contextMenuStrip.Items.Add(new ToolStripSeparator());
           
                ToolStripMenuItem toolCreateTIC, toolCreateBPC, toolSelectMS;
                ToolStripMenuItem tMenuLevel2, tMenuLevel3;

                // トップメニュー
                toolCreateTIC = GetToolStripMenuItem(1, 0, 0, -1);
                contextMenuStrip.Items.Add(toolCreateTIC);

                // MSLEVEL／極性
                //最大MSレベル毎のループ
                for (int iMsLevelCount = 1; iMsLevelCount <= maxMsLevel; iMsLevelCount++)
                {
                    tMenuLevel2 = GetToolStripMenuItem(2, 0, iMsLevelCount, -1);
                    //-------> Begin -------> 極性毎のループ
                    for (int nUsePolarityCount = 0; nUsePolarityCount <= 2; nUsePolarityCount++)
                    {
                        tMenuLevel3 = this.GetToolStripMenuItem(3, 0, iMsLevelCount, nUsePolarityCount);
                        tMenuLevel2.DropDownItems.Add(tMenuLevel3);
                    }   //---------------------------------------------->  End
                    toolCreateTIC.DropDownItems.Add(tMenuLevel2);
                }

                // トップメニュー
                toolCreateBPC = GetToolStripMenuItem(1, 1, 0, -1);
                contextMenuStrip.Items.Add(toolCreateBPC);

                // MSLEVEL／極性
                //最大MSレベル毎のループ
                for (int iMsLevelCount = 1; iMsLevelCount <= maxMsLevel; iMsLevelCount++)
                {
                    tMenuLevel2 = GetToolStripMenuItem(2, 1, iMsLevelCount, -1);
                    //-------> Begin -------> 極性毎のループ
                    for (int nUsePolarityCount = 0; nUsePolarityCount <= 2; nUsePolarityCount++)
                    {
                        tMenuLevel3 = this.GetToolStripMenuItem(3, 1, iMsLevelCount, nUsePolarityCount);
                        tMenuLevel2.DropDownItems.Add(tMenuLevel3);
                    }   //---------------------------------------------->  End
                    toolCreateBPC.DropDownItems.Add(tMenuLevel2);
                }

                // Extracted ion chromatogram
                toolSelectMS = GetToolStripMenuItem(1, 2, 0, -1);
                toolSelectMS.Click += new EventHandler(toolSelectMS_Click);
                contextMenuStrip.Items.Add(toolSelectMS);
            }
            #endregion
            //------------
            return contextMenuStrip;
        }
        #endregion

        /// <summary>
        /// Every item, including submenu parents, stores its MenuItemState in Tag and uses the
        /// shared click handler. Check marks cascade: with selected type 1, MS level 2 and polarity
        /// 0, the gType 1 top item, its MS2 entry and that entry's polarity-0 entry are checked,
        /// and nothing under gType 0 is.
        /// </summary>
        private ToolStripMenuItem GetToolStripMenuItem(int menuLevel, int gType, int msLevel, int usePolarity)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            MenuItemState st = new MenuItemState(
                                        menuLevel,
                                        gType, msLevel, usePolarity);           
            menuItem.Tag = st;
            menuItem.Text = st.GetText();
            menuItem.Click += new EventHandler(toolStripMenuItemSetting_Click);

            // itemが現末時点で表示しているグラフかどうかで状態を決定する。
            switch (menuLevel)
            {
                case 1:
                    //「TIC 」or「BPC」の項目に対し、チェック状態を決定
                        menuItem.Checked = (gType == selTypeOfBPCTICGraph);
                        break;
                case 2:
                    if (gType == selTypeOfBPCTICGraph)
                    {
                        //「TIC MS1」or「BPC MS2」の項目に対し、チェック状態を決定
                        menuItem.Checked = (msLevel == selMsLevel);
                    }
                    else
                    {
                        menuItem.Checked = false;
                    }
                    break;
                case 3:
                    if (gType == selTypeOfBPCTICGraph &&
                        msLevel == selMsLevel &&
                        usePolarity == selUsePolarity)
                    {
                        //「TIC MS1+」の項目に対し、チェック状態を決定
                        menuItem.Checked = true;
                    }
                    break;
            }
            return menuItem;
        }

        /// <summary>
        /// Only level-3 clicks change the graph, but every level ends by saving the view info.
        /// </summary>
        internal void toolStripMenuItemSetting_Click(object sender, EventArgs e)
        {
            // TICかBPCを振り分ける。
            ToolStripMenuItem obj = ((ToolStripMenuItem)sender);
            MenuItemState state = (MenuItemState)obj.Tag;

            switch (state.GetMenuLevel())
            {
                case 1:
                    //--------------------------------------------
                    //選択した「TIC」or「BPC」を画面に表示
                    //--------------------------------------------
                    break;

                case 2:     // TIC or BPC以下のメニュー
                    //--------------------------------------------
                    //選択したMSレベルを画面に表示
                    //--------------------------------------------
                    break;

                case 3:     //MSレベル & 極性のメニュー

                    //保存された表示範囲は前のグラフのもの：種別・MSレベル・極性が変わるなら使わない
                    bool isOtherGraph = state.GetTypeOfBPCTICGraph() != menuItemStateSave.GetTypeOfBPCTICGraph() || state.GetMsLevel() != menuItemStateSave.GetMsLevel() || state.GetUsePolarity() != menuItemStateSave.GetUsePolarity();
                    //Select MSの保存用
                    iCount = 0;
                    // The comparison above must use the old saved state, so it runs before this
                    // overwrite. Resetting iCount makes the next Select MS click open the search
                    // dialog instead of restoring.
                    menuItemStateSave = state;

                    // Type 2 means a Select MS graph is showing, so the chart is rebuilt with
                    // CreateBpcTic instead of the Update calls used otherwise.
                    if (graphView.GetTypeOfBPCTICGraph() == 2)
                    {
                        //CreateBpcTicの場合
                        //--------------------------------------------
                        //グラフ画面の状態を変更し、再描画 
                        //--------------------------------------------
                        SetState(state);
                        contextMenuStripSetting.Dispose();
                        contextMenuStripSetting = GetToolStripMenuItems(maxMsLevel);
                        parentPanel.ContextMenuStrip = contextMenuStripSetting;

                        //CreateBpcTicとしての動作
                        graphView.CreateBpcTic(state.GetTypeOfBPCTICGraph(), state.GetMsLevel(), state.GetUsePolarity());
                    }
                    else
                    {
                        //--------------------------------------------
                        //グラフ画面の状態を変更し、再描画 
                        //--------------------------------------------
                        SetState(state);
                        contextMenuStripSetting.Dispose();
                        contextMenuStripSetting = GetToolStripMenuItems(maxMsLevel);
                        parentPanel.ContextMenuStrip = contextMenuStripSetting;
                        graphView.SetTypeOfBPCTICGraph(state.GetTypeOfBPCTICGraph());

                        //CreateMSの場合
                        if (state.GetUsePolarity() == -1)
                        {
                            //MS1,MS2.....を表示するとき
                            //MS1 = TIC、　"BPC MS2..."　でも使用
                            graphView.UpdateMsLevel(state.GetMsLevel());
                        }
                        else
                        {
                            //TIC MS1+,-,Allを表示するとき
                            //BPC MS2+,-,Allを表示するとき
                            graphView.UpdateBpcTic(state.GetTypeOfBPCTICGraph(), state.GetMsLevel(), state.GetUsePolarity());
                        }
                    }
                    // The first BpcTicOneGraphs panel group's default button handler runs only
                    // when type, MS level or polarity changed.
                    if (isOtherGraph) graphView.BpcTicOneGraphs[0].GetBpcTicPanelGroup().defaultButton_Click(null, null);
                    break;
            }
            graphView.SaveGraphViewInfo_Sub();
        }


        //*******************************************************
        //更新処理
        //*******************************************************
        private void SetState(MenuItemState menuItemState)
        {
            // A state with polarity -1, such as the Select MS item, keeps the current polarity.
            // Type and MS level are always taken, so choosing Select MS sets the MS level to 0.
            if (menuItemState.GetUsePolarity() != -1)
            {
                selUsePolarity = menuItemState.GetUsePolarity();
            }
            selTypeOfBPCTICGraph = menuItemState.GetTypeOfBPCTICGraph();

            //Polarity(+/-/All)を表示する際に、 TIC MSxの表示に戻る問題に対処するために
            selMsLevel = menuItemState.GetMsLevel();
        }
        //*******************************************************
        //toolClipboard_Click イベント
        //*******************************************************
        private void toolClipboard_Click(object sender, EventArgs e)
        {
            // Copies only this panel's plot information, while the info-all item forwards to the
            // view's toolbar handler.
            graphView.clipPlotInformation(splitPanelNo);
        }

        private void toolAllClipboard_Click(object sender, EventArgs e)
        {
            graphView.toolStripButtonInfo_Click(sender, e);
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            graphView.ExportPlotAsImage(splitPanelNo);
        }

        private void toolAllExport_Click(object sender, EventArgs e)
        {
            graphView.toolStripButtonExport_Click(sender, e);
        }

        private void toolSelectMS_Click(object sender, EventArgs e)
        {
            // iCount is above 0 only after a successful search, so this click toggles back: the
            // saved state is restored and the chart it names is recreated.
            if (iCount > 0)
            {
                iCount = 0;

                SetState(menuItemStateSave);
                contextMenuStripSetting.Dispose();
                contextMenuStripSetting = GetToolStripMenuItems(maxMsLevel);
                parentPanel.ContextMenuStrip = contextMenuStripSetting;

                //Create
                graphView.CreateBpcTic(
                    menuItemStateSave.GetTypeOfBPCTICGraph(),
                    menuItemStateSave.GetMsLevel(),
                    menuItemStateSave.GetUsePolarity()
                );
                graphView.SaveGraphViewInfo_Sub();
            }
            else
            {
                if (graphView.Analysis.GraphViewInfo.SelectMSQuery != null)
                {
                    // A new SelectMSQuery is built from the stored one rather than handing the
                    // stored instance to the dialog.
                    selectMSForm.SelectMSQuery = new SelectMSQuery(graphView.Analysis.GraphViewInfo.SelectMSQuery);
                }
                else
                {
                    selectMSForm.SelectMSQuery = graphView.GetDefaultSelectMSQuery();
                }

                selectMSForm.StartPosition = FormStartPosition.CenterParent;
                selectMSForm.ShowDialog();

                // Cancelling the dialog leaves the selection and the graph unchanged.
                if (selectMSForm.DialogResult == DialogResult.OK)
                {
                    PeakSearcher peakSearcher = new PeakSearcher();
                    List<PeakSearchResult> results = peakSearcher.execute(graphView.MsData, selectMSForm.SelectMSQuery);
                    // An empty result only shows a message; the state, menu and graph change only
                    // when something matched.
                    if (results.Count > 0)
                    {
                        iCount = iCount + 1;
                        MessageBox.Show("Your search can be matched.", "GlyfinTMS");

                        // sender is the Select MS item, so its Tag state (gType 2) becomes the
                        // selection and the rebuilt menu checks that item.
                        MenuItemState menuItemState = (MenuItemState)(sender as ToolStripMenuItem).Tag;
                        SetState(menuItemState);
                        contextMenuStripSetting.Dispose();
                        contextMenuStripSetting = GetToolStripMenuItems(maxMsLevel);
                        parentPanel.ContextMenuStrip = contextMenuStripSetting;

                        // Create is used when coming from a chart, and Update when a Select MS
                        // graph is already showing.
                        if (graphView.GetTypeOfBPCTICGraph() != 2)
                        {
                            //Selected Ion Chromatogram
                            graphView.CreateSelectMS(selectMSForm.SelectMSQuery, results);
                        }
                        else
                        {
                            //Selected Ion Chromatogram
                            graphView.UpdateSelectMS(selectMSForm.SelectMSQuery, results);
                        }

                        graphView.InitializeScanIndexes();
                    }
                    else
                    {
                        MessageBox.Show("Your search can't be matched.", "GlyfinTMS");
                    }
                }
            }
        }

        private void toolNumberOfIdentifiedChain_Click(object sender, EventArgs e)
        {
            numOfIdentifiedChainForm.graphView = graphView;
            // Fetches the result for the scan selected in this panel group's MS graph, looked up
            // by the scan's Num.
            numOfIdentifiedChainForm.Result = graphView.Analysis.GetResult(graphView.MSOneGraphs[panelGroupId].SelectedScan.Num);
            numOfIdentifiedChainForm.StartPosition = FormStartPosition.CenterParent;
            numOfIdentifiedChainForm.ShowDialog();
            return;
        }

        /// <summary>
        /// Differenceメニューをクリックしたときの処理
        /// </summary>
        private void toolDifference_click(object sender, EventArgs e)
        {
            bool isCheck = false;
            ToolStripMenuItem item = (ToolStripMenuItem)contextMenuStripSetting.Items[0];

            // The inverse of the current check is requested, but the returned flag, not the
            // request, becomes the new check. A switch the panel group refuses therefore leaves
            // the mark as it was.
            if (panelGroupId == 0)
                isCheck = graphView.BpcTicOneGraphs[panelGroupId].GetBpcTicPanelGroup().SelectDifferent(!item.Checked);
            else
                isCheck = graphView.MSOneGraphs[panelGroupId].GetMSPanelGroup().SelectDifferent(!item.Checked);
            item.Checked = isCheck;
            return;
        }
    }
}
