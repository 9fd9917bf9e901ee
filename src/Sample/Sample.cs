/*
 * The MDI main window. The constructor reads the properties, activates the licence to decide demo
 * mode, and points the analysis facade at the shipped "config" folder and at a per-user folder
 * under local application data, creating that folder first. It then loads the configuration, wires
 * the tree view and starts autosave. Menu handlers hand their work to GlyTreeView. calculate runs
 * the analysis tasks on a BackgroundWorker, and calculated then clears the busy state and shows
 * the graph once the analysis dialog has closed. isAnalyzing and the dialog's modality keep
 * autosave from running in the meantime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Control;
using Jp.Go.Renlemex.Glyfin.Graph;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Sample
{
    /// <summary>
    /// メイン画面(MDI親ウィンドウ)
    /// </summary>
    class Sample : Form
    {
        /// <summary>
        /// システムデフォルト設定のフォルダ名(プログラムフォルダ内)
        /// </summary>
        internal const string CONFIG_DIR_NAME = "config";

        /// <summary>
        /// HTMLエクスポートの画像サイズ(px)
        /// </summary>
        private const int EXPORT_IMAGE_WIDTH = 800;
        private const int EXPORT_IMAGE_HEIGHT = 400;

        private GlyProperties properties;
        private LicenseManager licenseManager;
        private AnalysisFacade facade;
        private GlyTreeView glyTreeView;
        /// <summary>
        /// Set by calculate and cleared in calculated; autosave skips its ticks while it is true.
        /// </summary>
        private bool isAnalyzing = false;
        /// <summary>
        /// Recomputed after activation here and after the properties dialog.
        /// </summary>
        private bool isDemo = true;

        private TreeView treeView;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progressBar;
        private Timer autoSaveTimer;

        internal GlyProperties Properties
        {
            get { return properties; }
        }

        internal bool IsAnalyzing
        {
            get { return isAnalyzing; }
        }

        internal bool IsDemo
        {
            get { return isDemo; }
        }

        internal AnalysisForm AnalysisForm { get; set; }

        internal AnalysisParameterForm AnalysisParameterForm { get; set; }

        internal GlyTreeView GlyTreeView
        {
            get { return glyTreeView; }
        }

        internal Sample()
        {
            InitializeComponent();

            properties = new GlyProperties();
            properties.read();
            licenseManager = new LicenseManager(properties);
            licenseManager.activate(null);
            isDemo = !licenseManager.Activated;

            facade = new AnalysisFacade();
            // The shipped defaults sit in "config" under the program's base directory.
            facade.ConfigDir = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME));
            DirectoryInfo userDir = new DirectoryInfo(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), properties.GlyfinDir));
            // LoadConfig writes the user copies into this folder, so it has to exist beforehand.
            if (!userDir.Exists)
            {
                userDir.Create();
            }
            facade.UserConfigDir = userDir;
            facade.LoadConfig();

            glyTreeView = new GlyTreeView(treeView, this, facade);
            // Lets GlyTreeView handle renames made in the tree.
            treeView.AfterLabelEdit += new NodeLabelEditEventHandler(glyTreeView.afterLabelEdit);

            // Timer.Interval is in milliseconds and must be at least 1, otherwise the setter
            // throws.
            autoSaveTimer.Interval = properties.AutosaveTime;
            autoSaveTimer.Start();
        }

        /// <summary>
        /// 解析ダイアログで設定された解析をバックグラウンドで実行します。
        /// </summary>
        internal void calculate()
        {
            // The analysis and node are captured now, so completion shows this node even if the
            // selection changes meanwhile.
            Analysis analysis = AnalysisForm.Analysis;
            TreeNode node = glyTreeView.CurrentTreeNode;
            isAnalyzing = true;
            statusLabel.Text = GlyStatusBar.ANALYSING;

            BackgroundWorker bw = new BackgroundWorker();
            // Runs on a worker thread: each task's Init runs before its Execute, in the order
            // Analyze yields them; an exception ends the loop and arrives as e.Error.
            bw.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                foreach (AnalysisTask task in analysis.Analyze())
                {
                    task.Init();
                    task.Execute();
                }
            };
            // Raised on the UI thread when started from it; after an error calculated still runs,
            // so isAnalyzing is cleared.
            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    Program.ShowErrorMessage(e.Error, "Analysis failed");
                }
                calculated(node);
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// 解析が終わったノードのグラフを表示します。解析ダイアログがまだ閉じ終わっていなければ
        /// (呼び出し元が解析の状態リストを追加する前なので)、閉じた後に表示します。
        /// 待つ間はタイマーで見直します (BeginInvoke で投げ続けると Mono ではダイアログのループが終わらない)。
        /// </summary>
        private void calculated(TreeNode node)
        {
            if (AnalysisForm.Modal)
            {
                // Checks again every 50 ms; each timer disposes itself on its first tick, and
                // calculated starts a fresh one while the dialog is still modal.
                Timer wait = new Timer() { Interval = 50 };
                wait.Tick += delegate { wait.Dispose(); calculated(node); };
                wait.Start();
                return;
            }
            isAnalyzing = false;
            statusLabel.Text = GlyStatusBar.DEFAULT_STATUS;
            // TreeNode.TreeView is null once the node has been removed from the tree, for example
            // when its file was closed during the analysis.
            if (node.TreeView != null)
            {
                glyTreeView.setSelectedNode(node);
                glyTreeView.showGraph();
            }
        }

        /// <summary>
        /// 進捗率(%)をステータスバーに表示します。別スレッドからも呼ばれます。
        /// </summary>
        internal void updateRate(int percent)
        {
            if (InvokeRequired)
            {
                // Calls from other threads are posted back to the UI thread with the same percent.
                BeginInvoke(new Action<int>(updateRate), percent);
                return;
            }
            // The value is clamped, e.g. 120 → 100 and −5 → 0; the bar hides once the unclamped
            // percent reaches 100.
            progressBar.Value = Math.Max(0, Math.Min(100, percent));
            progressBar.Visible = percent < 100;
        }

        private void openMenu_Click(object sender, EventArgs e)
        {
            string filter = "mzXML, gly (*.mzXML;*.gly)|*.mzXML;*.gly";
            // Adds one entry per converter tool with a non-empty FileType, e.g. name "Conv" and
            // type "raw" add "|Conv (*.raw)|*.raw".
            foreach (ConvertTool tool in properties.ConverterTools)
            {
                if (tool.FileType != null && tool.FileType.Length > 0)
                {
                    filter += "|" + tool.Name + " (*." + tool.FileType + ")|*." + tool.FileType;
                }
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter + "|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    glyTreeView.CreateTreeNode(dialog.FileName, new List<GraphView>());
                }
            }
        }

        private void openFolderMenu_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Select a folder of mzXML files";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    glyTreeView.CreateTreeNode(dialog.SelectedPath, new List<GraphView>());
                }
            }
        }

        private void saveMenu_Click(object sender, EventArgs e)
        {
            glyTreeView.SaveNode();
        }

        private void saveAsMenu_Click(object sender, EventArgs e)
        {
            // Null means there is nothing to save, and then no dialog is shown.
            string path = glyTreeView.GetSelectedAnalysisResultFilePath();
            if (path == null)
            {
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "gly (*.gly)|*.gly";
                dialog.InitialDirectory = Path.GetDirectoryName(path);
                dialog.FileName = Path.GetFileName(path);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    glyTreeView.SaveAsNode(dialog.FileName);
                }
            }
        }

        private void exportHtmlMenu_Click(object sender, EventArgs e)
        {
            Analysis analysis = glyTreeView.getCurrentAnalysis();
            if (analysis == null)
            {
                MessageBox.Show("Select an analysis to export.", "GlyfinTMS");
                return;
            }
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Select the output folder";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Exports the current result and analysis with the user defaults, writing
                    // images at 800×400.
                    HtmlExporter exporter = new HtmlExporter(glyTreeView.getCurrentAnalysisResult(), analysis, facade.UserDefaultConfig);
                    exporter.export(dialog.SelectedPath, EXPORT_IMAGE_WIDTH, EXPORT_IMAGE_HEIGHT, this);
                }
            }
        }

        private void propertiesMenu_Click(object sender, EventArgs e)
        {
            PropertiesForm form = new PropertiesForm();
            form.Facade = facade;
            form.Properties = properties;
            form.LicenseManager = licenseManager;
            form.ShowDialog(this);
            // The dialog may have activated the licence or changed the autosave time, so both are
            // read again.
            isDemo = !licenseManager.Activated;
            autoSaveTimer.Interval = properties.AutosaveTime;
        }

        private void autoSaveTimer_Tick(object sender, EventArgs e)
        {
            // Skips the tick while an analysis runs or the analysis dialog is open.
            if (isAnalyzing || (AnalysisForm != null && AnalysisForm.Modal))
            {
                return;
            }
            statusLabel.Text = GlyStatusBar.AUTOSAVE;
            // AutoSave runs on the UI thread, so the strip is repainted here to show the autosave
            // text before the message loop is blocked.
            statusLabel.Owner.Refresh();
            glyTreeView.AutoSave();
            statusLabel.Text = GlyStatusBar.DEFAULT_STATUS;
        }

        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicking the node already current only reselects it, without redrawing the graph.
            if (e.Node == glyTreeView.CurrentTreeNode)
            {
                treeView.SelectedNode = e.Node;
                return;
            }
            glyTreeView.setSelectedNode(e.Node);
            glyTreeView.showGraph();
        }

        private void Sample_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled when Exit returns Cancel.
            if (glyTreeView.Exit() == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The Window menu lists the MDI children. Controls are docked from the last added, so the
        /// menu and status strips span the full width and the splitter sits right of the tree.
        /// </summary>
        private void InitializeComponent()
        {
            MenuStrip menuStrip = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&Open...", null, new EventHandler(openMenu_Click));
            fileMenu.DropDownItems.Add("Open &Folder...", null, new EventHandler(openFolderMenu_Click));
            fileMenu.DropDownItems.Add("&Save", null, new EventHandler(saveMenu_Click));
            fileMenu.DropDownItems.Add("Save &As...", null, new EventHandler(saveAsMenu_Click));
            fileMenu.DropDownItems.Add("Export &HTML...", null, new EventHandler(exportHtmlMenu_Click));
            fileMenu.DropDownItems.Add("&Close", null, delegate { glyTreeView.CloseNode(); });
            fileMenu.DropDownItems.Add("-");
            fileMenu.DropDownItems.Add("E&xit", null, delegate { Close(); });
            ToolStripMenuItem toolsMenu = new ToolStripMenuItem("&Tools");
            toolsMenu.DropDownItems.Add("&Properties...", null, new EventHandler(propertiesMenu_Click));
            ToolStripMenuItem windowMenu = new ToolStripMenuItem("&Window");
            menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, toolsMenu, windowMenu });
            menuStrip.MdiWindowListItem = windowMenu;

            StatusStrip statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel(GlyStatusBar.DEFAULT_STATUS);
            statusLabel.Spring = true;
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            progressBar = new ToolStripProgressBar();
            progressBar.Visible = false;
            statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, progressBar });

            treeView = new TreeView();
            treeView.Dock = DockStyle.Left;
            treeView.Width = 220;
            treeView.HideSelection = false;
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Left;

            autoSaveTimer = new Timer();
            autoSaveTimer.Tick += new EventHandler(autoSaveTimer_Tick);

            this.IsMdiContainer = true;
            this.Controls.Add(splitter);
            this.Controls.Add(treeView);
            this.Controls.Add(statusStrip);
            this.Controls.Add(menuStrip);
            this.MainMenuStrip = menuStrip;
            this.ClientSize = new Size(1024, 720);
            this.Icon = Jp.Go.Renlemex.Glyfin.Properties.Resources.GlyfinTMS;
            this.Text = "GlyfinTMS";
            this.FormClosing += new FormClosingEventHandler(Sample_FormClosing);
        }
    }
}
