/*
 * Exercises the main window as the program starts it: opening an mzXML through
 * GlyTreeView.CreateTreeNode, adding, saving and reopening analyses, autosave, HTML export, and
 * stepping through scans in the GraphView child windows. The constructor seeds a fresh settings
 * folder under XDG_DATA_HOME and shows one window that the test then uses; Dispose closes and
 * disposes it before deleting the folder. Many tests reach private handlers, fields and key
 * handlers by reflection, and drive modal dialogs with Windows Forms timers that tick on the test
 * thread while the dialog's loop runs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Control;
using Jp.Go.Renlemex.Glyfin.Model;
using Xunit;

// Windows Forms and the settings folder (XDG_DATA_HOME) are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jp.Go.Renlemex.Glyfin.Tests
{
    /// <summary>
    /// The main window as the program starts it, with the tree of open files and its graph windows.
    /// Needs a display (xvfb-run).
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly DirectoryInfo work;
        private readonly Sample.Sample window;

        public MainWindowTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "glyfin-test-" + Guid.NewGuid().ToString("N")));
            // The window below is created after this, so its first read of the settings finds this
            // folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", work.CreateSubdirectory("home").FullName);
            // The test host is not the program folder: put the shipped settings where a first start copies them.
            File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/properties.xml",
                work.CreateSubdirectory("home/Glyfin").FullName + "/user_properties.xml");
            // Built only once the settings are in place, so each test gets a window started from
            // the shipped configuration.
            window = new Sample.Sample();
            window.Show();
        }

        public void Dispose()
        {
            // Close runs the window's closing path; Dispose then frees it and any child windows
            // before the folder is deleted.
            window.Close();
            window.Dispose();
            work.Delete(true);
        }

        [Fact]
        public void StartsUnactivatedWithTheShippedConfigurationAndOpensAnMzXml()
        {
            // With the shipped settings the window reports IsDemo, and starting it has written
            // user_identification_config.xml into the settings folder.
            Assert.True(window.IsDemo);
            Assert.True(File.Exists(Path.Combine(work.FullName, "home", "Glyfin", "user_identification_config.xml")));

            // null for the graph view list is accepted here, as an empty list is in the other test
            // class.
            window.GlyTreeView.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);

            TreeNode result = Assert.Single(window.GlyTreeView.TreeView1.Nodes.Cast<TreeNode>());
            // The root is named after the mzXML with a .gly extension and holds the raw data file
            // as its first child.
            Assert.Equal("sample.gly", result.Text);
            Assert.Equal("sample.mzXML", result.Nodes[0].Text);
            GraphView graph = Assert.IsType<GraphView>(Assert.Single(window.MdiChildren));
            // The chromatogram, then one spectrum per MS level (index 0 stands for the chromatogram).
            Assert.Single(graph.BpcTicOneGraphs);
            // Skip(1) passes over index 0, so this reads the spectra for MS levels 1 and 2.
            Assert.Equal(new[] { 1, 2 }, graph.MSOneGraphs.Skip(1).Select(g => g.SelectedScan.MsLevel));
        }

        [Fact]
        public void AddAnalysisRunsInTheBackgroundAndSaveAsThenOpenGivesTheSameAnalyses()
        {
            GlyTreeView tree = window.GlyTreeView;
            tree.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            // The raw data node is the first child of the only root.
            TreeNode rawDataNode = tree.TreeView1.Nodes[0].Nodes[0];
            tree.setSelectedNode(rawDataNode);

            // The autosave comes due while the parameter dialog is open: it waits until the analysis has run.
            Timer autosave = (Timer)typeof(Sample.Sample).GetField("autoSaveTimer", System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).GetValue(window);
            autosave.Interval = 50;
            // Where an autosave of the opened file would write: beside the mzXML, with a .gly
            // extension.
            string autosaved = Path.Combine(work.FullName, "sample.gly");
            bool savedDuringDialog = false;

            // The OK button of the parameter dialog, pressed after a few autosave intervals.
            Timer ok = new Timer() { Interval = 300 };
            ok.Tick += delegate
            {
                AnalysisForm form = Application.OpenForms.OfType<AnalysisForm>().FirstOrDefault();
                if (form != null && form.Visible)
                {
                    ok.Stop();
                    // Checked before OK: no autosave may have run while the dialog was open.
                    savedDuringDialog = File.Exists(autosaved);
                    FindButton(form, "OK").PerformClick();
                }
            };
            ok.Start();
            // Opens the parameter dialog modally; once OK is pressed it returns with the analysis
            // still running in the background.
            tree.rawDataMenu_Click(rawDataNode.ContextMenuStrip, EventArgs.Empty);
            Assert.True(window.IsAnalyzing);
            // DoEvents pumps messages so the background run's completion and pending autosave
            // ticks are handled on this thread; the loop ends only when IsAnalyzing turns false.
            while (window.IsAnalyzing)
            {
                Application.DoEvents();
            }

            // Stopped so no autosave interferes with the save, close and reopen below.
            autosave.Stop();
            Assert.False(savedDuringDialog);
            TreeNode analysisNode = Assert.Single(rawDataNode.Nodes.Cast<TreeNode>());
            Analysis analysis = ((AnalysisTree)analysisNode.Tag).Analysis;
            Assert.Equal(4, analysis.GetResult(2).SugarChains[0].Monosaccharides.Count);
            // The graph window now belongs to the analysis node, one level below the raw data
            // node.
            Assert.Equal(2, ((GraphView)window.MdiChildren.Single()).TreeNodeLevel);

            string gly = Path.Combine(work.FullName, "saved.gly");
            // Save, close and reopen: the reopened tree must hold the same analysis node and sugar
            // chain sizes.
            tree.SaveAsNode(gly);
            tree.CloseNode();
            Assert.Empty(tree.TreeView1.Nodes);
            tree.CreateTreeNode(gly, null);

            TreeNode loaded = Assert.Single(tree.TreeView1.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>());
            Assert.Equal(analysisNode.Text, loaded.Text);
            Result back = ((AnalysisTree)loaded.Tag).Analysis.GetResult(2);
            Assert.Equal(analysis.GetResult(2).SugarChains.Select(c => c.Monosaccharides.Count),
                back.SugarChains.Select(c => c.Monosaccharides.Count));
        }

        [Fact]
        public void AutosaveWritesEveryChangedFileAndCloseThenClosesTheFileChosenBeforeIt()
        {
            GlyTreeView tree = window.GlyTreeView;
            tree.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            // A second copy with the same file name in a subfolder, so the two .gly files differ
            // only by folder.
            tree.CreateTreeNode(TestData.WriteMzXml(work.CreateSubdirectory("second")).FullName, null);
            // The first file's raw data node is selected before autosave runs.
            tree.setSelectedNode(tree.TreeView1.Nodes[0].Nodes[0]);

            // Calls the private tick handler directly instead of waiting for the timer.
            typeof(Sample.Sample).GetMethod("autoSaveTimer_Tick", System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
            // Closes only the selected file.
            tree.CloseNode();

            string second = Path.Combine(work.FullName, "second", "sample.gly");
            // Both files were written, not only the one that was selected.
            Assert.True(File.Exists(Path.Combine(work.FullName, "sample.gly")) && File.Exists(second));
            Assert.Equal(second, ((AnalysisResult)Assert.Single(tree.TreeView1.Nodes.Cast<TreeNode>()).Tag).ResultFile);
        }

        [Fact]
        public void ExportHtmlWritesThePageTheDataScriptsAndOneSpectrumPerChromatogramPeak()
        {
            GlyTreeView tree = window.GlyTreeView;
            tree.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            Analysis analysis = tree.getCurrentAnalysis();
            // Each task's Init and Execute run in turn on this thread, so the analysis is complete
            // before export without a background run.
            foreach (AnalysisTask task in analysis.Analyze())
            {
                task.Init();
                task.Execute();
            }
            DirectoryInfo output = new DirectoryInfo(Path.Combine(work.FullName, "export"));

            // export returns true when it has finished.
            Assert.True(new Graph.HtmlExporter(tree.getCurrentAnalysisResult(), analysis, analysis.Config).export(output.FullName, 400, 200, window));

            Assert.True(File.Exists(Path.Combine(output.FullName, "index.html")));
            Assert.Contains("var BpcImageSize", File.ReadAllText(Path.Combine(output.FullName, "files", "up-data.js")));
            Assert.True(File.Exists(Path.Combine(output.FullName, "files", "down-data.js")));
            // The MS1 chromatogram has a peak for each of the scans 1, 4 and 6.
            Assert.Equal(new[] { "1.png", "4.png", "6.png", "mzbpc.png" },
                output.GetDirectories("images")[0].GetFiles().Select(f => f.Name).OrderBy(n => n));
        }

        [Fact]
        public void EachGraphWindowStepsFromTheScanItShows()
        {
            GlyTreeView tree = window.GlyTreeView;
            tree.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            tree.CreateTreeNode(TestData.WriteMzXml(work.CreateSubdirectory("second")).FullName, null);
            GraphView[] graphs = tree.TreeView1.Nodes.Cast<TreeNode>().Select(n => ((AnalysisResult)n.Tag).GraphView).ToArray();

            // Next scan group steps within the group first: the second window goes from #1/#2 by #1/#3
            // to #4/#5, and the first one then from #1/#2 to #1/#3, not on from where the second one stands.
            // A chromatogram MS level change in the first window in between keeps its own #1/#2.
            PressRight(graphs[1]);
            // Re-applying the level the first window already shows must not move its MS2 scan off
            // #2.
            graphs[0].UpdateMsLevel(graphs[0].SpecifiedMsLevel);
            Assert.Equal(2, graphs[0].MSOneGraphs[2].SelectedScan.Num);
            PressRight(graphs[1]);
            PressRight(graphs[0]);

            // First window at #3, second at #5: each stepped from its own scan.
            Assert.Equal(new[] { 3, 5 }, graphs.Select(g => g.MSOneGraphs[2].SelectedScan.Num));
        }

        [Fact]
        public void ExportHtmlThatFailsIsNotReportedAsComplete()
        {
            GlyTreeView tree = window.GlyTreeView;
            tree.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            Analysis analysis = tree.getCurrentAnalysis();
            // The output folder cannot be made: a file of that name is in the way.
            FileInfo inTheWay = new FileInfo(Path.Combine(work.FullName, "export"));
            // An empty file named export sits where the output folder has to be created.
            File.WriteAllText(inTheWay.FullName, "");

            Assert.False(new Graph.HtmlExporter(tree.getCurrentAnalysisResult(), analysis, analysis.Config).export(inTheWay.FullName, 400, 200, window));
        }

        [Fact]
        public void FixingTheLastPanelFixesIt()
        {
            // Three panels; index 2 is the last one.
            Graph.SplitContainerGroup group = new Graph.SplitContainerGroup(3);

            Assert.True(group.SetPanelFixed(2));
            Assert.True(group.IsPanelFixed(2));
        }

        private static void PressRight(GraphView graph)
        {
            // The parameter types pick the OnKeyUp overload that takes a sender and KeyEventArgs;
            // a Right arrow key-up goes to the window as its own sender.
            typeof(GraphView).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                null, new[] { typeof(object), typeof(KeyEventArgs) }, null).Invoke(graph, new object[] { graph, new KeyEventArgs(Keys.Right) });
        }

        private static Button FindButton(System.Windows.Forms.Control parent, string text)
        {
            foreach (System.Windows.Forms.Control c in parent.Controls)
            {
                // Depth first in control order; the first button whose Text matches is returned.
                Button found = c is Button && c.Text == text ? (Button)c : FindButton(c, text);
                if (found != null)
                {
                    return found;
                }
            }
            // null when no button under parent has that text.
            return null;
        }

        [Fact]
        public void AssignModeFixAndSelectAllWithNothingSelectedChangeNothing()
        {
            // Scan 1 keeps no MS2 scans: the MS2 spectrum of the first group has no scan.
            FileInfo file = TestData.WriteMzXml(work);
            // Singleline lets .*? cross lines, and laziness stops each match at the first
            // "</scan>" plus newline, so only scans 2 and 3 are removed.
            File.WriteAllText(file.FullName, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file.FullName),
                "<scan num=\"[23]\".*?</scan>\n", "", System.Text.RegularExpressions.RegexOptions.Singleline));
            window.GlyTreeView.CreateTreeNode(file.FullName, null);
            GraphView graph = (GraphView)window.MdiChildren.Single();
            // Index 1 is the MS1 spectrum panel group and index 2 the MS2 one.
            Graph.MsPanelGroup ms1 = graph.MSOneGraphs[1].GetMSPanelGroup(), ms2 = graph.MSOneGraphs[2].GetMSPanelGroup();
            ms2.IsFocus = true;
            foreach (Graph.MsPanelGroup panel in new[] { ms1, ms2 })
            {
                // The private assign button handler is run on both panels before any key is
                // pressed.
                typeof(Graph.MsPanelGroup).GetMethod("assignButton_Click", System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.NonPublic).Invoke(panel, new object[] { null, EventArgs.Empty });
            }

            // Select all, then F, on the empty MS2 panel, and F on the MS1 panel.
            PressKey(ms2, Keys.Control | Keys.A);
            PressKey(ms2, Keys.F);
            PressKey(ms1, Keys.F);

            // Nothing was fixed, and the scan group's identified type did not become Fix.
            Assert.Empty(graph.Analysis.GetResult(1).Fixs);
            Assert.NotEqual(IdentifiedType.Fix, graph.Analysis.GetResult(1).ScanGroupInfo.IdentifiedType);
        }

        private static void PressKey(Graph.MsPanelGroup panel, Keys keys)
        {
            typeof(Graph.MsPanelGroup).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(panel, new object[] { panel, new KeyEventArgs(keys) });
        }

        [Fact]
        public void GraphWindowStepsThroughTheChosenScansAndTheMs2ChromatogramGroups()
        {
            window.GlyTreeView.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            // Runs the analysis synchronously so there are results to step through.
            foreach (AnalysisTask task in window.GlyTreeView.getCurrentAnalysis().Analyze())
            {
                task.Init();
                task.Execute();
            }
            GraphView graph = (GraphView)window.MdiChildren.Single();
            // Shown MS2 scan / scan number box after each step.
            Func<string, string> step = name =>
            {
                typeof(GraphView).GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(graph, new object[] { null, null });
                return graph.MSOneGraphs[2].SelectedScan.Num + "/" + ((ToolStripTextBox)typeof(GraphView).GetField("toolStripTextBoxScanNum",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(graph)).Text;
            };

            // Next in selection goes from #1/#2 to #1/#3 in the one group with results; on the MS2
            // chromatogram the next scan group is #5, and the previous one ends on #3 again.
            Assert.Equal("3/1", step("toolStripButtonNextSelection_Click"));
            // Switches the chromatogram to MS level 2, so group steps follow MS2 scans.
            graph.UpdateMsLevel(2);
            // Array items run left to right: next group first, then previous.
            Assert.Equal(new[] { "5/5", "3/3" }, new[] { step("toolStripButtonNextGroup_Click"), step("toolStripButtonPreviousGroup_Click") });
        }

        [Fact]
        public void GraphWindowPutsBackTheSplitterLayoutItSaved()
        {
            window.GlyTreeView.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            GraphView graph = (GraphView)window.MdiChildren.Single();
            // SplitContainers[0] is the chromatogram's splitter.
            SplitContainer chromatogram = graph.GetSplitContainerGroup().SplitContainers[0];
            int saved = chromatogram.SplitterDistance;

            graph.SaveSplitContainerSize();
            // Moved well away from the saved position so the restore below has something to undo.
            chromatogram.SplitterDistance = saved / 2;

            Assert.True(graph.SetSplitContainerSize());
            // Allows one pixel either way around the saved distance.
            Assert.InRange(chromatogram.SplitterDistance, saved - 1, saved + 1);
        }

        [Fact]
        public void AddAnalysisWithABrokenRejectSequenceStaysOpenWithAMessage()
        {
            GlyTreeView tree = window.GlyTreeView;
            tree.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            TreeNode rawDataNode = tree.TreeView1.Nodes[0].Nodes[0];
            tree.setSelectedNode(rawDataNode);
            string message = null;
            bool stayedOpen = false;

            // OK with an unclosed group in the reject sequences, then Cancel; a second timer closes the message.
            Timer ok = new Timer() { Interval = 100 };
            ok.Tick += delegate
            {
                AnalysisForm form = Application.OpenForms.OfType<AnalysisForm>().FirstOrDefault();
                if (form != null && form.Visible && message == null)
                {
                    ((DataGridView)form.Controls.Find("rejectListGridView", true).Single()).Rows.Add("X(+");
                    FindButton(form, "OK").PerformClick();
                }
                else if (form != null && message != null)
                {
                    stayedOpen = form.Visible;
                    form.Close();
                }
            };
            Timer closer = TestData.CloseMessageBoxes(text => message = text);
            ok.Start();
            tree.rawDataMenu_Click(rawDataNode.ContextMenuStrip, EventArgs.Empty);
            // Both timers are stopped so they don't tick into later tests on this thread.
            ok.Stop();
            closer.Stop();

            Assert.Equal("Please confirm the reject sequences.", message);
            Assert.True(stayedOpen);
            // The rejected input added no analysis node under the raw data node.
            Assert.Empty(rawDataNode.Nodes);
        }

        [Fact]
        public void CancelledRenameEndsLabelEditing()
        {
            GlyTreeView tree = window.GlyTreeView;
            tree.CreateTreeNode(TestData.WriteMzXml(work).FullName, null);
            // A new analysis of the same entry, given the current analysis's GraphViewInfo, is run
            // here on this thread.
            Analysis analysis = tree.getCurrentAnalysisResult().AnalysisEntry.CreateAnalysis();
            analysis.GraphViewInfo = tree.getCurrentAnalysis().GraphViewInfo;
            foreach (AnalysisTask task in analysis.Analyze())
            {
                task.Init();
                task.Execute();
            }
            string gly = Path.Combine(work.FullName, "renamed.gly");
            tree.SaveAsNode(gly);
            tree.CloseNode();
            // Reopening the saved file builds the analysis node below the raw data node.
            tree.CreateTreeNode(gly, null);
            TreeNode analysisNode = tree.TreeView1.Nodes[0].Nodes[0].Nodes[0];

            // Rename, then Escape in the label editor (the tree reports no label): a root node can't be edited afterwards.
            analysisNode.ContextMenuStrip.Items[0].PerformClick();
            Assert.True(tree.TreeView1.LabelEdit);
            // Called directly with event arguments made without a label, as the tree reports after
            // Escape.
            tree.afterLabelEdit(tree.TreeView1, new NodeLabelEditEventArgs(analysisNode));

            // Label editing is off again, so a root node can no longer be edited.
            Assert.False(tree.TreeView1.LabelEdit);
        }
    }
}
