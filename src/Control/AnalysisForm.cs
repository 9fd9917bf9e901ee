/*
 * Edits the analysis settings held by an Analysis object through a modal dialog. init reads a copy
 * of analysis.Config and fills the text boxes, charge check boxes and two grids from it. The OK
 * handler first runs checkInput, then takes a new copy of analysis.Config, writes the parsed
 * values into the matching filter and condition objects, and rebuilds the reject-regex list and
 * the monosaccharide type list from the grids. It then assigns that copy back and asks mainForm to
 * recalculate. Cancel only closes the form, so analysis.Config is left as it was. Analysis,
 * UserDef and MainForm must all be set before init or OK runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

using Jp.Go.Renlemex.Glyfin.Control;

using Jp.Go.Renlemex.Glyfin.Model;

using Jp.Go.Renlemex.Glyfin.Sample;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// 解析条件設定ﾌｫｰﾑ
    /// </summary>
    internal class AnalysisForm : Form
    {
        #region ｺﾝﾄﾛｰﾙ

        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GroupBox identificationGroupBox;
        private GroupBox identificationFunc1GroupBox;
        private Label label2;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private RadioButton identificationRadioButton;
        private GroupBox filteringGroupBox;
        private GroupBox filteringFunc1groupBox;
        private Label label3;
        private Label label1;
        private RadioButton filteringRadioButton;
        private Button analysisOKButton;
        private Button analysisCancelButton;
        private GroupBox groupBox3;
        private CheckBox checkBoxCharge3;
        private CheckBox checkBoxCharge2;
        private CheckBox checkBoxCharge1;
        private Label label4;
        /// <summary>
        /// Width of each DefaultUsePeakFilter, parsed with float.Parse on OK.
        /// </summary>
        private NumericTextBox defUsePeakFilterWidthText;
        /// <summary>
        /// MinLength of the DefaultSugarChainFinder, parsed with int.Parse on OK.
        /// </summary>
        private NumericTextBox identFunc1SugarChainFinderMinLen;
        /// <summary>
        /// Upper bound of the peak-count start condition; checkInput rejects a lower bound in the
        /// field below that is greater than this one.
        /// </summary>
        private NumericTextBox identFunc1MaxPeakCountAnalysisStartCondition;
        private NumericTextBox identFunc1MinPeakCountAnalysisStartCondition;
        /// <summary>
        /// Min of IntensityResultAdoptCondition.
        /// </summary>
        private NumericTextBox identFunc1IntensityResultAdoptCondition;
        /// <summary>
        /// MinExclusive of MajorRatioResultAdoptCondition; the designer sets limits of 0 to 100,
        /// shown next to a "%" label.
        /// </summary>
        private NumericTextBox identFunc1MajorRatioResultAdoptCondition;
        /// <summary>
        /// Upper bound of the identified-peak count; checkInput compares it with
        /// identFunc1MinPeakCountResultAdoptCondition.
        /// </summary>
        private NumericTextBox identFunc1MaxPeakCountResultAdoptCondition;
        /// <summary>
        /// Min of MzRangeResultAdoptCondition.
        /// </summary>
        private NumericTextBox identFunc1MzRangeResultAdoptCondition;
        private NumericTextBox identFunc1MinPeakCountResultAdoptCondition;
        /// <summary>
        /// Tolerance of the DefaultSugarChainFinder, parsed as float.
        /// </summary>
        private NumericTextBox identFunc1SugarChainFinderTol;
        /// <summary>
        /// MaxCandidates of each DefaultUsePeakFilter, parsed as int.
        /// </summary>
        private NumericTextBox defUsePeakFilterMaxCandidatesText;
        /// <summary>
        /// One row per monosaccharide type: column 0 is the name, column 1 the m/z and column 2 the
        /// "major"/"minor" combo value.
        /// </summary>
        private CDataGridView massDataGridView;
        /// <summary>
        /// Min of MzRangeAnalysisStartCondition.
        /// </summary>
        private NumericTextBox identFunc1MzRangeAnalysisStartCondition;
        private Label maxOFMinor;
        /// <summary>
        /// RejectMin of MinorCountSugarChainFilter, parsed as int.
        /// </summary>
        private NumericTextBox maxOFMinorText;
        /// <summary>
        /// One regex pattern per row in column 0; OK compiles each non-null cell into the
        /// RejectRegexSugarChainFilter list.
        /// </summary>
        private CDataGridView rejectListGridView;
        private DataGridViewTextBoxColumn type;
        private DataGridViewTextBoxColumn mass;
        private DataGridViewComboBoxColumn major;
        /// <summary>
        /// ResultTop of the config, parsed as int on OK.
        /// </summary>
        private NumericTextBox resultTopText;
        private Label label5;
        private DataGridViewTextBoxColumn rejectList;

        #endregion


        #region 内部ﾌﾟﾛﾊﾟﾃｨ

        /// <summary>解析条件</summary>
        protected Analysis analysis;

        protected GraphView graphView;
        /// <summary>
        /// 解析条件を取得・設定吸うる
        /// </summary>
        internal Analysis Analysis
        {
            get
            {
                return analysis;
            }

            set
            {
                // init and the OK handler dereference this field without a null check, so it must
                // be assigned before either one runs.
                analysis = value;
            }
        }


        /// <summary>
        /// The OK handler reads display colors by monosaccharide name from this config's type list,
        /// so it must be set before OK is pressed.
        /// </summary>
        protected AnalysisConfig userDef;

        /// <summary>
        /// Receives the calculate call at the end of a successful OK.
        /// </summary>
        protected Sample.Sample mainForm;

        /// <summary>
        /// Gets or Sets the UserDefinition
        /// </summary>
        internal AnalysisConfig UserDef
        {
            get { return userDef; }
            set { userDef = value; }
        }

        /// <summary>
        /// Gets or Sets the graphView
        /// </summary>
        internal GraphView GraphView
        {
            get { return graphView; }
            set { graphView = value; }
        }

        /// <summary>
        /// Gets or Sets the mainForm
        /// </summary>
        internal Sample.Sample MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        }

        #endregion


        #region 構築
        /// <summary>
        /// 初期化
        /// </summary>
        internal AnalysisForm()
        {
            InitializeComponent();
            // The flag is static and is set to true when any AnalysisForm closes, so each new form
            // resets it here.
            NumericTextBox.IsInCancel = false;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合はtrue</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 画面部品を生成・配置する。
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.identificationGroupBox = new GroupBox();
            this.identificationFunc1GroupBox = new GroupBox();
            this.resultTopText = new NumericTextBox();
            this.label5 = new Label();
            this.maxOFMinorText = new NumericTextBox();
            this.maxOFMinor = new Label();
            this.identFunc1MzRangeAnalysisStartCondition = new NumericTextBox();
            this.label4 = new Label();
            this.groupBox3 = new GroupBox();
            this.checkBoxCharge3 = new CheckBox();
            this.checkBoxCharge2 = new CheckBox();
            this.checkBoxCharge1 = new CheckBox();
            this.identFunc1SugarChainFinderMinLen = new NumericTextBox();
            this.label2 = new Label();
            this.identFunc1MaxPeakCountAnalysisStartCondition = new NumericTextBox();
            this.label21 = new Label();
            this.identFunc1MinPeakCountAnalysisStartCondition = new NumericTextBox();
            this.label20 = new Label();
            this.identFunc1IntensityResultAdoptCondition = new NumericTextBox();
            this.label19 = new Label();
            this.label18 = new Label();
            this.identFunc1MajorRatioResultAdoptCondition = new NumericTextBox();
            this.label17 = new Label();
            this.identFunc1MaxPeakCountResultAdoptCondition = new NumericTextBox();
            this.label12 = new Label();
            this.identFunc1MzRangeResultAdoptCondition = new NumericTextBox();
            this.label11 = new Label();
            this.identFunc1MinPeakCountResultAdoptCondition = new NumericTextBox();
            this.label10 = new Label();
            this.identFunc1SugarChainFinderTol = new NumericTextBox();
            this.label9 = new Label();
            this.identificationRadioButton = new RadioButton();
            this.filteringGroupBox = new GroupBox();
            this.filteringFunc1groupBox = new GroupBox();
            this.defUsePeakFilterMaxCandidatesText = new NumericTextBox();
            this.label3 = new Label();
            this.defUsePeakFilterWidthText = new NumericTextBox();
            this.label1 = new Label();
            this.filteringRadioButton = new RadioButton();
            this.analysisOKButton = new Button();
            this.analysisCancelButton = new Button();
            this.rejectListGridView = new CDataGridView();
            this.rejectList = new DataGridViewTextBoxColumn();
            this.massDataGridView = new CDataGridView();
            this.type = new DataGridViewTextBoxColumn();
            this.mass = new DataGridViewTextBoxColumn();
            this.major = new DataGridViewComboBoxColumn();
            this.identificationGroupBox.SuspendLayout();
            this.identificationFunc1GroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.filteringGroupBox.SuspendLayout();
            this.filteringFunc1groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rejectListGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.massDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // identificationGroupBox
            // 
            this.identificationGroupBox.Controls.Add(this.identificationFunc1GroupBox);
            this.identificationGroupBox.Controls.Add(this.identificationRadioButton);
            this.identificationGroupBox.Location = new Point(22, 142);
            this.identificationGroupBox.Name = "identificationGroupBox";
            this.identificationGroupBox.Size = new Size(434, 404);
            this.identificationGroupBox.TabIndex = 1;
            this.identificationGroupBox.TabStop = false;
            this.identificationGroupBox.Text = "Identification";
            // 
            // identificationFunc1GroupBox
            // 
            this.identificationFunc1GroupBox.Controls.Add(this.resultTopText);
            this.identificationFunc1GroupBox.Controls.Add(this.label5);
            this.identificationFunc1GroupBox.Controls.Add(this.maxOFMinorText);
            this.identificationFunc1GroupBox.Controls.Add(this.maxOFMinor);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1MzRangeAnalysisStartCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label4);
            this.identificationFunc1GroupBox.Controls.Add(this.groupBox3);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1SugarChainFinderMinLen);
            this.identificationFunc1GroupBox.Controls.Add(this.label2);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1MaxPeakCountAnalysisStartCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label21);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1MinPeakCountAnalysisStartCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label20);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1IntensityResultAdoptCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label19);
            this.identificationFunc1GroupBox.Controls.Add(this.label18);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1MajorRatioResultAdoptCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label17);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1MaxPeakCountResultAdoptCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label12);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1MzRangeResultAdoptCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label11);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1MinPeakCountResultAdoptCondition);
            this.identificationFunc1GroupBox.Controls.Add(this.label10);
            this.identificationFunc1GroupBox.Controls.Add(this.identFunc1SugarChainFinderTol);
            this.identificationFunc1GroupBox.Controls.Add(this.label9);
            this.identificationFunc1GroupBox.Location = new Point(26, 53);
            this.identificationFunc1GroupBox.Name = "idetificationFunc1GroupBox";
            this.identificationFunc1GroupBox.Size = new Size(361, 345);
            this.identificationFunc1GroupBox.TabIndex = 1;
            this.identificationFunc1GroupBox.TabStop = false;
            this.identificationFunc1GroupBox.Text = "Parameter";
            // 
            // resultTopText
            // 
            this.resultTopText.EmptyCheckMessage = "The result top is Invalid  value. It cannot be blank!";
            this.resultTopText.IsCheckEmpty = true;
            this.resultTopText.Location = new Point(156, 317);
            this.resultTopText.Max = 0;
            this.resultTopText.Maxlimit = false;
            this.resultTopText.Min = 0;
            this.resultTopText.Minlimit = true;
            this.resultTopText.Name = "resultTopText";
            this.resultTopText.Size = new Size(51, 20);
            this.resultTopText.TabIndex = 26;
            this.resultTopText.Text = "5";
            this.resultTopText.TextAlign = HorizontalAlignment.Right;
            this.resultTopText.Type = NumericType.POSITIVE_INT;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(94, 319);
            this.label5.Name = "label5";
            this.label5.Size = new Size(50, 13);
            this.label5.TabIndex = 25;
            this.label5.Text = "result top";
            // 
            // maxOFMinorText
            // 
            this.maxOFMinorText.EmptyCheckMessage = "The maximum number of minor is Invalid  value. It cannot be blank!";
            this.maxOFMinorText.IsCheckEmpty = true;
            this.maxOFMinorText.Location = new Point(156, 293);
            this.maxOFMinorText.Max = 0;
            this.maxOFMinorText.Maxlimit = false;
            this.maxOFMinorText.Min = 0;
            this.maxOFMinorText.Minlimit = true;
            this.maxOFMinorText.Name = "maxOFMinorText";
            this.maxOFMinorText.Size = new Size(51, 20);
            this.maxOFMinorText.TabIndex = 11;
            this.maxOFMinorText.Text = "3";
            this.maxOFMinorText.TextAlign = HorizontalAlignment.Right;
            this.maxOFMinorText.Type = NumericType.INTEGER;
            // 
            // maxOFMinor
            // 
            this.maxOFMinor.AccessibleName = "m";
            this.maxOFMinor.AutoSize = true;
            this.maxOFMinor.Location = new Point(6, 296);
            this.maxOFMinor.Name = "maxOFMinor";
            this.maxOFMinor.Size = new Size(126, 13);
            this.maxOFMinor.TabIndex = 24;
            this.maxOFMinor.Text = "maximum number of minor";
            // 
            // identFunc1MzRangeAnalysisStartCondition
            // 
            this.identFunc1MzRangeAnalysisStartCondition.AcceptsReturn = true;
            this.identFunc1MzRangeAnalysisStartCondition.EmptyCheckMessage = "The range of m/z is Invalid  value. It cannot be blank!";
            this.identFunc1MzRangeAnalysisStartCondition.IsCheckEmpty = true;
            this.identFunc1MzRangeAnalysisStartCondition.Location = new Point(156, 52);
            this.identFunc1MzRangeAnalysisStartCondition.Max = 0;
            this.identFunc1MzRangeAnalysisStartCondition.Maxlimit = false;
            this.identFunc1MzRangeAnalysisStartCondition.Min = 0;
            this.identFunc1MzRangeAnalysisStartCondition.Minlimit = false;
            this.identFunc1MzRangeAnalysisStartCondition.Name = "identfunc1MzRangeAnalysisStartCondtion";
            this.identFunc1MzRangeAnalysisStartCondition.Size = new Size(51, 20);
            this.identFunc1MzRangeAnalysisStartCondition.TabIndex = 2;
            this.identFunc1MzRangeAnalysisStartCondition.Text = "500";
            this.identFunc1MzRangeAnalysisStartCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1MzRangeAnalysisStartCondition.Type = NumericType.POSITIVE;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(71, 55);
            this.label4.Name = "label4";
            this.label4.Size = new Size(67, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "range of m/z";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxCharge3);
            this.groupBox3.Controls.Add(this.checkBoxCharge2);
            this.groupBox3.Controls.Add(this.checkBoxCharge1);
            this.groupBox3.Location = new Point(58, 246);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(236, 39);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "charge";
            // 
            // checkBoxCharge3
            // 
            this.checkBoxCharge3.AutoSize = true;
            this.checkBoxCharge3.Location = new Point(150, 15);
            this.checkBoxCharge3.Name = "checkBoxCharge3";
            this.checkBoxCharge3.Size = new Size(38, 17);
            this.checkBoxCharge3.TabIndex = 3;
            this.checkBoxCharge3.Text = "3+";
            this.checkBoxCharge3.UseVisualStyleBackColor = true;
            // 
            // checkBoxCharge2
            // 
            this.checkBoxCharge2.AutoSize = true;
            this.checkBoxCharge2.Checked = true;
            this.checkBoxCharge2.CheckState = CheckState.Checked;
            this.checkBoxCharge2.Location = new Point(98, 15);
            this.checkBoxCharge2.Name = "checkBoxCharge2";
            this.checkBoxCharge2.Size = new Size(38, 17);
            this.checkBoxCharge2.TabIndex = 2;
            this.checkBoxCharge2.Text = "2+";
            this.checkBoxCharge2.UseVisualStyleBackColor = true;
            // 
            // checkBoxCharge1
            // 
            this.checkBoxCharge1.AutoSize = true;
            this.checkBoxCharge1.Checked = true;
            this.checkBoxCharge1.CheckState = CheckState.Checked;
            this.checkBoxCharge1.Location = new Point(47, 15);
            this.checkBoxCharge1.Name = "checkBoxCharge1";
            this.checkBoxCharge1.Size = new Size(38, 17);
            this.checkBoxCharge1.TabIndex = 1;
            this.checkBoxCharge1.Text = "1+";
            this.checkBoxCharge1.UseVisualStyleBackColor = true;
            // 
            // identFunc1SugarChainFinderMinLen
            // 
            this.identFunc1SugarChainFinderMinLen.AcceptsReturn = true;
            this.identFunc1SugarChainFinderMinLen.EmptyCheckMessage = "The minimum length is Invalid  value. It cannot be blank!";
            this.identFunc1SugarChainFinderMinLen.IsCheckEmpty = true;
            this.identFunc1SugarChainFinderMinLen.Location = new Point(156, 104);
            this.identFunc1SugarChainFinderMinLen.Max = 0;
            this.identFunc1SugarChainFinderMinLen.Maxlimit = false;
            this.identFunc1SugarChainFinderMinLen.Min = 0;
            this.identFunc1SugarChainFinderMinLen.Minlimit = false;
            this.identFunc1SugarChainFinderMinLen.Name = "identFunc1SugarChainFinderMinLen";
            this.identFunc1SugarChainFinderMinLen.Size = new Size(51, 20);
            this.identFunc1SugarChainFinderMinLen.TabIndex = 4;
            this.identFunc1SugarChainFinderMinLen.Text = "4";
            this.identFunc1SugarChainFinderMinLen.TextAlign = HorizontalAlignment.Right;
            this.identFunc1SugarChainFinderMinLen.Type = NumericType.POSITIVE_INT;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(64, 107);
            this.label2.Name = "label2";
            this.label2.Size = new Size(79, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "minimum length";
            // 
            // identFunc1MaxPeakCountAnalysisStartCondition
            // 
            this.identFunc1MaxPeakCountAnalysisStartCondition.EmptyCheckMessage = "The number of peaks is Invalid  value. It cannot be blank!";
            this.identFunc1MaxPeakCountAnalysisStartCondition.IsCheckEmpty = true;
            this.identFunc1MaxPeakCountAnalysisStartCondition.Location = new Point(233, 25);
            this.identFunc1MaxPeakCountAnalysisStartCondition.Max = 0;
            this.identFunc1MaxPeakCountAnalysisStartCondition.Maxlimit = false;
            this.identFunc1MaxPeakCountAnalysisStartCondition.Min = 0;
            this.identFunc1MaxPeakCountAnalysisStartCondition.Minlimit = false;
            this.identFunc1MaxPeakCountAnalysisStartCondition.Name = "identFunc1MaxPeakCountAnalysisStartCondition";
            this.identFunc1MaxPeakCountAnalysisStartCondition.Size = new Size(51, 20);
            this.identFunc1MaxPeakCountAnalysisStartCondition.TabIndex = 1;
            this.identFunc1MaxPeakCountAnalysisStartCondition.Text = "100";
            this.identFunc1MaxPeakCountAnalysisStartCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1MaxPeakCountAnalysisStartCondition.Type = NumericType.POSITIVE_INT;
            this.identFunc1MaxPeakCountAnalysisStartCondition.TextChanged += new EventHandler(this.identFunc1MaxNumOfPeaksTextBox_TextChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new Point(213, 28);
            this.label21.Name = "label21";
            this.label21.Size = new Size(13, 13);
            this.label21.TabIndex = 15;
            this.label21.Text = "<";
            // 
            // identFunc1MinPeakCountAnalysisStartCondition
            // 
            this.identFunc1MinPeakCountAnalysisStartCondition.EmptyCheckMessage = "The number of peaks is Invalid  value. It cannot be blank!";
            this.identFunc1MinPeakCountAnalysisStartCondition.IsCheckEmpty = true;
            this.identFunc1MinPeakCountAnalysisStartCondition.Location = new Point(156, 25);
            this.identFunc1MinPeakCountAnalysisStartCondition.Max = 0;
            this.identFunc1MinPeakCountAnalysisStartCondition.Maxlimit = false;
            this.identFunc1MinPeakCountAnalysisStartCondition.Min = 0;
            this.identFunc1MinPeakCountAnalysisStartCondition.Minlimit = false;
            this.identFunc1MinPeakCountAnalysisStartCondition.Name = "identFunc1MinPeakCountAnalysisStartCondition";
            this.identFunc1MinPeakCountAnalysisStartCondition.Size = new Size(51, 20);
            this.identFunc1MinPeakCountAnalysisStartCondition.TabIndex = 0;
            this.identFunc1MinPeakCountAnalysisStartCondition.Text = "2";
            this.identFunc1MinPeakCountAnalysisStartCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1MinPeakCountAnalysisStartCondition.Type = NumericType.POSITIVE_INT;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(56, 25);
            this.label20.Name = "label20";
            this.label20.Size = new Size(86, 13);
            this.label20.TabIndex = 13;
            this.label20.Text = "number of peaks";
            // 
            // identFunc1IntensityResultAdoptCondition
            // 
            this.identFunc1IntensityResultAdoptCondition.EmptyCheckMessage = "The intensity is Invalid  value. It cannot be blank!";
            this.identFunc1IntensityResultAdoptCondition.IsCheckEmpty = true;
            this.identFunc1IntensityResultAdoptCondition.Location = new Point(156, 223);
            this.identFunc1IntensityResultAdoptCondition.Max = 0;
            this.identFunc1IntensityResultAdoptCondition.Maxlimit = false;
            this.identFunc1IntensityResultAdoptCondition.Min = 0;
            this.identFunc1IntensityResultAdoptCondition.Minlimit = false;
            this.identFunc1IntensityResultAdoptCondition.Name = "identFunc1IntensityReultAdoptCondition";
            this.identFunc1IntensityResultAdoptCondition.Size = new Size(51, 20);
            this.identFunc1IntensityResultAdoptCondition.TabIndex = 9;
            this.identFunc1IntensityResultAdoptCondition.Text = "30";
            this.identFunc1IntensityResultAdoptCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1IntensityResultAdoptCondition.Type = NumericType.POSITIVE;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(96, 226);
            this.label19.Name = "label19";
            this.label19.Size = new Size(45, 13);
            this.label19.TabIndex = 11;
            this.label19.Text = "intensity";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(215, 199);
            this.label18.Name = "label18";
            this.label18.Size = new Size(15, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "%";
            // 
            // identFunc1MajorRatioResultAdoptCondition
            // 
            this.identFunc1MajorRatioResultAdoptCondition.EmptyCheckMessage = "The rate of major is Invalid  value. It cannot be blank!";
            this.identFunc1MajorRatioResultAdoptCondition.IsCheckEmpty = true;
            this.identFunc1MajorRatioResultAdoptCondition.Location = new Point(156, 192);
            this.identFunc1MajorRatioResultAdoptCondition.Max = 100;
            this.identFunc1MajorRatioResultAdoptCondition.Maxlimit = true;
            this.identFunc1MajorRatioResultAdoptCondition.Min = 0;
            this.identFunc1MajorRatioResultAdoptCondition.Minlimit = true;
            this.identFunc1MajorRatioResultAdoptCondition.Name = "identFunc1MajorRatioResultAdoptCondition";
            this.identFunc1MajorRatioResultAdoptCondition.Size = new Size(51, 20);
            this.identFunc1MajorRatioResultAdoptCondition.TabIndex = 8;
            this.identFunc1MajorRatioResultAdoptCondition.Text = "40";
            this.identFunc1MajorRatioResultAdoptCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1MajorRatioResultAdoptCondition.Type = NumericType.NUMERIC;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(71, 199);
            this.label17.Name = "label17";
            this.label17.Size = new Size(65, 13);
            this.label17.TabIndex = 8;
            this.label17.Text = "rate of major";
            // 
            // identFunc1MaxPeakCountResultAdoptCondition
            // 
            this.identFunc1MaxPeakCountResultAdoptCondition.EmptyCheckMessage = "The number of identified peaks is Invalid  value. It cannot be blank!";
            this.identFunc1MaxPeakCountResultAdoptCondition.IsCheckEmpty = true;
            this.identFunc1MaxPeakCountResultAdoptCondition.Location = new Point(233, 131);
            this.identFunc1MaxPeakCountResultAdoptCondition.Max = 0;
            this.identFunc1MaxPeakCountResultAdoptCondition.Maxlimit = false;
            this.identFunc1MaxPeakCountResultAdoptCondition.Min = 0;
            this.identFunc1MaxPeakCountResultAdoptCondition.Minlimit = false;
            this.identFunc1MaxPeakCountResultAdoptCondition.Name = "identFunc1MaxPeakCountResultAdoptCondition";
            this.identFunc1MaxPeakCountResultAdoptCondition.Size = new Size(51, 20);
            this.identFunc1MaxPeakCountResultAdoptCondition.TabIndex = 6;
            this.identFunc1MaxPeakCountResultAdoptCondition.Text = "30";
            this.identFunc1MaxPeakCountResultAdoptCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1MaxPeakCountResultAdoptCondition.Type = NumericType.POSITIVE_INT;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(219, 134);
            this.label12.Name = "label12";
            this.label12.Size = new Size(13, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "<";
            // 
            // identFunc1MzRangeResultAdoptCondition
            // 
            this.identFunc1MzRangeResultAdoptCondition.AcceptsReturn = true;
            this.identFunc1MzRangeResultAdoptCondition.EmptyCheckMessage = "The difference of m/z is Invalid  value. It cannot be blank!";
            this.identFunc1MzRangeResultAdoptCondition.IsCheckEmpty = true;
            this.identFunc1MzRangeResultAdoptCondition.Location = new Point(156, 160);
            this.identFunc1MzRangeResultAdoptCondition.Max = 0;
            this.identFunc1MzRangeResultAdoptCondition.Maxlimit = false;
            this.identFunc1MzRangeResultAdoptCondition.Min = 0;
            this.identFunc1MzRangeResultAdoptCondition.Minlimit = false;
            this.identFunc1MzRangeResultAdoptCondition.Name = "identFunc1MzRangeResultAdoptCondition";
            this.identFunc1MzRangeResultAdoptCondition.Size = new Size(51, 20);
            this.identFunc1MzRangeResultAdoptCondition.TabIndex = 7;
            this.identFunc1MzRangeResultAdoptCondition.Text = "500";
            this.identFunc1MzRangeResultAdoptCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1MzRangeResultAdoptCondition.Type = NumericType.POSITIVE;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(55, 168);
            this.label11.Name = "label11";
            this.label11.Size = new Size(87, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "difference of m/z";
            // 
            // identFunc1MinPeakCountResultAdoptCondition
            // 
            this.identFunc1MinPeakCountResultAdoptCondition.EmptyCheckMessage = "The number of identified peaks is Invalid  value. It cannot be blank!";
            this.identFunc1MinPeakCountResultAdoptCondition.IsCheckEmpty = true;
            this.identFunc1MinPeakCountResultAdoptCondition.Location = new Point(156, 131);
            this.identFunc1MinPeakCountResultAdoptCondition.Max = 0;
            this.identFunc1MinPeakCountResultAdoptCondition.Maxlimit = false;
            this.identFunc1MinPeakCountResultAdoptCondition.Min = 0;
            this.identFunc1MinPeakCountResultAdoptCondition.Minlimit = false;
            this.identFunc1MinPeakCountResultAdoptCondition.Name = "identFunc1MinPeakCountResultAdoptCondition";
            this.identFunc1MinPeakCountResultAdoptCondition.Size = new Size(51, 20);
            this.identFunc1MinPeakCountResultAdoptCondition.TabIndex = 5;
            this.identFunc1MinPeakCountResultAdoptCondition.Text = "1";
            this.identFunc1MinPeakCountResultAdoptCondition.TextAlign = HorizontalAlignment.Right;
            this.identFunc1MinPeakCountResultAdoptCondition.Type = NumericType.POSITIVE_INT;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(4, 134);
            this.label10.Name = "label10";
            this.label10.Size = new Size(131, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "number of identified peaks";
            // 
            // identFunc1SugarChainFinderTol
            // 
            this.identFunc1SugarChainFinderTol.EmptyCheckMessage = "The tolerance is Invalid  value. It cannot be blank!";
            this.identFunc1SugarChainFinderTol.IsCheckEmpty = true;
            this.identFunc1SugarChainFinderTol.Location = new Point(156, 77);
            this.identFunc1SugarChainFinderTol.Max = 0;
            this.identFunc1SugarChainFinderTol.Maxlimit = false;
            this.identFunc1SugarChainFinderTol.Min = 0;
            this.identFunc1SugarChainFinderTol.Minlimit = false;
            this.identFunc1SugarChainFinderTol.Name = "identFunc1SugarChainFinderTol";
            this.identFunc1SugarChainFinderTol.Size = new Size(51, 20);
            this.identFunc1SugarChainFinderTol.TabIndex = 3;
            this.identFunc1SugarChainFinderTol.Text = "1.2";
            this.identFunc1SugarChainFinderTol.TextAlign = HorizontalAlignment.Right;
            this.identFunc1SugarChainFinderTol.Type = NumericType.POSITIVE;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(93, 80);
            this.label9.Name = "label9";
            this.label9.Size = new Size(51, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "tolerance";
            // 
            // identificationRadioButton
            // 
            this.identificationRadioButton.AutoSize = true;
            this.identificationRadioButton.Checked = true;
            this.identificationRadioButton.Location = new Point(8, 29);
            this.identificationRadioButton.Name = "idetificationRadioButton";
            this.identificationRadioButton.Size = new Size(72, 17);
            this.identificationRadioButton.TabIndex = 0;
            this.identificationRadioButton.TabStop = true;
            this.identificationRadioButton.Text = "Function1";
            this.identificationRadioButton.UseVisualStyleBackColor = true;
            // 
            // filteringGroupBox
            // 
            this.filteringGroupBox.Controls.Add(this.filteringFunc1groupBox);
            this.filteringGroupBox.Controls.Add(this.filteringRadioButton);
            this.filteringGroupBox.Location = new Point(22, 13);
            this.filteringGroupBox.Name = "filteringGroupBox";
            this.filteringGroupBox.Size = new Size(434, 122);
            this.filteringGroupBox.TabIndex = 0;
            this.filteringGroupBox.TabStop = false;
            this.filteringGroupBox.Text = "Filtering";
            // 
            // filteringFunc1groupBox
            // 
            this.filteringFunc1groupBox.Controls.Add(this.defUsePeakFilterMaxCandidatesText);
            this.filteringFunc1groupBox.Controls.Add(this.label3);
            this.filteringFunc1groupBox.Controls.Add(this.defUsePeakFilterWidthText);
            this.filteringFunc1groupBox.Controls.Add(this.label1);
            this.filteringFunc1groupBox.Location = new Point(32, 53);
            this.filteringFunc1groupBox.Name = "filteringFunc1groupBox";
            this.filteringFunc1groupBox.Size = new Size(396, 59);
            this.filteringFunc1groupBox.TabIndex = 1;
            this.filteringFunc1groupBox.TabStop = false;
            this.filteringFunc1groupBox.Text = "Parameter";
            // 
            // defUsePeakFilterMaxCandidatesText
            // 
            this.defUsePeakFilterMaxCandidatesText.EmptyCheckMessage = "The maximum candidate peaks is Invalid  value. It cannot be blank!";
            this.defUsePeakFilterMaxCandidatesText.IsCheckEmpty = true;
            this.defUsePeakFilterMaxCandidatesText.Location = new Point(289, 25);
            this.defUsePeakFilterMaxCandidatesText.Max = 0;
            this.defUsePeakFilterMaxCandidatesText.Maxlimit = false;
            this.defUsePeakFilterMaxCandidatesText.Min = 0;
            this.defUsePeakFilterMaxCandidatesText.Minlimit = false;
            this.defUsePeakFilterMaxCandidatesText.Name = "defUsePeakFilterMaxCandidatesText";
            this.defUsePeakFilterMaxCandidatesText.Size = new Size(55, 20);
            this.defUsePeakFilterMaxCandidatesText.TabIndex = 1;
            this.defUsePeakFilterMaxCandidatesText.Text = "10";
            this.defUsePeakFilterMaxCandidatesText.TextAlign = HorizontalAlignment.Right;
            this.defUsePeakFilterMaxCandidatesText.Type = NumericType.POSITIVE_INT;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(146, 28);
            this.label3.Name = "label3";
            this.label3.Size = new Size(130, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "maximum candidate peaks";
            // 
            // defUsePeakFilterWidthText
            // 
            this.defUsePeakFilterWidthText.EmptyCheckMessage = "The width is Invalid  value. It cannot be blank!";
            this.defUsePeakFilterWidthText.IsCheckEmpty = true;
            this.defUsePeakFilterWidthText.Location = new Point(53, 25);
            this.defUsePeakFilterWidthText.Max = 0;
            this.defUsePeakFilterWidthText.Maxlimit = false;
            this.defUsePeakFilterWidthText.Min = 0;
            this.defUsePeakFilterWidthText.Minlimit = false;
            this.defUsePeakFilterWidthText.Name = "defUsePeakFilterWidthText";
            this.defUsePeakFilterWidthText.Size = new Size(57, 20);
            this.defUsePeakFilterWidthText.TabIndex = 0;
            this.defUsePeakFilterWidthText.Text = "5";
            this.defUsePeakFilterWidthText.TextAlign = HorizontalAlignment.Right;
            this.defUsePeakFilterWidthText.Type = NumericType.POSITIVE;
            this.defUsePeakFilterWidthText.TextChanged += new EventHandler(this.defUsePeakFilterWidthText_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 28);
            this.label1.Name = "label1";
            this.label1.Size = new Size(32, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "width";
            // 
            // filteringRadioButton
            // 
            this.filteringRadioButton.AutoSize = true;
            this.filteringRadioButton.Checked = true;
            this.filteringRadioButton.Location = new Point(14, 29);
            this.filteringRadioButton.Name = "filteringRadioButton";
            this.filteringRadioButton.Size = new Size(72, 17);
            this.filteringRadioButton.TabIndex = 0;
            this.filteringRadioButton.TabStop = true;
            this.filteringRadioButton.Text = "Function1";
            this.filteringRadioButton.UseVisualStyleBackColor = true;
            // 
            // analysisOKButton
            // 
            this.analysisOKButton.Location = new Point(365, 567);
            this.analysisOKButton.Name = "anlysisOKButton";
            this.analysisOKButton.Size = new Size(75, 25);
            this.analysisOKButton.TabIndex = 3;
            this.analysisOKButton.Text = "OK";
            this.analysisOKButton.UseVisualStyleBackColor = true;
            this.analysisOKButton.Click += new EventHandler(this.analysisOKButton_Click);
            // 
            // analysisCancelButton
            // 
            this.analysisCancelButton.DialogResult = DialogResult.Cancel;
            this.analysisCancelButton.Location = new Point(446, 567);
            this.analysisCancelButton.Name = "analysisCancelButton";
            this.analysisCancelButton.Size = new Size(75, 25);
            this.analysisCancelButton.TabIndex = 4;
            this.analysisCancelButton.Text = "Cancel";
            this.analysisCancelButton.UseVisualStyleBackColor = true;
            this.analysisCancelButton.MouseLeave += new EventHandler(this.analysisCancelButton_MouseLeave);
            this.analysisCancelButton.Click += new EventHandler(this.analysisCancelButton_Click);
            this.analysisCancelButton.MouseEnter += new EventHandler(this.analysisCancelButton_MouseEnter);
            // 
            // rejectListGridView
            // 
            this.rejectListGridView.CheckedColumns = "0,1";
            this.rejectListGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rejectListGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.rejectList});
            this.rejectListGridView.ErrorMessages = "Error on column 1|Error on column 2";
            this.rejectListGridView.Format = "0,2,0";
            this.rejectListGridView.Location = new Point(473, 220);
            this.rejectListGridView.Name = "rejectListGridView";
            this.rejectListGridView.RowTemplate.Height = 21;
            this.rejectListGridView.Size = new Size(360, 326);
            this.rejectListGridView.TabIndex = 5;
            // 
            // rejectList
            // 
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.rejectList.DefaultCellStyle = dataGridViewCellStyle1;
            this.rejectList.HeaderText = "Reject Sequences";
            this.rejectList.Name = "rejectList";
            this.rejectList.Width = 300;
            // 
            // massDataGridView
            // 
            this.massDataGridView.CheckedColumns = "0,1";
            this.massDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.massDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.type,
                this.mass,
                this.major});
            this.massDataGridView.ErrorMessages = "Error on column 1|Error on column 2";
            this.massDataGridView.Format = "0,2,0";
            this.massDataGridView.Location = new Point(473, 13);
            this.massDataGridView.Name = "massDataGridView";
            this.massDataGridView.RowTemplate.Height = 21;
            this.massDataGridView.Size = new Size(360, 182);
            this.massDataGridView.TabIndex = 2;
            // 
            // type
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.type.DefaultCellStyle = dataGridViewCellStyle2;
            this.type.HeaderText = "Type";
            this.type.Name = "type";
            // 
            // mass
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.mass.DefaultCellStyle = dataGridViewCellStyle3;
            this.mass.HeaderText = "Mass";
            this.mass.Name = "mass";
            // 
            // major
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.TopCenter;
            this.major.DefaultCellStyle = dataGridViewCellStyle4;
            this.major.HeaderText = "major/minor";
            this.major.Items.AddRange(new object[] {
                "major",
                "minor"});
            this.major.Name = "major";
            this.major.Resizable = DataGridViewTriState.True;
            this.major.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // AnalysisForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(876, 605);
            this.Controls.Add(this.rejectListGridView);
            this.Controls.Add(this.massDataGridView);
            this.Controls.Add(this.analysisCancelButton);
            this.Controls.Add(this.analysisOKButton);
            this.Controls.Add(this.identificationGroupBox);
            this.Controls.Add(this.filteringGroupBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AnalysisForm";
            this.Text = "Analysis Parameter";
            this.FormClosing += new FormClosingEventHandler(this.AnalysisForm_FormClosing);
            this.identificationGroupBox.ResumeLayout(false);
            this.identificationGroupBox.PerformLayout();
            this.identificationFunc1GroupBox.ResumeLayout(false);
            this.identificationFunc1GroupBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.filteringGroupBox.ResumeLayout(false);
            this.filteringGroupBox.PerformLayout();
            this.filteringFunc1groupBox.ResumeLayout(false);
            this.filteringFunc1groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rejectListGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.massDataGridView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


        #region 公開関数
        /// <summary>
        /// 画面の初期化を行う。
        /// </summary>
        internal void init() 
        {
            // Only reads from this copy; nothing in init writes back, so analysis.Config stays
            // unchanged until OK assigns a new copy.
            AnalysisConfig analysisConfig = analysis.Config.Copy();

            // 1.Filtering
            foreach (IUsePeakFilter usePeakFilter in analysisConfig.Procedure.UsePeakFilters)
            {
                // Only DefaultUsePeakFilter instances fill the boxes; if several are present, the
                // values of the last one remain displayed.
                if (usePeakFilter is DefaultUsePeakFilter)
                {
                    DefaultUsePeakFilter f = (DefaultUsePeakFilter)usePeakFilter;
                    defUsePeakFilterWidthText.Text = f.Width.ToString();
                    defUsePeakFilterMaxCandidatesText.Text = f.MaxCandidates.ToString();
                }
            }
            // 2.Identification
            // 2-1.Peak Analysis Start Condition
            foreach (IAnalysisStartCondition c in analysisConfig.Procedure.AnalysisStartConditions)
            {
                // If no condition of this type exists, the boxes keep their designer text ("2" and
                // "100"); with several of one type, the last one wins.
                if (c is PeakCountAnalysisStartCondition)
                {
                    identFunc1MinPeakCountAnalysisStartCondition.Text = ((PeakCountAnalysisStartCondition)c).Min.ToString();
                    identFunc1MaxPeakCountAnalysisStartCondition.Text = ((PeakCountAnalysisStartCondition)c).Max.ToString();
                }
                if (c is MzRangeAnalysisStartCondition)
                {
                    identFunc1MzRangeAnalysisStartCondition.Text = ((MzRangeAnalysisStartCondition)c).Min.ToString();
                }
            }
            // 2-2.Sugar Chain finder
            identFunc1SugarChainFinderTol.Text =
                ((DefaultSugarChainFinder)(analysisConfig.Procedure.SugarChainFinder)).Tolerance.ToString();
            // Both reads cast SugarChainFinder explicitly, so the config's finder must be a
            // DefaultSugarChainFinder or the cast throws InvalidCastException.
            identFunc1SugarChainFinderMinLen.Text =
                (((DefaultSugarChainFinder)(analysisConfig.Procedure.SugarChainFinder)).MinLength).ToString();      
            // 2-3.Result adopt
            foreach (IResultAdoptCondition c in analysisConfig.Procedure.ResultAdoptConditions)
            {
                if (c is PeakCountResultAdoptCondition)
                {
                    identFunc1MinPeakCountResultAdoptCondition.Text = ((PeakCountResultAdoptCondition)c).Min.ToString();
                    identFunc1MaxPeakCountResultAdoptCondition.Text = ((PeakCountResultAdoptCondition)c).Max.ToString();
                }
                if (c is MzRangeResultAdoptCondition)
                {
                    identFunc1MzRangeResultAdoptCondition.Text = ((MzRangeResultAdoptCondition)c).Min.ToString();
                }
                // The box shows the exclusive lower bound; the OK handler writes it back to the
                // same MinExclusive property.
                if (c is MajorRatioResultAdoptCondition)
                {
                    identFunc1MajorRatioResultAdoptCondition.Text =
                        ((MajorRatioResultAdoptCondition)c).MinExclusive.ToString();
                }
                if (c is IntensityResultAdoptCondition)
                {
                    identFunc1IntensityResultAdoptCondition.Text =
                        ((IntensityResultAdoptCondition)c).Min.ToString();
                }
            }
            // 3.Sugar Chain
            // 3-1.Monosaccharide Charge
            checkBoxCharge1.Checked = 
                analysisConfig.Procedure.MonosaccharideCharge.Flags[1f];
            // Flags is keyed by charge as a float, so 1f, 2f and 3f each map to one check box; the
            // OK handler writes the same three keys back.
            checkBoxCharge2.Checked =
                analysisConfig.Procedure.MonosaccharideCharge.Flags[2f];
            checkBoxCharge3.Checked =
                analysisConfig.Procedure.MonosaccharideCharge.Flags[3f];
            // 3-2.Sugar Chain filter
            string[] addRow = new string[1];
            // The one-element addRow array is refilled for each pattern before it is passed to
            // Rows.Add.
            foreach (ISugarChainFilter sugarChainFilter in analysisConfig.Procedure.SugarChainFilters)
            {
                if (sugarChainFilter is MinorCountSugarChainFilter)
                {
                    maxOFMinorText.Text = ((MinorCountSugarChainFilter)sugarChainFilter).RejectMin.ToString();
                }
                if (sugarChainFilter is RejectRegexSugarChainFilter)
                {
                    List<Regex> regexs = 
                        ((RejectRegexSugarChainFilter)sugarChainFilter).Regexs;

                    foreach (Regex regex in regexs)
                    {
                        addRow[0] = regex.ToString();
                        // Rows are appended to whatever the reject grid already holds.
                        this.rejectListGridView.Rows.Add(addRow);
                    }
                }
            }
            // 4. Monosaccharide type  
            string[] addRowStr = new string[3];
            // The type grid is cleared first, so init replaces its rows rather than adding to
            // them.
            this.massDataGridView.Rows.Clear();
            MonosaccharideTypeList monosaccharideTypeList =
                analysisConfig.MonosaccharideTypeList;
            foreach (MonosaccharideType monosaccharideType in monosaccharideTypeList.Types)
            {
                addRowStr[0] = monosaccharideType.Name;
                addRowStr[1] = monosaccharideType.Mz.ToString();
                // The Major flag becomes the MassItem.MAJOR or MassItem.MINOR combo text; on OK
                // only an exact match with MassItem.MAJOR turns it back into true.
                if (monosaccharideType.Major)
                {
                    addRowStr[2] = MassItem.MAJOR;
                }
                else
                {
                    addRowStr[2] = MassItem.MINOR;
                }
                this.massDataGridView.Rows.Add(addRowStr);
            }
            // 7-1.Result top
            resultTopText.Text = analysisConfig.ResultTop.ToString();
        }
        #endregion


        #region private event handler
        /// <summary>
        /// [Cancel]ボタンをクリックすると、解析条件設定画面を
        /// クリアせずに非表示にして戻る。
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void analysisCancelButton_Click(object sender, EventArgs e)
        {
            // Closes without touching analysis.Config; the button's designer DialogResult is
            // Cancel.
            Close();
        }

        /// <summary>
        /// [OK]ボタンをクリックすると設定した解析条件を解析用パラメーターに
        /// 変換し、Sampleクラスへ戻して非表示にして戻る。
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void analysisOKButton_Click(object sender, EventArgs e)
        {
            if(!checkInput())
            {
                // Resetting DialogResult to None keeps the modal dialog open, so the user can
                // correct the field named in checkInput's message.
                this.DialogResult = DialogResult.None;
                return;
            }
            // A fresh copy is taken here, not the one init displayed; all edits go into this copy
            // and take effect only when it is assigned to analysis.Config.
            AnalysisConfig analysisConfig = analysis.Config.Copy();

            // Procedure
            // 1.Filtering
            foreach (IUsePeakFilter usePeakFilter in analysisConfig.Procedure.UsePeakFilters)
            {
                if (usePeakFilter is DefaultUsePeakFilter)
                {
                    DefaultUsePeakFilter f = (DefaultUsePeakFilter)usePeakFilter;
                    // float.Parse and int.Parse use the current culture, so the decimal separator
                    // typed in the box must match it.
                    f.Width = float.Parse(defUsePeakFilterWidthText.Text);
                    f.MaxCandidates = int.Parse(defUsePeakFilterMaxCandidatesText.Text);
                }
            }
            // 2.Identification
            // 2-1.Peak Analysis Start Condition
            foreach (IAnalysisStartCondition c in analysisConfig.Procedure.AnalysisStartConditions)
            {
                // Values are written into condition objects that already exist; if the config has
                // no condition of a given type, the matching box's value is not stored anywhere.
                if (c is PeakCountAnalysisStartCondition)
                {
                    ((PeakCountAnalysisStartCondition)c).Min =
                        int.Parse(identFunc1MinPeakCountAnalysisStartCondition.Text);
                    ((PeakCountAnalysisStartCondition)c).Max =
                        int.Parse(identFunc1MaxPeakCountAnalysisStartCondition.Text);
                }
                if (c is MzRangeAnalysisStartCondition)
                {
                    ((MzRangeAnalysisStartCondition)c).Min =
                        float.Parse(identFunc1MzRangeAnalysisStartCondition.Text);
                }
            }
            // 2-2.Sugar Chain finder
            ((DefaultSugarChainFinder)analysisConfig.Procedure.SugarChainFinder).Tolerance = 
                float.Parse(identFunc1SugarChainFinderTol.Text);
            ((DefaultSugarChainFinder)analysisConfig.Procedure.SugarChainFinder).MinLength = 
                int.Parse(identFunc1SugarChainFinderMinLen.Text);
            // 2-3.Result adopt
            foreach (IResultAdoptCondition c in analysisConfig.Procedure.ResultAdoptConditions)
            {
                // Mirrors init's read step for the result adopt conditions: each type takes only
                // the boxes that init filled from it.
                if (c is PeakCountResultAdoptCondition)
                {
                    ((PeakCountResultAdoptCondition)c).Min = 
                        int.Parse(identFunc1MinPeakCountResultAdoptCondition.Text);
                    ((PeakCountResultAdoptCondition)c).Max = 
                        int.Parse(identFunc1MaxPeakCountResultAdoptCondition.Text);
                }
                if (c is MzRangeResultAdoptCondition)
                {
                    ((MzRangeResultAdoptCondition)c).Min =
                        float.Parse(identFunc1MzRangeResultAdoptCondition.Text);
                }
                if (c is MajorRatioResultAdoptCondition)
                {
                    ((MajorRatioResultAdoptCondition)c).MinExclusive = 
                        float.Parse(identFunc1MajorRatioResultAdoptCondition.Text);
                }
                if (c is IntensityResultAdoptCondition)
                {
                    ((IntensityResultAdoptCondition)c).Min = 
                        float.Parse(identFunc1IntensityResultAdoptCondition.Text);
                }
            }
            // 4. Monosaccharide Charge 
            analysisConfig.Procedure.MonosaccharideCharge.Flags[1f] =
                checkBoxCharge1.Checked;
            // Writes the same float keys that init read, so each check box maps to one charge
            // flag.
            analysisConfig.Procedure.MonosaccharideCharge.Flags[2f] =
                checkBoxCharge2.Checked;
            analysisConfig.Procedure.MonosaccharideCharge.Flags[3f] =
                checkBoxCharge3.Checked;
            // 5. Sugar chain Filter
            foreach (ISugarChainFilter sugarChainFilter in analysisConfig.Procedure.SugarChainFilters)
            {
                // Applies the same maxOFMinorText value to every MinorCountSugarChainFilter in the
                // list.
                if (sugarChainFilter is MinorCountSugarChainFilter)
                {
                    ((MinorCountSugarChainFilter)sugarChainFilter).RejectMin = 
                        int.Parse(maxOFMinorText.Text);
                }
                if (sugarChainFilter is RejectRegexSugarChainFilter)
                {
                    List<Regex> regexs = ((RejectRegexSugarChainFilter)sugarChainFilter).Regexs;
                    // The pattern list is cleared and rebuilt from the grid; null cells, such as
                    // the grid's empty new-entry row, are skipped. For example, rows "A.*", null
                    // and "B" give the list [A.*, B].
                    regexs.Clear();
                    for (int i = 0; i < rejectListGridView.Rows.Count; i++)
                    {
                        if(rejectListGridView.Rows[i].Cells[0].Value != null)
                        {
                            string reg = rejectListGridView.Rows[i].Cells[0].Value.ToString();
                            try
                            {
                                // The Regex constructor throws ArgumentException for a malformed
                                // pattern such as "(". The catch shows an error and returns before
                                // the copy is assigned, so analysis.Config keeps its earlier
                                // settings.
                                regexs.Add(new Regex(reg));
                            }
                            catch (ArgumentException)
                            {
                                MessageBox.Show("Please confirm the reject sequences.",
                                    "GlyfinTMS",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                }
            }
            // 5. Monosaccharide type   
            MonosaccharideTypeList monosaccharideTypeList =
                analysisConfig.MonosaccharideTypeList;
            // The type list of the copy is rebuilt from the grid, and rows missing either a name
            // or a mass are dropped.
            monosaccharideTypeList.Types.Clear();
            int cnt = this.massDataGridView.Rows.Count;
            for (int i = 0; i < cnt; i++)
            {
                // Color starts as Empty so that the lookup below can tell whether a name was found
                // in userDef.
                Color color = Color.Empty;
                if (this.massDataGridView.Rows[i].Cells[0].Value != null
                    && this.massDataGridView.Rows[i].Cells[1].Value != null)
                {
                    string name = this.massDataGridView.Rows[i].Cells[0].Value.ToString();
                    // The mass cell's text is parsed with float.Parse; checkInput has already
                    // called CheckEmptyCell on this grid.
                    float mz = float.Parse(this.massDataGridView.Rows[i].Cells[1].Value.ToString());
                    bool major = false;
                    if (this.massDataGridView.Rows[i].Cells[2].Value != null)
                    {
                        string majorStr = this.massDataGridView.Rows[i].Cells[2].Value.ToString();
                        // A null combo cell or the text "minor" both leave major as false.
                        if (MassItem.MAJOR == majorStr)
                        {
                            major = true;
                        }
                    }
                    foreach (MonosaccharideType monosaccharideType in
                        userDef.MonosaccharideTypeList.Types)
                    {
                        // Matches by exact name and reads only the charge-1 color; with duplicate
                        // names the last match wins. For example, "Hex" with no match and
                        // major=false falls back to DefaultMinorColor.
                        if (monosaccharideType.Name == name)
                        {
                            color = monosaccharideType.Colors[1f];
                        }
                    }
                    if (color.IsEmpty)
                    {
                        color = major ?
                            MonosaccharideType.DefaultMajorColor : MonosaccharideType.DefaultMinorColor;
                    }
                    MonosaccharideType monosaccharideType1 = new MonosaccharideType();
                    monosaccharideType1.Name = name;
                    monosaccharideType1.Mz = mz;
                    monosaccharideType1.Major = major;
                    // The one resolved color is stored under all three charge keys.
                    monosaccharideType1.Colors[1f] = color;
                    monosaccharideType1.Colors[2f] = color;
                    monosaccharideType1.Colors[3f] = color;
                    monosaccharideTypeList.Types.Add(monosaccharideType1);
                }
            }
            // 6.Result top
            analysisConfig.ResultTop = int.Parse(resultTopText.Text);
            // Replacing the whole config is the only point at which this form changes analysis.
            analysis.Config = analysisConfig;

            this.DialogResult = DialogResult.OK;
            this.Close();
            // Runs last, after analysis.Config holds the new settings, so the recalculation uses
            // them; mainForm must not be null here.
            mainForm.calculate();
        }

        private void defUsePeakFilterWidthText_TextChanged(object sender, EventArgs e)
        {

        }

        private void identFunc1MaxNumOfPeaksTextBox_TextChanged(object sender, EventArgs e)
        {

        }

        #endregion


        #region 入力チェック
        /// <summary>
        /// 入力チェックを行う。
        /// </summary>
        /// <returns>入力OKならtrue、それ以外ならfalse。</returns>
        private bool checkInput()
        {
            // 2.1 Peak Analysis 条件
            if (identFunc1MinPeakCountAnalysisStartCondition.Text != String.Empty &&
                identFunc1MaxPeakCountAnalysisStartCondition.Text != String.Empty)
            if (int.Parse(identFunc1MinPeakCountAnalysisStartCondition.Text) >
                int.Parse(identFunc1MaxPeakCountAnalysisStartCondition.Text))
            {
                // Reached only when both boxes are non-empty and min is greater than max, for
                // example 120 and 100; equal values such as 5 and 5 pass.
                MessageBox.Show("Please confirm the number of peaks.",
                    "GlyfinTMS", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                return false;
            }

            // 2.3 Result Adoption Condition
            if (identFunc1MinPeakCountResultAdoptCondition.Text != String.Empty &&
                identFunc1MaxPeakCountResultAdoptCondition.Text != String.Empty)
            if (int.Parse(identFunc1MinPeakCountResultAdoptCondition.Text) >
                int.Parse(identFunc1MaxPeakCountResultAdoptCondition.Text))
            {
                // The same rule as above, applied to the identified-peak bounds used when adopting
                // results.
                MessageBox.Show("Please confirm the number of identified peaks.",
                    "GlyfinTMS",
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                return false;
            }
            //  3-1.Monosaccharide Charge
            if(!checkBoxCharge1.Checked && 
                !checkBoxCharge2.Checked &&
                    !checkBoxCharge3.Checked)
            {
                // At least one charge must be selected; otherwise no charge flag would be set on
                // OK.
                MessageBox.Show("Please select charge.",
                    "GlyfinTMS",
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                return false;
            }
            // monosaccharide type
            if (!this.massDataGridView.CheckEmptyCell())
            {
                // The mass grid's own empty-cell check decides here; a false result stops the save
                // in the same way as the message boxes above.
                return false;
            }

            // The checks run in order, and the first one that fails shows its message and stops
            // the save.
            return true;
        }
        #endregion
        /// <summary>
        /// cancel Buttonの場所に進んだときは、cancel buttonのkey pressイベントを変更する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void analysisCancelButton_MouseEnter(object sender, EventArgs e)
        {
            // Sets the static flag that every NumericTextBox shares while the pointer is over
            // Cancel.
            NumericTextBox.IsInCancel = true;
        }
        private void analysisCancelButton_MouseLeave(object sender, EventArgs e)
        {
            // Clears the flag again when the pointer leaves Cancel without clicking it.
            NumericTextBox.IsInCancel = false;
        }

        private void AnalysisForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag stays true after this form is gone until a new AnalysisForm constructor
            // resets it.
            NumericTextBox.IsInCancel = true;
        }
    }
}
