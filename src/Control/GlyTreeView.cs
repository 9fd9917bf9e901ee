/*
 * Keeps a three-level WinForms tree of opened analysis results. A level-0 node is tagged with an
 * AnalysisResult, its single level-1 child with the RawData, and level-2 children with
 * AnalysisTree objects for further analyses. CreateTreeNode opens a .gly result directly, builds a
 * result from an mzXML file, or first converts any other raw file to a temporary mzXML, and
 * attaches a GraphView window to the new result. currentTreeNode is the shared cursor:
 * setSelectedNode copies the outgoing node's graph layout into its Analysis before moving the
 * highlight, and the getters and SetGraphViewLevel read that cursor. Save, close and exit
 * operations climb from the TreeView's selected node to its level-0 root, so the right node has to
 * be selected first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;
using Jp.Go.Renlemex.Glyfin.Sample;
using Jp.Go.Renlemex.Glyfin.Control;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// Wraps a TreeView owned by the main form and ties each result node to its AnalysisEntry, its
    /// graph window and the shared AnalysisFacade.
    /// </summary>
    class GlyTreeView
    {
        protected TreeView treeView1;
        protected Sample.Sample mainForm;
        protected AnalysisFacade analysisFacade;
        /// <summary>
        /// The node treated as current for graph layout and highlighting. It is never null: it
        /// starts as a detached TreeNode, whose Level is 0, so the first setSelectedNode call skips
        /// the layout capture.
        /// </summary>
        protected TreeNode currentTreeNode;
        /// <summary>
        /// Back color restored on a node when it stops being current; the constructor takes it from
        /// a fresh TreeNode, so it is the default node color.
        /// </summary>
        protected Color nodeBackGroundColor;
        /// <summary>
        /// Highlight color given to the current node by setSelectedNode and createTreeNode.
        /// </summary>
        protected Color selectedNodeBackGroundColor = Color.Gainsboro;

        internal GlyTreeView()
        {
        }

        internal GlyTreeView(TreeView treeView, Sample.Sample parentForm,AnalysisFacade facade )
        {
            this.treeView1 = treeView;
            this.mainForm = parentForm;
            analysisFacade = facade;
            currentTreeNode = new TreeNode();
            // Records a new node's default back color so highlighted nodes can be reset to it.
            nodeBackGroundColor = currentTreeNode.BackColor;
        }

        internal TreeView TreeView1
        {
            get { return treeView1; }
            set { treeView1 = value;}
        }

        internal TreeNode CurrentTreeNode
        {
            get { return currentTreeNode;}
            set { currentTreeNode = value;}
        }

        internal Color NodeBackGroundColor
        {
            get { return nodeBackGroundColor;}
            set { nodeBackGroundColor = value;}
        }

        internal Color SelectedNodeBackGroundColor
        {
            get { return selectedNodeBackGroundColor;}
            set { selectedNodeBackGroundColor = value;}
        }

        /// <summary>
        /// Maps the current node to its owning result by tree level: a level-0 node carries the
        /// result itself, a level-1 node takes it from its parent, and a level-2 node goes through
        /// the AnalysisTree's Parent. Any other level yields null.
        /// </summary>
        internal AnalysisResult getCurrentAnalysisResult()
        {
            AnalysisResult result = null;
            if ( CurrentTreeNode.Level == 1 ) 
            {
                result = (AnalysisResult)CurrentTreeNode.Parent.Tag;
            }
            else if ( CurrentTreeNode.Level == 2 )   
            {   
                AnalysisTree tree = (AnalysisTree)CurrentTreeNode.Tag ;
                result = tree.Parent;
            }
            else if ( CurrentTreeNode.Level == 0 )
            {
                result = (AnalysisResult)CurrentTreeNode.Tag ;
            }
            return result;
        }

        /// <summary>
        /// Returns the analysis of a level-1 or level-2 current node by reading its Tag as an
        /// AnalysisTree; a level-0 node yields null.
        /// </summary>
        internal Analysis getCurrentAnalysis()
        {
            Analysis analysis = null;
            if ( CurrentTreeNode.Level == 2 ||  CurrentTreeNode.Level == 1  )  
            {                
                AnalysisTree tree = (AnalysisTree)CurrentTreeNode.Tag;
                analysis = tree.Analysis;
            }            
            return analysis;
        }

        /// <summary>
        /// Same level test as getCurrentAnalysis, but returns the AnalysisTree from the Tag itself.
        /// </summary>
        internal AnalysisTree getCurrentAnalysisTree()
        {
            AnalysisTree tree = null;
            if ( CurrentTreeNode.Level == 2 ||  CurrentTreeNode.Level == 1  )  
            {                
                tree = (AnalysisTree)CurrentTreeNode.Tag;
            }            
            return tree;
        }


        /// <summary>
        /// Opens a file into the tree by its name. An existing file ending in "mzXML" is loaded as
        /// it is, and an existing file ending in "gly" is restored as a saved result. Anything
        /// else, including a missing file, goes to the raw-data converter. Each branch reports a
        /// failure in a message box and closes any result node it had already added.
        /// </summary>
        internal void CreateTreeNode(string strFileName, List<GraphView> graphViews)
        {
            AnalysisResult result = null;

            //convert raw data file of maldi-tof
            MzXMLConverterFactory factory = new MzXMLConverterFactory();
            // The factory takes its converter settings from the main form's properties but is used
            // only by the raw-data branch.
            factory.ConvertTools = mainForm.Properties.ConverterTools;
            factory.MassWolfCutoff = mainForm.Properties.BrukerCutoff;

            if ( System.IO.File.Exists( strFileName ) && strFileName.EndsWith("mzXML")  ) 
            {
                // The node count taken before loading tells the catch block whether a result node
                // was already added and must be closed.
                int nodeCount = TreeView1.Nodes.Count;
                try 
                {
                    // The mzXML file is passed as both the mzXML path and the raw-data path, and
                    // the Bruker flag is false.
                    createTreeNode(strFileName, strFileName, false); 
                }
                catch (Exception exception)
                {
                    string message = "can't read " + strFileName + ".";
                    if (exception is OutOfMemoryException)
                    {
                        message += " [OUT OF MEMORY]";
                    }

                    MessageBox.Show(
                        message 
                        , strFileName 
                        ,  MessageBoxButtons.OK ,MessageBoxIcon.Hand);
                    // CloseNode closes the result of the selected node. The new result node is
                    // selected right after it is added, so this removes the partly built result.
                    if (TreeView1.Nodes.Count > nodeCount)
                        CloseNode();
                }
            }
            else if (  System.IO.File.Exists( strFileName ) && strFileName.EndsWith("gly")  )
            {
                int nodeCount = TreeView1.Nodes.Count;
                try 
                {
                    result = new AnalysisResult();
                    RawData rawData = new RawData();

                    // Reads the saved entry, with its analyses and MS data, from the .gly file.
                    result.AnalysisEntry = analysisFacade.LoadEntry(new FileInfo(strFileName));
                    

                    rawData.RawDataFile = result.AnalysisEntry.RawDataName;
                    result.RawData = rawData;                                       //tree
                    result.ResultFile = strFileName;     

                    // The highest MS level in the data sets the size of each panel-status list;
                    // for example, a maximum level of 2 gives lists of 3 entries.
                    int maxMSLevel = result.AnalysisEntry.MsData.GetMaxMsLevel();

                    // GraphViewStatus
                    InitGraphViewStatus(result);

                    //実際の表示範囲保持用
                    List<PanelGroupStatus> listL1;
                    // The level-1 list keeps the display range used while the raw-data node is
                    // shown.
                    CreateListPanelGroupStatus(out listL1, maxMSLevel);
                    result.GraphViewStatus.GraphStatusL1 = listL1;

                    TreeNode rawDataNode = new TreeNode(Path.GetFileName(rawData.RawDataFile));
                    rawDataNode.Tag = rawData;                                  //tree
                                        
                    // The raw-data node's menu has a single item; rawDataMenu_Click handles it
                    // without checking which item was clicked.
                    ContextMenuStrip rawDataMenu = new ContextMenuStrip();
                    rawDataMenu.Items.Add("Add Analysis");  
                    rawDataMenu.ItemClicked += new ToolStripItemClickedEventHandler(rawDataMenu_Click);
                    rawDataNode.ContextMenuStrip = rawDataMenu;

                    // level 2
                    List<Analysis> analysises = result.AnalysisEntry.Analysises;
                    int idx = 0;
                    TreeNode defaultAnalysisNode = null;
                    bool isCreateDefaultAnalysisNode = false;
                    // The first analysis belongs to the raw-data node, and each later one becomes
                    // a level-2 node. For example, three saved analyses give the raw-data node one
                    // analysis and two child nodes, and the first child becomes the default
                    // selection.
                    foreach( Analysis analysis in analysises) // DEFAULTに設定されたAnalysisで処理する
                    {
                        if ( idx == 0 )
                        {
                            rawData.Analysis = analysis;                        //tree
                        }
                        else
                        {
                            AnalysisTree analysisTree = new AnalysisTree();      //tree
                            analysisTree.Analysis = analysis;
                            analysisTree.Parent = result;

                            TreeNode analysisNode = new TreeNode( analysis.Name);
                            analysisNode.Tag = analysisTree;

                            //Context Menu
                            ContextMenuStrip analysisMenu = new ContextMenuStrip();
                            analysisMenu.Items.Add("Rename", null, new System.EventHandler(AnalysisRename));
                            analysisMenu.Items.Add("Set Default", null, new System.EventHandler(AnalysisSetDefault));
                            analysisMenu.Items.Add("Delete", null, new System.EventHandler(AnalysisDelete));
                            analysisMenu.Items.Add("-");
                            analysisMenu.Items.Add("Show Parameters", null, new System.EventHandler(AnalysisParameters));
                            analysisNode.ContextMenuStrip = analysisMenu;

                            rawDataNode.Nodes.Add(analysisNode);
                            rawDataNode.Expand();
                            // Only the first level-2 node created is kept as the node selected
                            // after loading.
                            if ( isCreateDefaultAnalysisNode == false )
                            {
                                defaultAnalysisNode = analysisNode;
                                isCreateDefaultAnalysisNode = true;
                                
                            }
                        }
                       
                        // Each analysis, the first one included, appends one panel-status list and
                        // one BPC/TIC menu status, so three analyses append three of each.
                        maxMSLevel = result.AnalysisEntry.MsData.GetMaxMsLevel();
                        List<PanelGroupStatus> list;
                        CreateListPanelGroupStatus(out list, maxMSLevel);
                        result.GraphViewStatus.ArrGraphStatusL2.Add(list);
                        result.GraphViewStatus.ArrBpcTicMenuStatusL2.Add(new BpcTicMenuStatus());
                        idx ++;
    

                    }

                    // level 0
                    TreeNode resultNode = new TreeNode(Path.GetFileName(result.ResultFile));
                    resultNode.Tag = result;                                    //tree
                    resultNode.Nodes.Add(rawDataNode);
                    resultNode.Expand();
                    // The result node is added to the tree before setSelectedNode, so a failure
                    // after this point leaves a node for the catch block to close.
                    TreeView1.Nodes.Add(resultNode);

                    // Selecting the node now sets currentTreeNode, which SetGraphViewLevel reads
                    // below when it tags the new graph view.
                    if(  isCreateDefaultAnalysisNode )
                    {
                        setSelectedNode(defaultAnalysisNode); 
                    }
                    else
                    {
                        setSelectedNode(rawDataNode); 
                    }

                    

                    if ( result.AnalysisEntry != null)
                    {
                        if (result.GraphView != null )
                        {
                            result.GraphView.Close();
                        }
                        GraphView graphView = new GraphView();
                        graphView.AnaResult = result;
                        SetGraphViewLevel(graphView);
                        // The graph is drawn for the same analysis whose node was just selected:
                        // the first child analysis if one exists, otherwise the raw data's
                        // analysis.
                        if (isCreateDefaultAnalysisNode == true)
                        {
                            AnalysisTree tree = (AnalysisTree)defaultAnalysisNode.Tag;
                            graphView.CreateGraphView(mainForm, tree.Analysis, result.AnalysisEntry.MsData, result.AnalysisEntry, analysisFacade.UserDefaultConfig);
                        }
                        else
                        {
                            graphView.CreateGraphView(mainForm, rawData.Analysis, result.AnalysisEntry.MsData, result.AnalysisEntry, analysisFacade.UserDefaultConfig);
                        }
                        // Before a previous window is replaced, its split sizes and BPC/TIC menu
                        // state are saved.
                        if (result.GraphView != null)
                        {
                            result.GraphView.SaveSplitContainerSize();
                            result.GraphView.SaveBpcTicMenuStatus();
                        }
                        result.GraphView = graphView;
                    }
                    // Maximizes the graph window when this result is the only top-level node.
                    maximizeSubWindow(result);
                }
                catch(Exception exception) {

                    // Unlike the mzXML branch, this message does not mention running out of
                    // memory.
                    MessageBox.Show(
                          "can't read " + strFileName + "."
                        , strFileName
                        , MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    if (TreeView1.Nodes.Count > nodeCount)
                        CloseNode();
                }

            }
            else
            {// RAW データ　處理 //mzXMLConvert
                // The factory chooses a converter for the raw file; execute returns the path of a
                // temporary mzXML file.
                MzXMLConverter converter = factory.create(strFileName);
                int nodeCount = TreeView1.Nodes.Count;
                string retFilePath = null;
                try
                {
                    retFilePath = converter.execute(strFileName);
                    createTreeNode(retFilePath, strFileName,true);//if 処理　　mzXML変更　filepath
                    // The temporary mzXML is deleted once it has been loaded. The tree keeps the
                    // original raw file as RawDataFile.
                    System.IO.File.Delete(retFilePath);

                }
                catch (Exception exception)
                {
                   MessageBox.Show(
                          "can't create mzXML"
                        , strFileName
                        , MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // The temporary file is removed on failure only if conversion had already
                    // returned a path.
                    if (retFilePath != null)
                        System.IO.File.Delete(retFilePath);
                    if (TreeView1.Nodes.Count > nodeCount)
                        CloseNode();
                }
            }
        }

        /// <summary>
        /// Builds a new result from an mzXML file. It loads the MS data, creates and analyzes a
        /// single analysis for the raw data, adds a level-0 node with one raw-data child, and opens
        /// a graph window. rawDataFilePath is the name shown and stored as the raw data's name, and
        /// it can differ from the mzXML path when the file was converted.
        /// </summary>
        private void createTreeNode(string mzXMLFilePath, string rawDataFilePath, Boolean isBruker )
        {

            AnalysisResult result = new AnalysisResult();
            RawData rawData = new RawData();

            rawData.MzXMLFile     = mzXMLFilePath;
            rawData.RawDataFile   = rawDataFilePath;            
            result.RawData = rawData;            
            // The result gets a default result file name, which is the path SaveNode writes to
            // until Save As changes it.
            result.createDefaultResultFileName();
            result.AnalysisEntry = analysisFacade.LoadMsData(new FileInfo(rawData.MzXMLFile));
            result.AnalysisEntry.RawDataName = rawDataFilePath;
            rawData.Analysis = result.AnalysisEntry.CreateAnalysis();
            
            //-- tree
            List<Model.AnalysisTask> tasks = rawData.Analysis.Analyze();
            foreach (AnalysisTask task in tasks)
            {
                task.Init();
            }            

            int maxMSLevel = result.AnalysisEntry.MsData.GetMaxMsLevel();
            InitGraphViewStatus(result);  
            //実際の表示範囲保持用        
            List<PanelGroupStatus> listL1;
            CreateListPanelGroupStatus(out listL1, maxMSLevel);
            result.GraphViewStatus.GraphStatusL1 = listL1;

            TreeNode rawDataNode = new TreeNode(Path.GetFileName(rawData.RawDataFile));
            rawDataNode.Tag = rawData;                                  //tree           
                                        
            ContextMenuStrip rawDataMenu = new ContextMenuStrip();
            rawDataMenu.Items.Add("Add Analysis");      
            rawDataMenu.ItemClicked += new ToolStripItemClickedEventHandler(rawDataMenu_Click);
            rawDataNode.ContextMenuStrip = rawDataMenu;

            //--- tree node
            TreeNode resultNode = new TreeNode(Path.GetFileName(result.ResultFile));
            resultNode.Tag = result;                                    //tree
            resultNode.Nodes.Add(rawDataNode);  
            resultNode.Expand();
            TreeView1.Nodes.Add(resultNode);

            // The first selection stores the previously current node's layout and makes the
            // raw-data node current before the graph view is tagged with its level.
            setSelectedNode(rawDataNode);

          
            //--- graphView
            GraphView graphView;

            if ( result.AnalysisEntry  != null)
            {
                graphView = new GraphView();                
                graphView.AnaResult = result;
                SetGraphViewLevel(graphView);  
                // The Bruker flag records whether the data came through the converter branch.
                rawData.Analysis.Bruker = isBruker;
                graphView.CreateGraphView(mainForm, rawData.Analysis, result.AnalysisEntry.MsData, 
                    result.AnalysisEntry, analysisFacade.UserDefaultConfig);
                
                if (result.GraphView != null)
                {
                    result.GraphView.SaveSplitContainerSize();
                    result.GraphView.SaveBpcTicMenuStatus();
                }

                result.GraphView = graphView;                
            }       
            // The highlight is moved by hand here as well as through setSelectedNode.
            currentTreeNode.BackColor = nodeBackGroundColor;
            currentTreeNode = rawDataNode;
            currentTreeNode.BackColor = selectedNodeBackGroundColor;

            // The raw-data node is current by now, so this second call goes through
            // setSelectedNode's layout-capture branch against the graph view just created.
            setSelectedNode(rawDataNode);
            maximizeSubWindow(result);
        }

        /// <summary>
        /// Maximizes a result's graph window only when the tree holds exactly one top-level node,
        /// so only a lone open file fills the parent window.
        /// </summary>
        private void maximizeSubWindow(AnalysisResult result)
        {
            
            if (result != null)
            {
                    if (treeView1.Nodes.Count == 1)
                    {

                        result.GraphView.WindowState = FormWindowState.Maximized;
                    }

            }


        }

        /// <summary>
        /// Replaces the result's graph status with a fresh GraphViewStatus; a null result is
        /// ignored.
        /// </summary>
        private void InitGraphViewStatus(AnalysisResult ar)
        {
            if (ar == null) return;

            ar.GraphViewStatus = new GraphViewStatus();
        }


        /// <summary>
        /// Adds a new analysis under the selected raw-data node and opens AnalysisForm for it. The
        /// node is added before the dialog so it is current while the dialog runs. It stays only if
        /// the dialog returns OK, and Cancel removes both the analysis and the node.
        /// </summary>
        internal void rawDataMenu_Click(object sender, System.EventArgs e)
        {
            ((ToolStripDropDown)sender).Close(); // Monoでは開いたままダイアログを出すとメニューが残るため先に閉じる
            // No analysis is added while the main form reports a background analysis in progress.
            if (this.mainForm.IsAnalyzing)
            {
                System.Windows.Forms.MessageBox.Show("Another analysis is running in the background.", "GlyfinTMS");
                return;
            }

            // The selected node is taken as the raw-data node, and its parent must be the level-0
            // node tagged with the result.
            TreeNode rawDataNode = this.TreeView1.SelectedNode;
            TreeNode resultNode = rawDataNode.Parent;
            AnalysisResult result=  (AnalysisResult)resultNode.Tag;
            AnalysisTree tree = new AnalysisTree();

            tree.Analysis = result.AnalysisEntry.CreateAnalysis(rawDataNode);
            tree.Parent = result;
            

            TreeNode analysisNode = new TreeNode(tree.Name);
            analysisNode.Tag = tree;

            //Context Menu
            ContextMenuStrip analysisMenu = new ContextMenuStrip();
            analysisMenu.Items.Add("Rename", null, new System.EventHandler(AnalysisRename));
            analysisMenu.Items.Add("Set Default", null, new System.EventHandler(AnalysisSetDefault));
            analysisMenu.Items.Add("Delete", null, new System.EventHandler(AnalysisDelete));
            analysisMenu.Items.Add("-");
            analysisMenu.Items.Add("Show Parameters", null, new System.EventHandler(AnalysisParameters));          
            analysisNode.ContextMenuStrip = analysisMenu;

            rawDataNode.Nodes.Add(analysisNode);
            rawDataNode.Expand();
            TreeView1.Refresh();
            TreeView1.SelectedNode = analysisNode;
            // Selecting the new node saves the layout of the node that was current and makes the
            // new analysis current.
            setSelectedNode(analysisNode);

            //dialog 
            this.mainForm.AnalysisForm = new AnalysisForm();
            this.mainForm.AnalysisForm.MainForm = this.mainForm;
            // The dialog starts from the system default configuration, not from the user default.
            this.mainForm.AnalysisForm.UserDef = analysisFacade.SystemDefaultConfig;
            this.mainForm.AnalysisForm.Analysis = tree.Analysis;
            this.mainForm.AnalysisForm.init();
            this.mainForm.AnalysisForm.ShowDialog();


            // On OK the result gets the same pair of status entries that loading a .gly file gives
            // each analysis; for any other dialog result except Cancel, neither branch runs.
            if (DialogResult.OK == mainForm.AnalysisForm.DialogResult)
            {
                int maxMSLevel = result.AnalysisEntry.MsData.GetMaxMsLevel();
                List<PanelGroupStatus> list = null;
                CreateListPanelGroupStatus(out list, maxMSLevel);
                result.GraphViewStatus.ArrGraphStatusL2.Add(list);
                result.GraphViewStatus.ArrBpcTicMenuStatusL2.Add(new BpcTicMenuStatus());
                                             
            }
            else if (DialogResult.Cancel == mainForm.AnalysisForm.DialogResult)
            {
                result.AnalysisEntry.RemoveAnalysis(tree.Analysis);
                analysisNode.Remove();
            }

        }

        /// <summary>
        /// Shows the selected analysis's parameters in a dialog owned by the main form. It expects
        /// a level-2 node, and its grandparent's text, the result file name, becomes the dialog's
        /// file name.
        /// </summary>
        private void AnalysisParameters(object sender, System.EventArgs e)
        {
            TreeNode analysisNode = this.TreeView1.SelectedNode;
            AnalysisTree tree = (AnalysisTree)analysisNode.Tag;
            
            this.mainForm.AnalysisParameterForm = new AnalysisParameterForm();
            this.mainForm.AnalysisParameterForm.FileName = analysisNode.Parent.Parent.Text;
            this.mainForm.AnalysisParameterForm.Analysis = tree.Analysis;
            this.mainForm.AnalysisParameterForm.init();
            this.mainForm.AnalysisParameterForm.ShowDialog(this.mainForm);

        }




        /// <summary>
        /// Starts in-place renaming of a level-2 node. Label editing is enabled only here, and the
        /// label-edit handlers turn it off again when the edit ends.
        /// </summary>
        private void AnalysisRename(object sender, System.EventArgs e)
        {
            TreeNode analysisNode = this.TreeView1.SelectedNode;
            TreeNode rawDataNode = analysisNode?.Parent;
            if (analysisNode != null && analysisNode.Level == 2)
            {
                treeView1.LabelEdit = true;
                if (!analysisNode.IsEditing)
                {
                    analysisNode.BeginEdit();
                }

            }
        }

        /// <summary>
        /// Deletes the selected analysis after a Yes/No question whose default button is No. The
        /// analysis leaves the entry, the result's graph window is closed, the status entries at
        /// the node's index are removed for a level-2 node, and the node goes last.
        /// </summary>
        private void AnalysisDelete(object sender, System.EventArgs e)
        {
            TreeNode analysisNode = this.TreeView1.SelectedNode;
            if (MessageBox.Show( "Do you delete " + analysisNode.Text + "?",
             "Delete Analysis",MessageBoxButtons.YesNo 
            , MessageBoxIcon.Question,MessageBoxDefaultButton.Button2 ) == DialogResult.Yes) {
                AnalysisTree tree = (AnalysisTree)analysisNode.Tag;
                AnalysisResult result = tree.Parent;

                result.AnalysisEntry.RemoveAnalysis(tree.Analysis);

                AnalysisResult ar = tree.Parent;
                ar.GraphView.Close();
                
                if ( analysisNode.Level == 2 )
                {
                    int idx = analysisNode.Index;
                    // The node's Index among its siblings is used directly as the position in both
                    // status lists.
                    ar.GraphViewStatus.ArrGraphStatusL2.RemoveAt(idx);
                    ar.GraphViewStatus.ArrBpcTicMenuStatusL2.RemoveAt(idx);
                }

                analysisNode.Remove();                
            }
        }

        /// <summary>
        /// Passes the selected analysis to the facade, which makes it the user default
        /// configuration.
        /// </summary>
        private void AnalysisSetDefault(object sender, System.EventArgs e)
        {
            TreeNode analysisNode = this.TreeView1.SelectedNode;
            AnalysisTree tree       = (AnalysisTree)analysisNode.Tag;
            analysisFacade.UpdateUserDefaultConfig(tree.Analysis);
        }


        /// <summary>
        /// Closes the whole result owning the selected node. Unless the app is a demo, it asks to
        /// save when the result has a graph window and unsaved changes, and Cancel stops the close.
        /// Then it releases the window, drops the entry from the facade and removes the level-0
        /// node.
        /// </summary>
        internal void CloseNode()
        {
            TreeNode node = TreeView1.SelectedNode;
            if (node == null)
                return;
            
            // The node's parent, or the node itself, is walked up to level 0; this finds the root
            // from any of the three levels.
            TreeNode tmp = node.Parent;
            if (tmp == null)
                tmp = node;

            while (tmp.Level != 0)
                tmp = tmp.Parent;

            AnalysisResult result = (AnalysisResult)tmp.Tag;
            DialogResult rt = DialogResult.No;
            if (!mainForm.IsDemo)
            {
                if (result.GraphView != null && result.AnalysisEntry.Dirty)
                {
                    rt = MessageBox.Show(
                        "Do you save " + tmp.Text + "?",
                        "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                }
            }

            if (rt == DialogResult.Cancel)
                return;
            else if (rt == DialogResult.Yes)
                SaveNode();

            if (result.GraphView != null)
            {
                result.GraphView.Dispose();
                result.GraphView.Close();
            }

            analysisFacade.Entries.Remove(result.AnalysisEntry);
            // Selecting the root before removing it leaves the tree to pick the next selection as
            // it does when the selected node itself is removed.
            TreeView1.SelectedNode = tmp; // Monoは選択中のノード自身を削除したときだけ選択を移すため
            tmp.Remove();
            // A fresh detached node has Level 0, so the next setSelectedNode skips the layout
            // capture that would read the removed result.
            CurrentTreeNode = new TreeNode();
            if (TreeView1.SelectedNode != null)
                setSelectedNode(TreeView1.SelectedNode);
        }

        /// <summary>
        /// Saves the selected result under a new path. The result's file, the level-0 node's text
        /// and the entry's file all follow the new path before the entry is written.
        /// </summary>
        internal void SaveAsNode(string strAnaResultFile)
        {
            TreeNode node = TreeView1.SelectedNode;
            if (node == null)
                return;

            TreeNode tmp = node.Parent;
            if (tmp == null)
                tmp = node;

            while (tmp.Level != 0)
                tmp = tmp.Parent;
            AnalysisResult result = (AnalysisResult)tmp.Tag;
            result.ResultFile = strAnaResultFile;
            tmp.Tag = result;
            tmp.Text = Path.GetFileName(strAnaResultFile);
            result.AnalysisEntry.File = new FileInfo(strAnaResultFile);
            result.AnalysisEntry.Write();
        }


        /// <summary>
        /// Writes the selected node's result back to its current ResultFile through the entry's
        /// Write.
        /// </summary>
        internal void SaveNode()
        {
            TreeNode node = TreeView1.SelectedNode;
            if (node == null)
                return;

            TreeNode tmp = node.Parent;
            if (tmp == null)
                tmp = node;

            while (tmp.Level != 0)
                tmp = tmp.Parent;
            AnalysisResult result = (AnalysisResult)tmp.Tag;
            string strAnaFile = result.ResultFile;
            FileInfo anaFile = new FileInfo(strAnaFile);


            // グラフパネルの情報で結果ファイルを更新
            result.AnalysisEntry.File = anaFile;
            result.AnalysisEntry.Write();
        }


        /// <summary>
        /// Handles shutdown for all open results. A demo returns No at once with nothing saved or
        /// closed. With unsaved changes the user is asked once; Yes saves each dirty result. Unless
        /// the answer is Cancel, every result's graph window is disposed and closed. No is returned
        /// when nothing was modified.
        /// </summary>
        internal DialogResult Exit()
        {

            if ( mainForm.IsDemo)
            {
                return  DialogResult.No;
            }

            bool isModified = false;
            DialogResult result = DialogResult.No;
            TreeNodeCollection nodes = treeView1.Nodes;

            // Only top-level nodes are visited, each tagged with its AnalysisResult.
            foreach (Object obj in nodes)
            {
                TreeNode node = (TreeNode)obj;
                AnalysisResult ar = (AnalysisResult)node.Tag;
                AnalysisEntry e = ar.AnalysisEntry;
                if (e.Dirty)
                    isModified = true;
            }


            if (isModified)
            {
                result = MessageBox.Show("Do you save your data?",
                                        "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                if (DialogResult.Yes == result)
                {
                    foreach (Object obj in nodes)
                    {
                        TreeNode node = (TreeNode)obj;
                        AnalysisResult ar = (AnalysisResult)node.Tag;
                        AnalysisEntry e = ar.AnalysisEntry;
                        if (e.Dirty)
                        {
                            // SaveNode saves whatever is selected, so each dirty result is
                            // selected before it is saved.
                            TreeView1.SelectedNode = node;
                            SaveNode();
                        }
                    }
                }
            }

            if (result != DialogResult.Cancel)
            {
                foreach (Object obj in nodes)
                {
                    TreeNode node = (TreeNode)obj;
                    AnalysisResult ar = (AnalysisResult)node.Tag;
                    AnalysisEntry e = ar.AnalysisEntry;
                    ar.GraphView.Dispose();
                    ar.GraphView.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Saves every result with unsaved changes by selecting it in turn, then restores the
        /// selection the user had.
        /// </summary>
        internal void AutoSave()
        {
            TreeNodeCollection nodes = treeView1.Nodes;
            TreeNode selected = TreeView1.SelectedNode;

            foreach (Object obj in nodes)
            {
                TreeNode node = (TreeNode)obj;
                AnalysisResult ar = (AnalysisResult)node.Tag;
                AnalysisEntry e = ar.AnalysisEntry;

                if (e.Dirty)
                {
                    TreeView1.SelectedNode = node;
                    SaveNode();
                }

            }
            TreeView1.SelectedNode = selected;
        }

        /// <summary>
        /// Returns the result file path of the selected node's level-0 ancestor, or null when
        /// nothing is selected.
        /// </summary>
        internal string GetSelectedAnalysisResultFilePath()
        {
            TreeNode node = TreeView1.SelectedNode;
            if (node == null)
                return null;

            TreeNode tmp = node.Parent;
            if (tmp == null)
                tmp = node;

            while (tmp.Level != 0)
                tmp = tmp.Parent;
            AnalysisResult result = (AnalysisResult)tmp.Tag;
            return result.ResultFile;
        }

        /// <summary>
        /// Redraws the current result with a new graph window set up from the sizes, BPC/TIC
        /// settings and MS graph heights that setSelectedNode stored in the current analysis's
        /// GraphViewInfo.
        /// </summary>
        internal void showGraphL2()
        {
            AnalysisResult ar = getCurrentAnalysisResult();
            Analysis analysis = getCurrentAnalysis();
            MsData msdata = ar.AnalysisEntry.MsData;
            
            setNewGraphView();             
            ar.GraphView.Height = analysis.GraphViewInfo.Height;
            ar.GraphView.Width = analysis.GraphViewInfo.Width;
            ar.GraphView.IndexOfMsLevel1 = analysis.GraphViewInfo.BpcticGraph.IndexOfMsLevel1;
            ar.GraphView.SpecifiedMsLevel = analysis.GraphViewInfo.BpcticGraph.SpecifiedMsLevel;
            ar.GraphView.UsePolarity = analysis.GraphViewInfo.BpcticGraph.Polarity;
            ar.GraphView.SetBPCTICGraphHeight(analysis.GraphViewInfo.BpcticGraph.Height);
            ar.GraphView.SetTypeOfBPCTICGraph(analysis.GraphViewInfo.BpcticGraph.Type);
            List<int> height = new List<int>();
            // One height per stored MS graph, in stored order.
            for (int i = 0; i < analysis.GraphViewInfo.MsGraphs.Count; i++)
            {
                height.Add(analysis.GraphViewInfo.MsGraphs[i].Height);
            }
            ar.GraphView.SetMSGraphsHeight(height);
            ar.GraphView.CreateGraphView(mainForm, analysis, msdata,  ar.AnalysisEntry, analysisFacade.UserDefaultConfig);            

         }

        /// <summary>
        /// Redraws the current result with a new graph window for the raw data's own analysis,
        /// without restoring a stored layout.
        /// </summary>
        internal void showGraphL1()
        {
            AnalysisResult ar = getCurrentAnalysisResult();
            MsData msdata = ar.AnalysisEntry.MsData;

            setNewGraphView();
            ar.GraphView.CreateGraphView(mainForm, ar.RawData.Analysis, msdata, ar.AnalysisEntry, analysisFacade.UserDefaultConfig);
        }

        /// <summary>
        /// Redraws the graph for a level-1 or level-2 current node through showGraphL2; a level-0
        /// node draws nothing.
        /// </summary>
        internal void showGraph()
        {
            if (CurrentTreeNode.Level == 1)
            {
               showGraphL2();
            }
            else if ( CurrentTreeNode.Level == 2 )
            {

                showGraphL2();
            }
        }

        /// <summary>
        /// Swaps the result's graph window for a new one that keeps the old window state. A
        /// maximized window opens maximized, a normal one copies its size, and a minimized one
        /// opens with default size. The old window must exist, and it is closed and disposed before
        /// the swap.
        /// </summary>
        internal void setNewGraphView(AnalysisResult result)
        {

            GraphView newView = new GraphView();
            newView.AnaResult = result;
            SetGraphViewLevel(newView);

            // 前回と同じステータスでウインドウを開く
            switch (result.GraphView.WindowState)
            {
                case FormWindowState.Maximized:
                    newView.WindowState = FormWindowState.Maximized;
                    break;
                case FormWindowState.Minimized:
                    break;
                case FormWindowState.Normal:
                    newView.Width = result.GraphView.Width;
                    newView.Height = result.GraphView.Height;
                    break;
            }

            result.GraphView.Close();
            result.GraphView.Dispose();
            result.GraphView = null;
            result.GraphView = newView;
        }

        /// <summary>
        /// Swaps the graph window of the result that owns the current node.
        /// </summary>
        internal void setNewGraphView()
        {
            AnalysisResult result = getCurrentAnalysisResult();
            setNewGraphView(result);
        }
     
          
        /// <summary>
        /// Makes a node current. If the outgoing node is at level 1 or 2, the layout of its
        /// result's graph window is first copied into that analysis's GraphViewInfo, so showGraphL2
        /// can restore it later. Then the highlight moves and the TreeView selection follows.
        /// </summary>
        internal void setSelectedNode(TreeNode selectedNode)
        {
            

            if (CurrentTreeNode.Level == 2 || CurrentTreeNode.Level == 1)
            {
                AnalysisTree tree = null;
                tree = (AnalysisTree)currentTreeNode.Tag;
                tree.Analysis.GraphViewInfo = CreateCurrentGraphViewInfo();
            }

            currentTreeNode.BackColor = nodeBackGroundColor;
            currentTreeNode = selectedNode;
            currentTreeNode.BackColor = selectedNodeBackGroundColor;
            TreeView1.SelectedNode = selectedNode;
        }



        /// <summary>
        /// Copies the current result's graph window settings into a ViewData.
        /// </summary>
        private ViewData CreateCurrentViewData()
        {
            ViewData viewData = new ViewData();
            AnalysisResult result = getCurrentAnalysisResult();
            viewData.IndexOfMsLevel1 = result.GraphView.IndexOfMsLevel1;
            viewData.SpecifiedMsLevel = result.GraphView.SpecifiedMsLevel;
            viewData.UserPolarity = result.GraphView.UsePolarity;
            viewData.Width = result.GraphView.Width;
            viewData.Height = result.GraphView.Height;
            viewData.HeightOfBPCTICGraph = result.GraphView.GetBPCTICGraphHeight();
            viewData.TypeOfBPCTICGraph = result.GraphView.GetTypeOfBPCTICGraph();
            viewData.HeightOfMSGraphs = result.GraphView.GetMSGraphsHeight();
            return viewData;
        }

        /// <summary>
        /// Builds a GraphViewInfo from the current result's graph window. MS graphs are numbered
        /// from level 1 in the order their heights come back; for example, heights 120 and 80 give
        /// level 1 at 120 and level 2 at 80.
        /// </summary>
        private GraphViewInfo CreateCurrentGraphViewInfo()
        {
            AnalysisResult result = getCurrentAnalysisResult();
            GraphViewInfo info = new GraphViewInfo();
            info.Height = result.GraphView.Height;
            info.Width = result.GraphView.Width;

            BPCTICGraph bpctic = new BPCTICGraph();
            bpctic.Height = result.GraphView.GetBPCTICGraphHeight();
            bpctic.IndexOfMsLevel1 = result.GraphView.IndexOfMsLevel1;
            bpctic.SpecifiedMsLevel = result.GraphView.SpecifiedMsLevel;
            bpctic.Polarity = result.GraphView.UsePolarity;
            bpctic.Type = result.GraphView.GetTypeOfBPCTICGraph();

            List<MsGraph> mslist = new List<MsGraph>();
            int ilevel = 1;
            foreach (int ih in result.GraphView.GetMSGraphsHeight())
            {
                MsGraph ms = new MsGraph();
                ms.Height = ih;
                ms.Level = ilevel;
                mslist.Add(ms);
                ilevel++;
            }

            // The query, peak search results and selected peak index are not read from the window;
            // they are carried over from the window's analysis's existing GraphViewInfo.
            info.SelectMSQuery = result.GraphView.Analysis.GraphViewInfo.SelectMSQuery;
            info.PeakSearchResults = result.GraphView.Analysis.GraphViewInfo.PeakSearchResults;
            info.SelectedSelectMSPeakIndex = result.GraphView.Analysis.GraphViewInfo.SelectedSelectMSPeakIndex;
            info.BpcticGraph = bpctic;
            info.MsGraphs = mslist;
            return info;
        }




        /// <summary>
        /// Checks a finished label edit: the label must not be blank and must not contain '@', '.',
        /// ',' or '!'. A valid label becomes the AnalysisTree's name; an invalid one is cancelled
        /// and editing reopens. A null label means the text was left unchanged, and it only turns
        /// label editing off.
        /// </summary>
        private void treeView1_afterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            TreeNode analysisNode = this.TreeView1.SelectedNode;
            TreeNode rawDataNode = analysisNode.Parent;
            if (e.Label != null)
            {
                if (e.Label.Length > 0)
                {
                    if (e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) == -1)
                    {
                        e.Node.EndEdit(false);
                        AnalysisTree tree = (AnalysisTree)analysisNode.Tag;
                        tree.Name = e.Label;

                    }
                    else
                    {
                        e.CancelEdit = true;
                        MessageBox.Show("Invalid tree node label.\nThe invalid characters are: '@','.', ',', '!'", "Node Label Edit");
                        e.Node.BeginEdit();
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    MessageBox.Show("Invalid tree node label.\nThe label cannot be blank", "Node Label Edit");
                    e.Node.BeginEdit();
                }
            }
            //ラベル編集の終了
            treeView1.LabelEdit = false;
        }




        /// <summary>
        /// Same label checks as treeView1_afterLabelEdit, plus a check against names already used
        /// under the same raw-data node. An accepted rename updates the AnalysisTree's name and
        /// redraws the graph.
        /// </summary>
        internal void afterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {

           
            TreeNode analysisNode = this.TreeView1.SelectedNode;
            TreeNode rawDataNode = analysisNode.Parent;
            if (e.Label != null)
            {
               
                if (e.Label.Length > 0)
                {
                    
                    if (e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) == -1)
                    {
                        
                        string text = e.Label;
                        // Walks the siblings from the first child and skips the node being
                        // renamed. A match sets text to null, which marks a duplicate. For
                        // example, with siblings "A" and "B", renaming "B" to "A" is rejected. The
                        // comparison is case-sensitive.
                        for (TreeNode analysis = rawDataNode.FirstNode;; analysis = analysis.NextNode)
                        {
                            if (analysis == null)
                            {
                                break;//ループ終了
                            }
                            if (analysis != analysisNode)
                            {
                                if (analysis.Text.Equals(text))
                                {
                                    text = null;
                                    break;//ループ終了
                                }
                            }
                        }

                        if (text == null)
                        {                            
                            e.CancelEdit = true;
                            MessageBox.Show("Invalid tree node label.\nSpecified label is already in use.", "Node Label Edie");
                            e.Node.BeginEdit();
                        }
                        else
                        {
                            // CancelEdit stays false here, so the tree view applies the new label
                            // to the node after the handler returns.
                            e.Node.EndEdit(false);
                            AnalysisTree tree = (AnalysisTree)analysisNode.Tag;
                            tree.Name = e.Label;
                            showGraph();
                        }

                    }
                    else
                    {
                        e.CancelEdit = true;
                        MessageBox.Show("Invalid tree node label.\nThe invalid characters are: '@','.', ',', '!'", "Node Label Edit");
                        e.Node.BeginEdit();
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    MessageBox.Show("Invalid tree node label.\nThe label cannot be blank", "Node Label Edit");
                    e.Node.BeginEdit();
                }
            }
            //ラベル編集の終了
            treeView1.LabelEdit = false;
        }

        /// <summary>
        /// Reports whether an open entry's file has exactly this full path; entries with no file
        /// are skipped.
        /// </summary>
        private bool contains(string glyFile)
        {
            foreach (AnalysisEntry entry in analysisFacade.Entries)
            {
                if (entry.File != null && entry.File.FullName == glyFile)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether an open entry has exactly this raw data name.
        /// </summary>
        private bool containsRawData(string rawDataFile)
        {
            foreach (AnalysisEntry entry in analysisFacade.Entries)
            {
                if (entry.RawDataName == rawDataFile)
                    return true;
            }
            return false;
        }



        /// <summary>
        /// Stores the current node's level on a graph window, and its index among its siblings when
        /// the level is 2. Both values stay -1 when they do not apply, so the current node must be
        /// set before a window is created.
        /// </summary>
        internal void SetGraphViewLevel(GraphView g)
        {
            g.TreeNodeLevel = -1;
            if (this.CurrentTreeNode != null)
                g.TreeNodeLevel = this.CurrentTreeNode.Level;
           

            g.IndexOfTreeNodeLevel2 = -1;
            if (this.CurrentTreeNode.Level == 2)
                g.IndexOfTreeNodeLevel2 = this.CurrentTreeNode.Index;
            
        }

        /// <summary>
        /// Returns a fresh list holding maxMSLevel + 1 empty panel statuses, one for each level
        /// from 0 to maxMSLevel; for example, 3 gives 4 entries, and -1 gives an empty list.
        /// </summary>
        private void CreateListPanelGroupStatus(out List<PanelGroupStatus> listPgs, int maxMSLevel)
        {
            listPgs = new List<PanelGroupStatus>();
            for (int i = 0; i < (maxMSLevel + 1); i++)
            {
                PanelGroupStatus data = new PanelGroupStatus();
                listPgs.Add(data);
            }
        }
    }
}
