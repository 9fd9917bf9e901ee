/*
 * Builds a read-only summary of one analysis and shows it as an HTML page in an embedded browser.
 * The caller sets Analysis, and optionally FileName, and then calls init. init fills placeholders
 * in a fixed page template with values read from fixed positions of the analysis procedure, and
 * adds generated rows for sugar types, reject patterns and per-level scan counts. The Copy button
 * builds the same content again as tab-separated text and puts it on the clipboard. The OK button
 * and the Escape key both close the window through one handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Model;
using System.Text;

namespace Jp.Go.Renlemex.Glyfin.Control {
    /// <summary>
    /// 解析結果のサマリー情報をWebBrowserで表示するフォーム
    /// </summary>
    public class AnalysisParameterForm : Form {
        private Button buttonOK;
        private WebBrowser webBrowser1;
        private Button buttonCopy;
        /// <summary>
        /// Must be set through Analysis before init runs or Copy is clicked, because both read it
        /// without a null check.
        /// </summary>
        private Glyfin.Model.Analysis analysis;
        /// <summary>
        /// Used only as the prefix of the first clipboard line. It never appears in the HTML page.
        /// </summary>
        private string fileName;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// init puts this before the analysis name to make the window caption, e.g. "Analysis
        /// Parameters: run1".
        /// </summary>
        private string title = "Analysis Parameters: ";
        /// <summary>
        /// Each $word placeholder is filled by one Replace call in init, and Replace changes every
        /// match. The $monosaccharide, $rejects, $scans and $chains placeholders receive joined row
        /// fragments built from the smaller templates below.
        /// </summary>
        private string htmlTemplate = @"<!DOCTYPE html>
<head>
<style type=""text/css"">
<!--
td {
	font-family: ""ＭＳ Ｐゴシック"", Osaka, ""ヒラギノ角ゴ Pro W3"";
	font-size: 12px;
}
.style1 {
	color: #FFFFFF;
	font-weight: bold;
}
-->
</style>
</head>

<body>
<table width=""302"" cellpadding=""0"" cellspacing=""0"" border=""0"">
<tr><td bgcolor=""#83B6C0"">
<table width=""302"" border=""0"" cellpadding=""2"" cellspacing=""1"">
  <tr bgcolor=""#83B6C0"">
    <td colspan=""2""><span class=""style1"">Filtering parameters</span></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td width=""228"">width</td>
    <td width=""64""><div align=""left"">$width</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>maximum candiate peaks </td>
    <td><div align=""left"">$candiate</div></td>
  </tr>
  <tr bgcolor=""#83B6C0"">
    <td colspan=""2""><span class=""style1"">Identification parameters </span></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>number of peaks </td>
    <td><div align=""left"">$min_peak &lt; $max_peak </div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>range of m/z </td>
    <td><div align=""left"">$range</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>tolerance</td>
    <td><div align=""left"">$tolerance</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>minimun length </td>
    <td><div align=""left"">$length</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>number of identified peaks</td>
    <td><div align=""left"">$min_ident &lt; $max_ident </div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>difference of m/z </td>
    <td><div align=""left"">$difference</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>rate of major </td>
    <td><div align=""left"">$rate%</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>intensity</td>
    <td><div align=""left"">$intensity</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>charge</td>
    <td><div align=""left"">$charge</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>maximum number of minor </td>
    <td><div align=""left"">$minor</div></td>
  </tr>
  <tr bgcolor=""#FFFFFF"">
    <td>result top </td>
    <td><div align=""left"">$result</div></td>
  </tr>
</table>
</td></tr>
<tr><td bgcolor=""#83B6C0"">
  <table width=""302"" border=""0"" cellpadding=""2"" cellspacing=""1"">
  <tr bgcolor=""#83B6C0"">
    <td colspan=""3""><span class=""style1"">Monosaccharide Types </span></td>
  </tr>
    $monosaccharide
  </table>
</td></tr>
<tr><td bgcolor=""#83B6C0"">
  <table width=""302"" border=""0"" cellpadding=""2"" cellspacing=""1"">
  <tr bgcolor=""#83B6C0"">
    <td colspan=""2""><span class=""style1"">Reject Sequences</span></td>
  </tr>
    $rejects
  </table>
</td></tr>
<!-- Summary of Analysis -->
<tr><td bgcolor=""#83B6C0"">
  <table width=""302"" border=""0"" cellpadding=""2"" cellspacing=""1"">
  <tr bgcolor=""#83B6C0"">
    <td colspan=""2""><span class=""style1"">Number of each MS Levels data</span></td>
  </tr>
  $scans
  <tr bgcolor=""#FFFFFF"">
    <td><div align=""right"">Total Scan Num.</div></td>
    <td><div align=""center"">$totalscans</div></td>
  </tr>
  </table>
</td></tr>
<tr><td bgcolor=""#83B6C0"">
  <table width=""302"" border=""0"" cellpadding=""2"" cellspacing=""1"">
  <tr bgcolor=""#83B6C0"">
    <td colspan=""3""><span class=""style1"">Number of data containing a sugar chain</span></td>
  </tr>
  $chains
  <tr bgcolor=""#FFFFFF"">
    <td><div align=""right"">Total Scan Num.</div></td>
    <td><div align=""center"">$totalchains</div></td>
    <td></td>
  </tr>
  </table>
</td></tr>
</table>
</body>
</html>
";
        /// <summary>
        /// One table row per sugar type, in three cells: the name, the m/z value, and "major" or
        /// "minor".
        /// </summary>
        private string htmlTemplateMono = @"      <tr bgcolor=""#FFFFFF"">
        <td>$name</td>
        <td><div align=""right"">$value</div></td>
        <td><div align=""center"">$mm</div></td>
      </tr>
";
        /// <summary>
        /// One row per reject regular expression, with the pattern text spanning both columns.
        /// </summary>
        private string htmlTemplateSeq = @"  <tr bgcolor=""#FFFFFF"">
    <td colspan=""2""><div align=""center"">$regex</div></td>
  </tr>
";
        /// <summary>
        /// One row per MS level, giving the name of the level and its scan count.
        /// </summary>
        private string htmlTemplateScans = @"      <tr bgcolor=""#FFFFFF"">
        <td>$name</div></td>
        <td><div align=""center"">$value</div></td>
      </tr>
";
        /// <summary>
        /// One row per MS level from MS2 upward: the name of the level, how many scans hold at
        /// least one sugar chain, and the numbers of those scans.
        /// </summary>
        private string htmlTemplateChains = @"      <tr bgcolor=""#FFFFFF"">
        <td width=""40%"">$name</div></td>
        <td width=""10%""><div align=""center"">$value</div></td>
        <td width=""50%"">$numbers</td>
      </tr>
";
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AnalysisParameterForm() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.buttonOK = new Button();
            this.webBrowser1 = new WebBrowser();
            this.buttonCopy = new Button();
            this.SuspendLayout();
            // buttonOK
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(142, 481);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.button1_Click);
            // webBrowser1
            this.webBrowser1.Location = new Point(12, 12);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(335, 463);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.TabStop = false;
            // buttonCopy
            this.buttonCopy.Location = new Point(12, 481);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new Size(57, 23);
            this.buttonCopy.TabIndex = 1;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
            // AnalysisParameterForm
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(359, 513);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnalysisParameterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Analysis Paramters";
            this.KeyUp += new KeyEventHandler(this.AnalysisParameterForm_KeyUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// プロパティの設定
        /// </summary>
        internal void init() {
            // Strings are immutable, so each Replace returns a new string and the template fields
            // stay intact. This means init can run again and rebuild the page from scratch.
            string output = htmlTemplate.ToString();
            // The summary depends on the procedure lists holding the expected elements at fixed
            // indexes. A shorter list throws ArgumentOutOfRangeException, and the page is never
            // shown.
            AnalysisConfig conf = analysis.Config;
            this.Text =title + analysis.Name;
            // The first peak filter must accept the "width" and "maxCandidates" names in GetValue.
            output = output.Replace("$width", conf.Procedure.UsePeakFilters[0].GetValue("width"));
            output = output.Replace("$candiate", conf.Procedure.UsePeakFilters[0].GetValue("maxCandidates"));
            // The first start condition supplies both peak-count bounds. Only the "min" value of
            // the second start condition is shown, as the m/z range.
            output = output.Replace("$min_peak", conf.Procedure.AnalysisStartConditions[0].GetValue("min"));
            output = output.Replace("$max_peak", conf.Procedure.AnalysisStartConditions[0].GetValue("max"));
            output = output.Replace("$range", conf.Procedure.AnalysisStartConditions[1].GetValue("min"));
            output = output.Replace("$tolerance", conf.Procedure.SugarChainFinder.GetValue("tolerance"));
            output = output.Replace("$length", conf.Procedure.SugarChainFinder.GetValue("minLength"));
            // If this element is a PeakCountResultAdoptCondition, these are its inclusive bounds
            // as decimal text, e.g. "3" and "10".
            output = output.Replace("$min_ident", conf.Procedure.ResultAdoptConditions[0].GetValue(
                PeakCountResultAdoptCondition.PARAM_MIN));
            output = output.Replace("$max_ident", conf.Procedure.ResultAdoptConditions[0].GetValue(
                PeakCountResultAdoptCondition.PARAM_MAX));
            // The next three result conditions each give one value. The template adds a literal %
            // after $rate.
            output = output.Replace("$difference", conf.Procedure.ResultAdoptConditions[1].GetValue("min"));
            output = output.Replace("$rate", conf.Procedure.ResultAdoptConditions[2].GetValue("minExclusive"));
            output = output.Replace("$intensity", conf.Procedure.ResultAdoptConditions[3].GetValue("min"));
            // getCharge lists the enabled charges, e.g. "1+ 2+ ".
            output = output.Replace("$charge", this.getCharge(conf));
            output = output.Replace("$minor", conf.Procedure.SugarChainFilters[1].GetValue("rejectMin"));
            output = output.Replace("$result", conf.ResultTop.ToString());
            StringBuilder monoBuilder = new StringBuilder();
            string monoTemplate;
            // Rows keep the order of the type list. float.ToString uses the current culture, so
            // the decimal separator of the m/z value follows the system settings.
            foreach (MonosaccharideType type in conf.MonosaccharideTypeList.Types) {
                monoTemplate = htmlTemplateMono.ToString();
                monoTemplate = monoTemplate.Replace("$name", type.Name);
                monoTemplate = monoTemplate.Replace("$value", type.Mz.ToString());
                monoTemplate = monoTemplate.Replace("$mm", type.Major ? "major" : "minor");
                monoBuilder.Append(monoTemplate);
            }
            output = output.Replace("$monosaccharide", monoBuilder.ToString());
            StringBuilder regexsBuilder = new StringBuilder();
            string regexTemplate;
            // The cast requires the first sugar-chain filter to be a RejectRegexSugarChainFilter;
            // otherwise it throws InvalidCastException. Regex.ToString returns the pattern text
            // that the Regex was built from.
            System.Collections.Generic.List<System.Text.RegularExpressions.Regex> regexs = ((RejectRegexSugarChainFilter)conf.Procedure.SugarChainFilters[0]).Regexs;
            foreach (System.Text.RegularExpressions.Regex regex in regexs) {
                // The template is assigned without ToString. The result is the same, because
                // Replace returns a new string.
                regexTemplate = htmlTemplateSeq;
                regexTemplate = regexTemplate.Replace("$regex", regex.ToString());
                regexsBuilder.Append(regexTemplate);
            }
            output = output.Replace("$rejects", regexsBuilder.ToString());
            StringBuilder scansBuilder = new StringBuilder();
            string scansTemplate;
            int allScanNum = 0;
            // Levels are indexed from zero and labeled i + 1. Example: levels holding 10, 4 and 2
            // scans give rows MS1 10, MS2 4 and MS3 2, and a total of 16.
            for (int i = 0; i < analysis.MsData.MsLevels.Count; i++) {
                scansTemplate = htmlTemplateScans;
                scansTemplate = scansTemplate.Replace("$name", "Num. of MS" + (i + 1) + " Scan");
                scansTemplate = scansTemplate.Replace("$value", analysis.MsData.MsLevels[i].Scans.Count.ToString());
                scansBuilder.Append(scansTemplate);
                allScanNum += analysis.MsData.MsLevels[i].Scans.Count;
            }
            output = output.Replace("$scans", scansBuilder.ToString());
            output = output.Replace("$totalscans", allScanNum.ToString());
            StringBuilder chainsBuilder = new StringBuilder();
            string chainsTemplate;
            int allChainNum = 0;
            for (int i = 0; i < analysis.MsData.MsLevels.Count; i++) {
                // MS1 gets no chain row, so the chain table starts at MS2 and the chain total
                // leaves out MS1 scans.
                if (i == 0) continue;
                chainsTemplate = htmlTemplateChains;
                chainsTemplate = chainsTemplate.Replace("$name", "Num. of MS" + (i + 1) + " Scan");
                int countChain = 0;
                StringBuilder numbersBuilder = new StringBuilder();
                for (int j = 0; j < analysis.MsData.MsLevels[i].Scans.Count; j++) {
                    // A scan for which ValidateResult returns false is neither counted nor listed,
                    // and GetResult is called only for scans that pass this check.
                    if (!analysis.ValidateResult(analysis.MsData.MsLevels[i].Scans[j].Num)) continue;
                    Result r1 = analysis.GetResult(analysis.MsData.MsLevels[i].Scans[j].Num);
                    // A scan counts once however many sugar chains its result holds.
                    if (r1.SugarChains.Count > 0) {
                        countChain++;
                        // Scan numbers 12 and 15 give "#12 #15 ", with a trailing space.
                        numbersBuilder.Append("#" + analysis.MsData.MsLevels[i].Scans[j].Num + " ");
                    }
                }
                chainsTemplate = chainsTemplate.Replace("$value", countChain.ToString());
                chainsTemplate = chainsTemplate.Replace("$numbers", numbersBuilder.ToString());
                chainsBuilder.Append(chainsTemplate);
                // The chain total is the sum of the per-level counts from MS2 upward. Example:
                // counts 2 and 1 give 3.
                allChainNum+=countChain;
            }
            output = output.Replace("$chains", chainsBuilder.ToString());
            output = output.Replace("$totalchains", allChainNum.ToString());
            // Setting DocumentText loads the string as a new page and replaces any page an earlier
            // init call produced.
            webBrowser1.DocumentText = output;
        }
        /// <summary>
        /// Analysis。ここで見たい解析結果を知っているものとする
        /// </summary>
        internal Glyfin.Model.Analysis Analysis {
            get { return analysis; }
            set { analysis = value; }
        }

        /// <summary>
        /// ロードしたファイル名
        /// </summary>
        internal string FileName {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// COPYボタンが押下された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCopy_Click(object sender, EventArgs e) {
            // Rebuilds the summary as plain text with one tab-separated label and value per line.
            // It reads the same fixed indexes and makes the same filter cast as init, so it has
            // the same preconditions.
            AnalysisConfig conf = analysis.Config;
            StringBuilder buf = new StringBuilder();
            // If FileName was never set, Append with a null string adds nothing, and the line
            // starts with ": " followed by the analysis name.
            buf.Append(fileName).Append(": ").Append(analysis.Name).Append(Environment.NewLine);
            buf.Append("Filtering parameters").Append(Environment.NewLine);
            buf.Append("width").Append("\t").Append(conf.Procedure.UsePeakFilters[0].GetValue("width")).Append(Environment.NewLine);
            buf.Append("maximum candidate peaks").Append("\t").Append(conf.Procedure.UsePeakFilters[0].GetValue("maxCandidates")).Append(Environment.NewLine);
            buf.Append("Identification parameters").Append(Environment.NewLine);
            // The bounds are joined with a literal " < ", e.g. "3 < 10".
            buf.Append("number of peaks").Append("\t").Append(conf.Procedure.AnalysisStartConditions[0].GetValue("min")).Append(" < ").Append(conf.Procedure.AnalysisStartConditions[0].GetValue("max")).Append(Environment.NewLine);
            buf.Append("range of m/z").Append("\t").Append(conf.Procedure.AnalysisStartConditions[1].GetValue("min")).Append(Environment.NewLine);
            buf.Append("tolerance").Append("\t").Append(conf.Procedure.SugarChainFinder.GetValue("tolerance")).Append(Environment.NewLine);
            buf.Append("minimum length").Append("\t").Append(conf.Procedure.SugarChainFinder.GetValue("minLength")).Append(Environment.NewLine);
            buf.Append("number of identified peaks").Append("\t").Append(conf.Procedure.ResultAdoptConditions[0].GetValue(
                PeakCountResultAdoptCondition.PARAM_MIN)).Append(" < ").Append(conf.Procedure.ResultAdoptConditions[0].GetValue(
                PeakCountResultAdoptCondition.PARAM_MAX)).Append(Environment.NewLine);
            buf.Append("difference of m/z").Append("\t").Append(conf.Procedure.ResultAdoptConditions[1].GetValue("min")).Append(Environment.NewLine);
            buf.Append("rate of major").Append("\t").Append(conf.Procedure.ResultAdoptConditions[2].GetValue("minExclusive")).Append(Environment.NewLine);
            buf.Append("intensity").Append("\t").Append(conf.Procedure.ResultAdoptConditions[3].GetValue("min")).Append(Environment.NewLine);
            buf.Append("charge").Append("\t").Append(this.getCharge(conf)).Append(Environment.NewLine);
            buf.Append("maximum number of minor").Append("\t").Append(conf.Procedure.SugarChainFilters[1].GetValue("rejectMin")).Append(Environment.NewLine);
            buf.Append("result top").Append("\t").Append(conf.ResultTop).Append(Environment.NewLine);
            buf.Append("Monosaccharide Types").Append(Environment.NewLine);
            foreach (MonosaccharideType type in conf.MonosaccharideTypeList.Types) {
                buf.Append(type.Name);
                buf.Append("\t");
                buf.Append(type.Mz);
                buf.Append("\t");
                buf.Append(type.Major ? "major" : "minor");
                buf.Append(Environment.NewLine);
            }
            buf.Append("Reject Sequences").Append(Environment.NewLine);
            System.Collections.Generic.List<System.Text.RegularExpressions.Regex> regexs = ((RejectRegexSugarChainFilter)conf.Procedure.SugarChainFilters[0]).Regexs;
            foreach (System.Text.RegularExpressions.Regex regex in regexs) {
                buf.Append(regex.ToString()).Append(Environment.NewLine);
            }
            buf.Append("Number of each MS Levels data").Append(Environment.NewLine);
            int allScanNum = 0;
            for (int i = 0; i < analysis.MsData.MsLevels.Count; i++) {
                buf.Append("Num. of MS" + (i + 1) + " Scan");
                buf.Append("\t");
                buf.Append(analysis.MsData.MsLevels[i].Scans.Count);
                buf.Append(Environment.NewLine);
                allScanNum += analysis.MsData.MsLevels[i].Scans.Count;
            }
            buf.Append("Total Scan Num.");
            buf.Append("\t");
            buf.Append(allScanNum);
            buf.Append(Environment.NewLine);
            buf.Append("Number of data containing a sugar chain").Append(Environment.NewLine);
            // allScanNum is reset here and reused as the running chain total, once the scan total
            // has been written.
            allScanNum = 0;
            for (int i = 0; i < analysis.MsData.MsLevels.Count; i++) {
                if (i == 0) continue;
                int countChain = 0;
                StringBuilder chainNum = new StringBuilder();
                for (int j = 0; j < analysis.MsData.MsLevels[i].Scans.Count; j++) {
                    Result r1 = analysis.GetResult(analysis.MsData.MsLevels[i].Scans[j].Num);
                    if (r1.SugarChains.Count > 0) {
                        countChain++;
                        chainNum.Append("#" + analysis.MsData.MsLevels[i].Scans[j].Num + " ");
                    }
                } 
                buf.Append("Num. of MS" + (i + 1) + " Scan");
                buf.Append("\t");
                buf.Append(countChain);
                buf.Append("\t");
                // Appends the text gathered in chainNum, which is scan numbers such as "#12 #15 ".
                buf.Append(chainNum);
                buf.Append(Environment.NewLine);
                allScanNum += countChain;
            }
            buf.Append("Total Scan Num.");
            buf.Append("\t");
            buf.Append(allScanNum);
            buf.Append(Environment.NewLine);
            // Passing true keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(buf.ToString(), true);
            MessageBox.Show("Copied to Clipboard!", "Copy Analysis Parameters", MessageBoxButtons.OK);
        }
        /// <summary>
        /// チャージ可否情報を取得
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        private string getCharge(AnalysisConfig conf) {
            string output = "";
            // Looks up Flags with the float charges 1, 2 and 3. Example: if only 1 and 3 are
            // enabled, the result is "1+ 3+ ".
            for (float i = 1; i < 4; i++) {
                if (conf.Procedure.MonosaccharideCharge.Flags[i]) {
                    output += i.ToString() + "+ ";
                }
            }
            // Returns an empty string when no charge is enabled, which leaves the charge cell
            // blank.
            return output;
        }

        private void AnalysisParameterForm_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                // Reuses the OK click handler. It passes null arguments, which the handler never
                // reads.
                this.button1_Click(null, null);
            }
        }

        private void button1_Click(object sender, EventArgs e) {
            this.Close();
        }
    }
}
