/*
 * Exports an analysis as a browsable HTML folder: a template directory is copied, chromatogram and
 * spectrum images are rendered to PNG, and JavaScript data files describing those images are
 * written beside them. export starts a BackgroundWorker running bw_Export and blocks on a modal
 * cancel dialog that the completion handler closes. bw_Export fixes the order: template copy and
 * CSS, then up-data.js is created and extended by the BPC section, its peaks, identified scans and
 * MS-level groups, and finally down-data.js, which reads the spectrum plot infos and last scan
 * number collected during the peak export. Progress is a shared running percentage kept in
 * fpercent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Control;
using Jp.Go.Renlemex.Glyfin.Model;
using Jp.Go.Renlemex.Glyfin.Sample;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    internal class HtmlExporter
    {
        private const String DOWN_CSS = "down.css";
        private const String RESOURCE_DIR_NAME = "resources";
        private const String RESOURCE_SUB_DIR_NAME = "export";
        private const String IMAGE_SUB_DIR_NAME = "images";
        private const String UP_DATA_SCRIPT_NAME = "up-data.js";
        private const String DOWN_DATA_SCRIPT_NAME = "down-data.js";
        private const String BPC_IMAGE_NAME = "mzbpc.png";
        private const String TIC_IMAGE_NAME = "mztic.png";
        private const String FILE_SUB_DIR_NAME = "files";
     
        /// <summary>
        /// Owner window for the cancel dialog and receiver of progress percentages through
        /// updateRate.
        /// </summary>
        private Sample.Sample sb;
        private AnalysisConfig userDefaultConfig;
        private int imageWidth;
        private int imageHeight;
        private AnalysisResult analysisResult;
        private Analysis analysis;
        private PlotInfos bpcPlotInfo;
        private PlotInfos ticPlotInfo;
        /// <summary>
        /// Keyed by scan number; Hashtable.Add throws on a repeated key, so each scan can be
        /// exported only once per run.
        /// </summary>
        private Hashtable msPlotInfos;                  /* MS Plot情報 */
        /// <summary>
        /// Scan number of the most recently saved spectrum; down-data.js takes its graph area as
        /// the one MsGraphArea for all spectra.
        /// </summary>
        private int lastMSScanNum;
        /// <summary>
        /// Running progress percentage shared by every export step: 5 after the first data file, up
        /// to about 90 more from the BPC peak loop, then set to 100.
        /// </summary>
        private int fpercent = 0;
        /// <summary>
        /// Scan numbers with collected monosaccharides, kept without duplicates and sorted before
        /// being written.
        /// </summary>
        private List<Int32> identifiedPeaks;
        private ExportCancelForm exportCancelForm = null;
        private String outputDir;
        /// <summary>
        /// Maps an MS level to the list of BPC peak indexes at that level.
        /// </summary>
        private Hashtable mslevel_indexes;
        /// <summary>
        /// Copied from the worker's completion arguments so export can report failure.
        /// </summary>
        private Exception exportError;

        internal HtmlExporter(AnalysisResult analysisResult, Analysis analysis, AnalysisConfig userDefaultConfig) {
            this.userDefaultConfig = userDefaultConfig;
            if(analysisResult == null || analysis == null) {
            }
            this.analysisResult = analysisResult;
            this.analysis = analysis;
        }

        /// <summary>
        /// Runs on the worker thread. CopyHtmlFiles must come first because it creates outputDir,
        /// and every later write targets outputDir/files through createOutFileName; File.AppendText
        /// does not create missing directories, and nothing else here creates that subdirectory.
        /// ExportUpDataScript creates or truncates up-data.js, so it must precede the appends in
        /// ExportBpc and later steps.
        /// </summary>
        private void bw_Export(object sender, DoWorkEventArgs e) {
            BackgroundWorker bw = sender as BackgroundWorker;
            // Fresh collections per run, so a reused exporter carries no identified scans or level
            // indexes over.
            this.identifiedPeaks = new List<Int32>();
            this.mslevel_indexes = new Hashtable();

            this.CopyHtmlFiles();
            this.WriteDownCSS(this.imageWidth, this.imageHeight);
            // Images are saved straight into this directory, so it must exist before ExportBpc
            // renders anything.
            Directory.CreateDirectory(this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME);


            //プロパティファイル作成
            this.ExportUpDataScript(this.createOutFileName(UP_DATA_SCRIPT_NAME));
                       
            // Filled by ExportBpcPeaks and read by ExportDownDataScript, so it is created before
            // the images and cleared only after down-data.js is written.
            this.msPlotInfos = new Hashtable();
    
            this.fpercent += 5;
            bw.ReportProgress(this.fpercent);
            
            //画像作成
            this.ExportBpc(bw, e);
            
            // Both append to up-data.js after the per-peak entries and depend on the sets gathered
            // in the peak loop.
            this.ExportIdentifiedPeaks();
            this.ExportMsLevelIndexes();

            //プロパティファイル作成
            this.ExportDownDataScript(this.createOutFileName(DOWN_DATA_SCRIPT_NAME));
            // The plot infos are dropped once written, releasing their references before the
            // worker ends.
            this.bpcPlotInfo = null;
            this.ticPlotInfo = null;
            this.msPlotInfos.Clear();
            this.msPlotInfos = null;
            this.fpercent = 100;
            bw.ReportProgress(this.fpercent);
        }

        /// <summary>
        /// ProgressChanged is marshalled to the thread that started the worker, where the sample
        /// window's updateRate is called.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            this.sb.updateRate(e.ProgressPercentage);
        }

        /// <summary>
        /// When the worker stopped for cancellation, the whole output directory, template copy
        /// included, is deleted recursively. Closing the dialog ends the modal ShowDialog in
        /// export.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            this.exportError = e.Error;
            if (e.Cancelled) {
                System.IO.Directory.Delete(outputDir, true);
            }
            this.exportCancelForm.Close();
        }

        /// <summary>
        /// Blocks until the dialog closes, either because the completion handler closes it or
        /// because the user dismisses it. A DialogResult of OK is treated as a cancel request:
        /// CancelAsync is called and false is returned, while the worker checks that request only
        /// between BPC peaks. Otherwise the result is true only if the worker recorded no error.
        /// </summary>
        internal bool export(String outputDir, int imageWidth, int imageHeight, Sample.Sample sb) {
            bool complete = true;
            this.sb = sb;
            this.outputDir = outputDir;
            this.imageWidth = imageWidth;
            this.imageHeight = imageHeight;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(this.bw_Export);
            bw.ProgressChanged += new ProgressChangedEventHandler(this.bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
            this.exportCancelForm = new ExportCancelForm();
            this.exportCancelForm.ShowDialog(this.sb);
            this.exportCancelForm.Dispose();
            if(this.exportCancelForm.DialogResult == DialogResult.OK) {
                bw.CancelAsync();
                complete = false;
            }
            return complete && this.exportError == null;
        }

        /// <summary>
        /// The template is read from resources/export under the application base directory and
        /// copied over outputDir, overwriting files with the same name.
        /// </summary>
        private void CopyHtmlFiles() {
            String dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName;
            DirectoryInfo dirInfo = new DirectoryInfo(dir + Path.DirectorySeparatorChar + RESOURCE_DIR_NAME + Path.DirectorySeparatorChar + RESOURCE_SUB_DIR_NAME);
            copyDirectories(dirInfo.FullName, outputDir);
        }

        /// <summary>
        /// Recursively mirrors src into dst, files first and then each subdirectory. A newly
        /// created dst takes the source directory's attributes, while an existing one keeps its
        /// own. Example: src/js/a.js ends up at dst/js/a.js.
        /// </summary>
        private void copyDirectories(String src, String dst) {
            if(!Directory.Exists(dst)) {
                Directory.CreateDirectory(dst);
                File.SetAttributes(dst, File.GetAttributes(src));
            }
            String[] files;
            files = Directory.GetFiles(src);
            foreach(String value in files) {
                String srcFileName = value;
                String dstFileName = System.IO.Path.Combine(dst, System.IO.Path.GetFileName(srcFileName));
                // true allows replacing a file already present in dst.
                File.Copy(srcFileName, dstFileName, true);
            }
            files = Directory.GetDirectories(src);
            foreach(String value in files) {
                String srcDir = value;
                String dstDir = System.IO.Path.Combine(dst, System.IO.Path.GetFileName(srcDir));
                copyDirectories(srcDir, dstDir);
            }
        }

        /// <summary>
        /// Appends a rule for the #MS element sized to the exported images; for example, 600 and
        /// 400 give width: 600px and height: 400px. AppendText creates down.css if the template has
        /// none.
        /// </summary>
        private void WriteDownCSS(int w, int h) {
            System.IO.StreamWriter sw = System.IO.File.AppendText(this.createOutFileName(DOWN_CSS));
            sw.WriteLine("#MS {");
            sw.WriteLine("\tposition: absolute;");
            sw.WriteLine("\tz-index: 0;");
            sw.WriteLine("\ttop: 30px;");
            sw.WriteLine("\twidth: " + w + "px;");
            sw.WriteLine("\theight: " + h + "px;");
            sw.WriteLine("}");
            sw.Close();
        }

        /// <summary>
        /// Renders the BPC chromatogram, appends its size, plot area and per-pixel scales to
        /// up-data.js, and declares the four empty lookup arrays that ExportBpcPeaks fills. The
        /// writer is closed before ExportBpcPeaks opens its own appender on the same file.
        /// </summary>
        private void ExportBpc(BackgroundWorker bw, DoWorkEventArgs e) {
            PlotStatus status = new PlotStatus();
            status.IsMs = false;
            status.IsTic = false;
            status.MsLevel = 1;
            status.IndexOfMsLevel1 = 0;
            status.UsePolarity = 2;
            this.bpcPlotInfo = this.saveImage(status, this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME + Path.DirectorySeparatorChar + BPC_IMAGE_NAME);
            StreamWriter sw = System.IO.File.AppendText(this.createOutFileName(UP_DATA_SCRIPT_NAME));
            //BPCの横幅 縦幅を保存
            sw.WriteLine("var BpcImageSize = {width: " + this.imageWidth + ", height: " + this.imageHeight + "};");
            //BPCの描画位置領域を保存
            sw.WriteLine("var BpcGraphArea = {x1: " + this.bpcPlotInfo.UpperLeft.X + ", y1: " + this.bpcPlotInfo.UpperLeft.Y + ", x2: " + this.bpcPlotInfo.LowerRight.X + ", y2: " + this.bpcPlotInfo.LowerRight.Y + "};");
            //TIC（BPC）の１ピクセル辺りのX軸（Rt分）、Y軸（Intensity）を保存
            sw.WriteLine("var BpcRtPerPixel = " + this.bpcPlotInfo.ResolutionX.ToString(CultureInfo.InvariantCulture) + ";");
            // Invariant formatting keeps a dot as the decimal separator, so the value parses as a
            // JavaScript number under any system locale.
            sw.WriteLine("var BpcBpiPerPixel = " + this.bpcPlotInfo.ResolutionY.ToString(CultureInfo.InvariantCulture) + ";");
            sw.WriteLine("var BpcMsName2Id = new Array();");
            sw.WriteLine("var BpcMsId2Name = new Array();");
            sw.WriteLine("var BpcPeak2MsImage = new Array();");
            sw.WriteLine("var BpcMsImage2Peak = new Array();");
            sw.WriteLine();
            sw.Close();
            // The peak list comes from the same status object passed to saveImage.
            this.ExportBpcPeaks(status.Peaks, bw, e);
        }

        /// <summary>
        /// Same layout as ExportBpc for the TIC chromatogram, writing Tic-prefixed variables and
        /// the TIC image; the per-peak entries come from ExportTicPeaks, which has no cancellation
        /// check.
        /// </summary>
        private void ExportTic() {
            PlotStatus status = new PlotStatus();
            status.IsMs = false;
            status.IsTic = true;
            status.MsLevel = 1;
            status.IndexOfMsLevel1 = 1;
            status.UsePolarity = 2;
            this.ticPlotInfo = this.saveImage(status, this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME + Path.DirectorySeparatorChar + TIC_IMAGE_NAME);
            StreamWriter sw = System.IO.File.AppendText(this.createOutFileName(UP_DATA_SCRIPT_NAME));
            //TICの横幅 縦幅を保存
            sw.WriteLine("var TicImageSize = {width: " + this.imageWidth + ", height: " + this.imageHeight + "};");
            //TICの描画位置領域を保存
            sw.WriteLine("var TicGraphArea = {x1: " + this.ticPlotInfo.UpperLeft.X + ", y1: " + this.ticPlotInfo.UpperLeft.Y + ", x2: " + this.ticPlotInfo.LowerRight.X + ", y2: " + this.ticPlotInfo.LowerRight.Y + "};");
            //TIC（BPC）の１ピクセル辺りのX軸（Rt分）、Y軸（Intensity）を保存
            sw.WriteLine("var TicRtPerPixel = " + this.ticPlotInfo.ResolutionX + ";");
            sw.WriteLine("var TicTicPerPixel = " + this.ticPlotInfo.ResolutionY + ";");
            sw.WriteLine("var TicMsName2Id = new Array();");
            sw.WriteLine("var TicMsId2Name = new Array();");
            sw.WriteLine("var TicPeak2MsImage = new Array();");
            sw.WriteLine("var TicMsImage2Peak = new Array();");
            sw.WriteLine();
            sw.Close();
            this.ExportTicPeaks(status.Peaks);
        }

        /// <summary>
        /// For each BPC peak, writes the image-name and pixel lookups, renders the peak's spectrum
        /// to &lt;scan&gt;.png and records its plot info, identification and MS level. Progress has
        /// a budget of 90 points: with more than 90 peaks, every j-th index adds 1, where j =
        /// ceil(count/90); otherwise each index from 1 on adds floor(90/count). Example: 180 peaks
        /// give j = 2 and 89 steps of 1, while 30 peaks give 29 steps of 3. Index 0 never reports.
        /// </summary>
        private void ExportBpcPeaks(List<Peak> peaks, BackgroundWorker bw, DoWorkEventArgs e) {
            int j = 1;
            int k = 1;

            decimal count = 90.0m;
            if(peaks.Count > count) {
                j = (int)Math.Ceiling(peaks.Count / count);
            } else if(peaks.Count > 0) {
                k = (int)Math.Floor(count /peaks.Count);
            }
            int start = j;
            StreamWriter sw = System.IO.File.AppendText(this.createOutFileName(UP_DATA_SCRIPT_NAME));
            for(int i = 0; i < peaks.Count; i++) {
                // Cancellation is checked once per peak; breaking still reaches sw.Close, and
                // e.Cancel makes the completion handler delete the output.
                if(bw.CancellationPending) {
                    e.Cancel = true;
                    break;
                }
                if(j == i) {
                    this.fpercent += k;
                    bw.ReportProgress(this.fpercent);
                    j += start;
                }
                // Every element must be a BpcTicPeak; otherwise the cast throws.
                BpcTicPeak p = (BpcTicPeak)peaks[i];
                sw.WriteLine("BpcMsName2Id[\"" + p.Scan.Num + ".png\"]=" + i + ";");
                sw.WriteLine("BpcMsId2Name[" + i + "]=\"" + p.Scan.Num + ".png\";");
                // The dot is relative to the plot area, so adding the area's left edge gives an
                // image pixel column. Example: UpperLeft.X 40 and Dot.X 10 for scan 57 map column
                // 50 to "57.png".
                int x = this.bpcPlotInfo.UpperLeft.X + p.Dot.X;
                sw.WriteLine("BpcPeak2MsImage[" + x + "]=\"" + p.Scan.Num + ".png\";");
                sw.WriteLine("BpcMsImage2Peak[\"" + p.Scan.Num + ".png\"]=" + x + ";");
                //画像作成
                int maxMsLevel = this.analysisResult.AnalysisEntry.MsData.GetMaxMsLevel();
                PlotStatus status = new PlotStatus();
                status.IsMs = true;
                status.IsTic = false;
                status.MsLevel = p.Scan.MsLevel;
                status.ScanNo = p.Scan.Num;
                status.Scan = p.Scan;
                this.lastMSScanNum = status.ScanNo;
                String imagename = status.ScanNo + ".png";
                status.UsePolarity = 2;
                status.NumOfIdentifiedChainedLevel = DataSelector.GetNumOfIdentifiedChainedLevel(this.analysis.GetResult(status.ScanNo).ResultTop);
                // Hashtable.Add throws ArgumentException if two peaks share a scan number.
                this.msPlotInfos.Add(status.ScanNo, this.saveImage(status, this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME + Path.DirectorySeparatorChar + imagename));
                //ピーク解析結果ノードファイル保存部作成
                this.AddIdentifiedScanNum(p.Scan.Num);
                // Records the peak's index i, not its scan number, under its MS level.
                this.addMsLevelIndexes(p, i);
                
            }
            sw.Close();
        }

        /// <summary>
        /// TIC counterpart of ExportBpcPeaks. Progress goes straight to updateRate, one point every
        /// Count/40 peaks while the total is below 90; with fewer than 40 peaks the step is 0, so
        /// only index 0 reports. MS level indexes are not recorded here.
        /// </summary>
        private void ExportTicPeaks(List<Peak> peaks) {
            int j = peaks.Count / 40;
            int start = j;
            StreamWriter sw = System.IO.File.AppendText(this.createOutFileName(UP_DATA_SCRIPT_NAME));
            for(int i = 0; i < peaks.Count; i++) {
                if(j == i && this.fpercent < 90) {
                    this.sb.updateRate(this.fpercent);
                    this.fpercent++;
                    j += start;
                }
                BpcTicPeak p = (BpcTicPeak)peaks[i];
                sw.WriteLine("TicMsName2Id[\"" + p.Scan.Num + ".png\"]=" + i + ";");
                sw.WriteLine("TicMsId2Name[" + i + "]=\"" + p.Scan.Num + ".png\";");
                int x = this.ticPlotInfo.UpperLeft.X + p.Dot.X;
                sw.WriteLine("TicPeak2MsImage[" + x + "]=\"" + p.Scan.Num + ".png\";");
                sw.WriteLine("TicMsImage2Peak[\"" + p.Scan.Num + ".png\"]=" + x + ";");
                //画像作成
                int maxMsLevel = this.analysisResult.AnalysisEntry.MsData.GetMaxMsLevel();
                PlotStatus status = new PlotStatus();
                status.IsMs = true;
                status.IsTic = false;
                status.MsLevel = p.Scan.MsLevel;
                status.ScanNo = p.Scan.Num;
                status.Scan = p.Scan;
                this.lastMSScanNum = status.ScanNo;
                String imagename = status.ScanNo + ".png";
                status.NumOfIdentifiedChainedLevel = DataSelector.GetNumOfIdentifiedChainedLevel(this.analysis.GetResult(status.ScanNo).ResultTop);
                this.msPlotInfos.Add(status.ScanNo, this.saveImage(status, this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME + Path.DirectorySeparatorChar + imagename));
                //ピーク解析結果ノードファイル保存部作成
                this.AddIdentifiedScanNum(p.Scan.Num);
            }
            sw.Close();
        }

        /// <summary>
        /// A scan counts as identified only if DataSelector returns a non-empty monosaccharide
        /// list, and a scan seen twice is stored once.
        /// </summary>
        private void AddIdentifiedScanNum(int scanNum) {
            List<Monosaccharide> mss = DataSelector.GetCollectedMonosaccharides(this.analysis, scanNum);
            if(mss != null && mss.Count > 0)
            {
                if(!this.identifiedPeaks.Contains(scanNum))
                {
                    this.identifiedPeaks.Add(scanNum);
                }
            }
        }

        /// <summary>
        /// Creates the level's list on first use. Example: peaks 0 and 2 at level 1 and peak 1 at
        /// level 2 give {1: [0, 2], 2: [1]}.
        /// </summary>
        private void addMsLevelIndexes(BpcTicPeak peak, int index) {
            int msLevel = peak.Scan.MsLevel;
            if(!this.mslevel_indexes.Contains(msLevel)) {
                this.mslevel_indexes[msLevel] = new List<int>();
            }
            List<int> list = (List<int>)this.mslevel_indexes[msLevel];
            list.Add(index);
        }

        /// <summary>
        /// Writes the identified scan numbers in ascending order as one JavaScript array literal;
        /// with none, it writes new Array();.
        /// </summary>
        private void ExportIdentifiedPeaks() {
            this.identifiedPeaks.Sort();
            StreamWriter sw = System.IO.File.AppendText(this.createOutFileName(UP_DATA_SCRIPT_NAME));
            sw.Write("var IdentifiedPeaks = new Array(");
            if(this.identifiedPeaks.Count > 0) {
                string[] ips = new string[this.identifiedPeaks.Count];
                for(int i = 0; i < this.identifiedPeaks.Count; i++) {
                    ips[i] = this.identifiedPeaks[i].ToString();
                }
                sw.Write(string.Join(",", ips));
            }
            sw.WriteLine(");");
            sw.WriteLine();
            sw.Close();
        }

        /// <summary>
        /// Walks levels 1, 2, 3 and so on, stopping at the first level with no peaks, and writes
        /// level n at array position n - 1. Example: with levels 1 and 2 present, MsLevelIndexes[0]
        /// and [1] are written; if only level 2 exists, nothing is written.
        /// </summary>
        private void ExportMsLevelIndexes() {
            StreamWriter sw = System.IO.File.AppendText(this.createOutFileName(UP_DATA_SCRIPT_NAME));
            sw.WriteLine("var MsLevelIndexes = new Array();");
            int key = 1;
            while(this.mslevel_indexes.Contains(key)) {
                sw.Write("MsLevelIndexes[" + (key - 1) + "] = new Array(");
                List<int> indexes = (List<int>)this.mslevel_indexes[key];
                string[] idxs = new string[indexes.Count];
                for(int i = 0; i < indexes.Count; i++) {
                    idxs[i] = indexes[i].ToString();
                }
                sw.Write(string.Join(",", idxs));
                sw.WriteLine(");");
                key++;
            }
            sw.WriteLine();
            sw.Close();
        }

        /// <summary>
        /// Renders the BPC and TIC images. Then, for each MS level up to the maximum and each
        /// chromatogram point at that level, it renders a spectrum for the first scan found and
        /// skips points with no scans. msPlotInfos is rebuilt, so any earlier entries are lost.
        /// </summary>
        private void ExportImages() {
            Directory.CreateDirectory(this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME);
            PlotStatus status = new PlotStatus();
            status.IsMs = false;
            status.IsTic = false;
            status.MsLevel = 1;
            status.IndexOfMsLevel1 = 1;
            status.UsePolarity = 2;
            this.bpcPlotInfo = this.saveImage(status, this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME + Path.DirectorySeparatorChar + BPC_IMAGE_NAME);

            status = new PlotStatus();
            status.IsMs = false;
            status.IsTic = true;
            status.MsLevel = PlotStatus.LEVEL_ALL;
            status.IndexOfMsLevel1 = 1;
            status.UsePolarity = 2;
            this.ticPlotInfo = this.saveImage(status, this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME + Path.DirectorySeparatorChar + TIC_IMAGE_NAME);

            //MS
            int maxMsLevel = this.analysisResult.AnalysisEntry.MsData.GetMaxMsLevel();
            this.msPlotInfos = new Hashtable();
            
            //Scan#ごとにLCImageを作成
            for(int i = 1; i <= maxMsLevel; i++) {
                List<Tuple> valLcs = DataSelector.GetBpcTicValues(this.analysisResult.AnalysisEntry.MsData, i, false);
                for(int j = 0, c = valLcs.Count; j < c; j++) {
                    status = new PlotStatus();
                    status.IsMs = true;
                    status.IsTic = false;
                    status.MsLevel = i;
                    status.IndexOfMsLevel1 = DataSelector.GetIndexOfMsLevel1(this.analysisResult.AnalysisEntry.MsData, status.MsLevel, j);
                    List<Scan> scans = DataSelector.GetScans(this.analysisResult.AnalysisEntry.MsData, status.MsLevel, status.IndexOfMsLevel1);
                    if(scans == null || scans.Count == 0) {
                        continue;
                    }
                    //リストに複数かえってきたとしても最初だけを想定
                    status.ScanNo = scans[0].Num;
                    this.lastMSScanNum = status.ScanNo;
                    String imagename = status.ScanNo + ".png";
                    status.NumOfIdentifiedChainedLevel = DataSelector.GetNumOfIdentifiedChainedLevel(this.analysis.GetResult(status.ScanNo).ResultTop);
                    // Keyed by scan number; a scan reached twice makes Hashtable.Add throw.
                    this.msPlotInfos.Add(scans[0].Num, this.saveImage(status, this.outputDir + Path.DirectorySeparatorChar + IMAGE_SUB_DIR_NAME + Path.DirectorySeparatorChar + imagename));
                }
            }
        }

        /// <summary>
        /// Draws the plot for status at the export size, saves it when a bitmap is produced, and
        /// takes the plot info before disposing the creator. The returned info has its data thinned
        /// by SelectPeakValues.
        /// </summary>
        private PlotInfos saveImage(PlotStatus status, String imagePath) {
            //画像作成
            PlotCreator pc = new PlotCreator(this.analysisResult, this.analysis, status, this.userDefaultConfig, this.imageWidth);
            pc.CreatePlot(this.imageWidth, this.imageHeight);
            //画像作成処理
            //画像書き込み
            Bitmap image = pc.getPlot();
            if(image != null) {
                image.Save(imagePath);
            }
            //描画領域情報を取得
            PlotInfos info = pc.PlotInfo;
            pc.Dispose();
            pc = null;
            this.SelectPeakValues(info);
            return info;
        }

        /// <summary>
        /// Keeps one plot value per pixel column X. An identified peak beats an unidentified one;
        /// between values of equal standing, the higher intensity wins and ties keep the earlier
        /// value. Example: at X 12, an unidentified value of intensity 9 yields to an identified
        /// one of intensity 5. A replacement moves to the end of the list, so the result follows
        /// the order of last change rather than input order.
        /// </summary>
        private void SelectPeakValues(PlotInfos info) {
            if(info == null || info.PlotData == null) {
                return;
            }
            // Level-1 spectra keep all their values.
            if(info.Status.IsMs && info.Status.MsLevel == 1) {
                return;
            }
            Hashtable ht = new Hashtable();
            List<PlotValue> values = new List<PlotValue>();
            foreach(PlotValue pv in info.PlotData) {
                if(ht.ContainsKey(pv.X)) {
                    PlotValue other = (PlotValue)ht[pv.X];
                    if(pv.IsIdentifiedPeak != other.IsIdentifiedPeak) {
                        if(pv.IsIdentifiedPeak) {
                            values.Remove(other);
                            values.Add(pv);
                            ht[pv.X] = pv;
                        }
                    } else {
                        if(pv.Intensity > other.Intensity) {
                            values.Remove(other);
                            values.Add(pv);
                            ht[pv.X] = pv;
                        }
                    }
                } else {
                    values.Add(pv);
                    ht.Add(pv.X, pv);
                }
            }
            info.PlotData = values;
        }

        /// <summary>
        /// new StreamWriter creates or truncates up-data.js, so this call starts the file that
        /// later steps append to. The analysis name is the raw data file's name without its folder.
        /// </summary>
        private void ExportUpDataScript(String outputPath) {
            StreamWriter sw = new StreamWriter(outputPath);
            sw.WriteLine("/**");
            sw.WriteLine(" * up-data.js");
            sw.WriteLine(" * Copyright 2012 Example Research Organization");
            sw.WriteLine(" */");
            sw.WriteLine("var AnalysisName = \"" + Path.GetFileName(this.analysisResult.RawData.RawDataFile) + "\";");
            sw.WriteLine();
            sw.Close();
        }

        /// <summary>
        /// Written last because it needs the spectrum plot infos and lastMSScanNum gathered during
        /// the peak export. MsGraphArea is omitted when no spectrum was saved.
        /// </summary>
        private void ExportDownDataScript(String outputPath) {
            StreamWriter sw = new StreamWriter(outputPath);
            sw.WriteLine("/**");
            sw.WriteLine(" * down-data.js");
            sw.WriteLine(" * Copyright 2012 Example Research Organization");
            sw.WriteLine(" */");
            sw.WriteLine("var MsImageSize = {width: " + this.imageWidth + ", height: " + this.imageHeight + "};");
            sw.WriteLine("var MwProperty = new Array();");
            this.WriteAminoMassColor(sw);
            this.WriteMonosaccharideMassColor(sw);
            sw.WriteLine();
            if(this.msPlotInfos.Count > 0) {
                // The last saved spectrum's area is written as the single area for all spectra.
                PlotInfos mss = (PlotInfos)this.msPlotInfos[this.lastMSScanNum];
                sw.WriteLine("var MsGraphArea = {x1: " + mss.UpperLeft.X + ", y1: " + mss.UpperLeft.Y + ", x2: "
                             + mss.LowerRight.X + ", y2: " + mss.LowerRight.Y + "};");
                sw.WriteLine();
            }
            this.WriteMsPeakValues(sw);
            sw.Close();
        }

        /// <summary>
        /// Adds one MwProperty entry per amino-acid type, keyed by its m/z in invariant format.
        /// Named colors are written as lower-case names, and others go through
        /// ColorTranslator.ToHtml.
        /// </summary>
        private void WriteAminoMassColor(StreamWriter writer) {
            List<AminoAcidType> types = analysisResult.AnalysisEntry.ConfigHolder.UserDefaultConfig.AminoAcidTypeList.Types;
            foreach(AminoAcidType type in types) {
                String c;
                if(type.Color.IsNamedColor) {
                    c = type.Color.Name.ToLower();
                } else {
                    c = ColorTranslator.ToHtml(type.Color);
                }
                writer.WriteLine("MwProperty[" + type.Mz.ToString(CultureInfo.InvariantCulture) + "] = {name: \"" + type.Name + "\", color: \"" + c + "\"};");
            }
        }

        /// <summary>
        /// Writes three MwProperty entries per monosaccharide type: its m/z, and that m/z divided
        /// by 2 and by 3, named with suffixes /2 and /3 and colored from the Colors entries under
        /// keys 1, 2 and 3. Example: m/z 162 gives keys 162, 81 and 54. A later entry with an equal
        /// key overwrites the earlier one in the JavaScript array.
        /// </summary>
        private void WriteMonosaccharideMassColor(StreamWriter writer) {
            List<MonosaccharideType> types = analysisResult.AnalysisEntry.ConfigHolder.UserDefaultConfig.MonosaccharideTypeList.Types;
            foreach(MonosaccharideType type in types) {
                writer.WriteLine("MwProperty[" + type.Mz.ToString(CultureInfo.InvariantCulture) + "] = {name: \"" + type.Name + "\", color: \"" + ColorTranslator.ToHtml(type.Colors[1.0f]) + "\"};");

                writer.WriteLine("MwProperty[" + (type.Mz/2.0f).ToString(CultureInfo.InvariantCulture) + "] = {name: \"" + type.Name + "/2\", color: \"" + ColorTranslator.ToHtml(type.Colors[2.0f]) + "\"};");
                writer.WriteLine("MwProperty[" + (type.Mz/3.0f).ToString(CultureInfo.InvariantCulture) + "] = {name: \"" + type.Name + "/3\", color: \"" + ColorTranslator.ToHtml(type.Colors[3.0f]) + "\"};");
            }
        }

        /// <summary>
        /// Emits getPeakPixel2Mz(num), which calls the function named getPeakPixel2Mz_ followed by
        /// num, and then one such function per saved spectrum, each returning an array from pixel X
        /// to invariant-formatted m/z. Spectra without plot data get no function. Example: scan 57
        /// with a value at X 120 and m/z 366.14 yields vals[120] = 366.14;.
        /// </summary>
        private void WriteMsPeakValues(StreamWriter writer) {
            writer.WriteLine("function getPeakPixel2Mz(num) {");
            writer.WriteLine("\tvar f = new Function(\"return getPeakPixel2Mz_\" + num + \"()\");");
            writer.WriteLine("\treturn f();");
            writer.WriteLine("}");
            writer.WriteLine();
            foreach(DictionaryEntry de in this.msPlotInfos) {
                PlotInfos plotInfo = (PlotInfos)de.Value;
                if(plotInfo.PlotData == null) {
                    continue;
                }
                writer.WriteLine("function getPeakPixel2Mz_" + plotInfo.Status.ScanNo + "() {");
                writer.WriteLine("\tvar vals = new Array();");
                StringBuilder sb = new StringBuilder();
                foreach(PlotValue plot in plotInfo.PlotData) {
                    sb.Append("\t");
                    sb.Append("vals[");
                    sb.Append(plot.X);
                    sb.Append("] = ");
                    sb.Append(plot.MZ.ToString(CultureInfo.InvariantCulture));
                    sb.Append(";");
                    sb.Append(Environment.NewLine);
                }
                writer.WriteLine(sb.ToString());
                writer.WriteLine("\treturn vals;");
                writer.WriteLine("}");
            }
        }

        private String createOutFileName(String filename) {
            return outputDir + Path.DirectorySeparatorChar + FILE_SUB_DIR_NAME + Path.DirectorySeparatorChar + filename;
        }
    }
}
