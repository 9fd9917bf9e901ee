/*
 * Runs a tabbed settings dialog that loads analysis settings, converter tools, general options and
 * license state into controls and writes edits back. On Load, a copy of the facade's user default
 * config fills the identification, mass, amino mass, peak color and reject list tabs, while the
 * GlyProperties object fills the converter and general tabs. Each Apply handler takes a fresh copy
 * of the user config, overwrites its own part from the controls and passes it to
 * UpdateUserDefaultConfig; Restore Defaults handlers only refill controls from the system default
 * config or from properties.restore. The OK handler runs the Apply handlers in a fixed order and
 * uses the shared isError flag to stop at the first failure and keep the dialog open. Facade,
 * Properties and LicenseManager must be set before the form loads, because Load and the handlers
 * dereference them.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Model;
using System.Text.RegularExpressions;
#endregion
namespace Jp.Go.Renlemex.Glyfin.Control
{
	/// <summary>
	/// プロパティー画面クラス.
	/// </summary>
	internal class PropertiesForm : Form
	{

		#region メンバ変数
        internal static string USER_MASS_LIST = "user_mass_list.csv";
        internal static string MASS_LIST = "mass_list.csv";
        internal static string AMINO_MASS_LIST = "amino_mass_list.csv";
		internal static string USER_AMINO_MASS_LIST = "user_amino_mass_list.csv";
        /// <summary>
        /// Used by the constructor as both the text and the Name of the converter tab, so a caller
        /// can pass "Converter" as DefaultTabTitle to open that tab.
        /// </summary>
        internal static string TITLE_CONVERTER = "Converter";
        
        /// <summary>
        /// Working copy of the four identified-peak colors: filled by setIdentificationType,
        /// changed by the color button, and written to the config only by
        /// identificationTypeApplyButton_Click.
        /// </summary>
        private IdentifiedPeakColor identifiedColor = new IdentifiedPeakColor();
        /// <summary>
        /// エラーフラグ.
        /// </summary>

        private bool isError = false;

        /// <summary>
        /// Backing field for DefaultTabTitle; null or empty leaves the first tab selected on Load.
        /// </summary>
        private string defaultTitle = null;

        /// <summary>
        /// Source of the user and system default AnalysisConfig objects and the sink for every
        /// config update; must be set before Load.
        /// </summary>
        private AnalysisFacade facade;

        /// <summary>
        /// Holds converter tools, cutoff, autosave time and the image tool path; the converter and
        /// general tabs read and write it directly instead of going through the facade.
        /// </summary>
        private GlyProperties properties;

        /// <summary>
        /// Supplies the license key, machine address text and activation state shown on the License
        /// tab; Load dereferences it, so it must be set first.
        /// </summary>
        private LicenseManager licenseManager;
		#endregion

		#region コンストラクタ
        /// <summary>
        /// プロパティー画面クラス.
        /// </summary>
        internal PropertiesForm()
		{
			// Designer setup must run first, because the next lines index columns that
			// InitializeComponent creates.
			InitializeComponent();
			// Name and file type of a converter tool stay fixed; only column 1, the path, can be
			// edited, and the designer also forbids adding or deleting rows.
			converterDataGridView.Columns[0].ReadOnly = true;
			converterDataGridView.Columns[2].ReadOnly = true;

            // Renames the converter tab from the designer value so SelectTab can find it by this
            // name.
            tabPage5.Text = TITLE_CONVERTER;
            tabPage5.Name = TITLE_CONVERTER;
	
		}
        #endregion

        /// <summary>
        /// SelectTab(string) on Load matches this against the tab Name, not the visible text, so
        /// values such as "tabPage2" or "Converter" work while "Mass Data" does not.
        /// </summary>
        internal String DefaultTabTitle
        {
            get { return defaultTitle; }
            set { defaultTitle = value; }
        }

        internal AnalysisFacade Facade
		{
			get { return facade; }
			set { facade = value; }
		}

        internal GlyProperties Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        internal LicenseManager LicenseManager
        {
            get { return licenseManager; }
            set { licenseManager = value; }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// 「キャンセル」ボタンクリック時の処理です.
        /// </summary>
        /// <param name="sender">イベント発生対象.</param>
        /// <param name="e">イベント情報.</param>
        private void propertiesCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 「決定」ボタンクリック時の処理です.
        /// </summary>
        /// <param name="sender">イベント発生対象.</param>
        /// <param name="e">イベント情報.</param>
        private void propertiesOKButton_Click(object sender, EventArgs e)
        {
            // Cleared first so a flag left over from an earlier Apply click does not abort this
            // run.
            isError = false;

            // Each step below works on a fresh copy of the user config and commits it on its own,
            // so when a later step fails the settings of the earlier steps are already saved.
            identificationApplyButton_Click(sender, e);
            if (isError)
            {
                isError = false;
                // DialogResult.None keeps the modal dialog open so the user can correct the input
                // that was refused.
                DialogResult = DialogResult.None;
                return;
            }
            
            // A mass value that fails to parse throws ModelException out of this handler rather
            // than setting isError.
            buttonApplyMass_Click(sender, e);
            if (isError)
            {
                DialogResult = DialogResult.None;
                isError = false;
                return;
            }

            buttonApplyAminoMass_Click(sender, e);
            if (isError)
            {
                DialogResult = DialogResult.None;
                isError = false;
                return;
            }

            // The sender and event arguments are not read by the converter apply step, so null is
            // passed.
            converterApplyButton_Click(null, null);
            if (isError)
            {
                DialogResult = DialogResult.None;
                isError = false;
                return;
            }

            // The general step never sets isError, so it is followed by no check.
            GeneralApplyButton_Click(null, null);

            // The peak color step never sets isError either, so the check after the reject list
            // step reflects only the reject list result.
            identificationTypeApplyButton_Click(sender, e);
            rejectListApplyButton_Click(sender, e);
            if (isError)
            {
                DialogResult = DialogResult.None;
                isError = false;
                return;
            }

            // Reached only when every step passed; OK tells the caller that the settings were
            // committed.
            DialogResult = DialogResult.OK;
            Close();

        }

        /// <summary>
        /// Rebuilds the whole monosaccharide type list from the grid and stores it in a copy of the
        /// user config. Rows with an empty Type cell are skipped, which also drops the grid's
        /// new-row placeholder whose cells are null. Example: a row "Hex", "162.05", "minor"
        /// becomes a minor type with mz 162.05 and the three color-cell background colors.
        /// </summary>
        private void buttonApplyMass_Click(object sender, EventArgs e)
        {
            // When the grid's empty-cell check fails, nothing is written and isError tells the OK
            // handler to stop.
            if (!massDataGridView.CheckEmptyCell())
            {
                this.isError = true;
                return;
            }

            AnalysisConfig c = facade.UserDefaultConfig.Copy();
            MonosaccharideTypeList list = new MonosaccharideTypeList();
            int rows = massDataGridView.Rows.Count;

            for (int i = 0; i < rows; i++)
            {
                String type;
                // A blank Mass cell leaves mz at 0 rather than rejecting the row.
                float mz = 0;
                if (massDataGridView.Rows[i].Cells[0].Value != null && massDataGridView.Rows[i].Cells[0].Value.ToString().Length > 0)
                {
                    type = massDataGridView.Rows[i].Cells[0].Value.ToString();
                }
                else
                {
                    continue;
                }
                if (massDataGridView.Rows[i].Cells[1].Value != null && massDataGridView.Rows[i].Cells[1].Value.ToString().Length > 0)
                {
                    try
                    {
                        // Single.Parse follows the current culture, so the decimal separator
                        // depends on the user's locale; text with letters or out of float range is
                        // turned into ModelException.
                        mz = Single.Parse(massDataGridView.Rows[i].Cells[1].Value.ToString());
                    }
                    catch (System.FormatException)
                    {
                        throw new ModelException("Can't save mass data.");
                    }
                    catch (System.OverflowException)
                    {
                        throw new ModelException("Can't save mass data.");
                    }
                }
                
                Boolean major = false;
                String majorStr;
                if (massDataGridView.Rows[i].Cells[2].Value != null && massDataGridView.Rows[i].Cells[2].Value.ToString().Length > 0)
                {
                    majorStr = massDataGridView.Rows[i].Cells[2].Value.ToString();

                    // Only an exact match with MassItem.MAJOR marks the type as major; any other
                    // text, and a blank cell, gives minor.
                    if (MassItem.MAJOR == majorStr)
                    {
                        major = true;
                    }
                    else
                    {
                        major = false;
                    }
                }
                else
                {
                    majorStr = "";
                }

                // The colors are read from the cell background styles, not from cell values, in
                // the same column order that setMassList writes them: columns 3, 4 and 5 for
                // charges 1+, 2+ and 3+.
                Color color1 = massDataGridView.Rows[i].Cells[3].Style.BackColor;
                Color color2 = massDataGridView.Rows[i].Cells[4].Style.BackColor;
                Color color3 = massDataGridView.Rows[i].Cells[5].Style.BackColor;

                MonosaccharideType type1 = new MonosaccharideType(type, mz, major, color1, color2, color3);
                list.AddType(type1);
            }
            // The new list replaces the old one entirely, so rows deleted in the grid disappear
            // from the config.
            c.MonosaccharideTypeList = list;
			facade.UpdateUserDefaultConfig(c);
            // Re-runs the empty-cell check after the update; the update has already happened
            // whatever the result.
            isError = !massDataGridView.CheckEmptyCell();
        }

        private void PropertiesForm_Load(object sender, EventArgs e)
        {
            // Works on a copy so that filling controls never alters the facade's config object.
            AnalysisConfig c = facade.UserDefaultConfig.Copy();
            setIdentification(c);
            setMassList(c);
            setAminoMassList(c);
            setIdentificationType(c);
            // Converter and general values come from properties rather than the config copy.
            setToolConvertor();
            setGeneral();

            if (DefaultTabTitle != null && DefaultTabTitle.Length > 0)
            {
                // Runs after all controls are filled, so the selected tab shows loaded values.
                this.tabControl1.SelectTab(DefaultTabTitle);
            }
            textLicenseKey.Text = this.LicenseManager.LicenseKey;
            textMac.Text = this.LicenseManager.MacAddress;

            // Must follow filling the key box, since it only disables controls and never fills
            // them.
            setLicenseComponentState();
        }

        /// <summary>
        /// Only disables the activation controls; it never enables them, so once activated they
        /// stay locked for the life of the form.
        /// </summary>
        private void setLicenseComponentState()
        {
            if (this.LicenseManager.Activated)
            {
                buttonActivate.Enabled = false;
                buttonPaste.Enabled = false;
                textLicenseKey.Enabled = false;
            }
        }

        

        /// <summary>
        /// Copies each procedure setting into its text box, choosing the box by the runtime type of
        /// each filter or condition. A filter type missing from the config leaves its box with its
        /// previous text, which on first Load is the designer value.
        /// </summary>
        private void setIdentification(AnalysisConfig userConfig)
        {
            foreach(IUsePeakFilter filter in userConfig.Procedure.UsePeakFilters)
            {
                if (filter is DefaultUsePeakFilter)
                {
                    DefaultUsePeakFilter df = (DefaultUsePeakFilter)filter;
                    defUsePeakFilterWidth.Text = df.Width.ToString();
                    defUsePeakFilterMaxCandidates.Text = df.MaxCandidates.ToString();
                }
            }
            foreach (IAnalysisStartCondition filter in userConfig.Procedure.AnalysisStartConditions)
            {
                if (filter is PeakCountAnalysisStartCondition)
                {
                    peakCountAnalysisStartConditionMin.Text = ((PeakCountAnalysisStartCondition)filter).Min.ToString();
                    peakCountAnalysisStartConditionMax.Text = ((PeakCountAnalysisStartCondition)filter).Max.ToString();
                }
                if (filter is MzRangeAnalysisStartCondition)
                {
                    mzRangeAnalysisStartConditionMin.Text = ((MzRangeAnalysisStartCondition)filter).Min.ToString();
                }
            }
            // The finder is cast to DefaultSugarChainFinder, so a config holding any other finder
            // type throws InvalidCastException here.
            defSugarChainFinderTolerance.Text = ((DefaultSugarChainFinder)userConfig.Procedure.SugarChainFinder).Tolerance.ToString();
            defSugarChainFinderMinLength.Text = ((DefaultSugarChainFinder)userConfig.Procedure.SugarChainFinder).MinLength.ToString();
            foreach (IResultAdoptCondition filter in userConfig.Procedure.ResultAdoptConditions)
            {
                if (filter is PeakCountResultAdoptCondition)
                {
                    peakCountResultAdoptConditionMin.Text = ((PeakCountResultAdoptCondition)filter).Min.ToString();
                    peakCountResultAdoptConditionMax.Text = ((PeakCountResultAdoptCondition)filter).Max.ToString();
                }
                if (filter is MzRangeResultAdoptCondition)
                {
                    mzRangeResultAdoptConditionMin.Text = ((MzRangeResultAdoptCondition)filter).Min.ToString();
                }
                if (filter is MajorRatioResultAdoptCondition)
                {
                    majorRatioResultAdoptConditionMinExclusive.Text = ((MajorRatioResultAdoptCondition)filter).MinExclusive.ToString();
                }
                if (filter is IntensityResultAdoptCondition)
                {
                    intensityResultAdoptConditionMin.Text = ((IntensityResultAdoptCondition)filter).Min.ToString();
                }
            }
            // Charge flags are keyed by the charge as a float: 1.0, 2.0 and 3.0 match the 1+, 2+
            // and 3+ boxes.
            charge1.Checked = userConfig.Procedure.MonosaccharideCharge.Flags[(float)1.0];
            charge2.Checked = userConfig.Procedure.MonosaccharideCharge.Flags[(float)2.0];
            charge3.Checked = userConfig.Procedure.MonosaccharideCharge.Flags[(float)3.0];
            String[] rejectRow = new String[1];
            // Cleared once before the loop, so patterns from several RejectRegexSugarChainFilter
            // instances would all be listed together.
            rejectListDataGridView.Rows.Clear();
            foreach (ISugarChainFilter filter in userConfig.Procedure.SugarChainFilters)
            {
                if (filter is MinorCountSugarChainFilter)
                {
                    minorCountSugarChain.Text = ((MinorCountSugarChainFilter)filter).RejectMin.ToString();
                }
                if (filter is RejectRegexSugarChainFilter)
                {
                    List<Regex> regex = ((RejectRegexSugarChainFilter)filter).Regexs;
                    foreach (Regex r in regex)
                    {
                        // Regex.ToString returns the pattern text, which
                        // rejectListApplyButton_Click compiles again. The one-element array is
                        // reused because Rows.Add copies its values into the new row's cells.
                        rejectRow[0] = r.ToString();
                        rejectListDataGridView.Rows.Add(rejectRow);
                    }
                }
            }

            resultTop.Text = userConfig.ResultTop.ToString();
        }

        /// <summary>
        /// Fills the mass grid in two passes: the first adds text rows in list order, the second
        /// colors the cells of the same rows by index. The index lines up only because the grid was
        /// cleared first and both passes walk Types in the same order.
        /// </summary>
        private void setMassList(AnalysisConfig userConfig)
        {
            String[] row = new String[4];
            massDataGridView.Rows.Clear();
            foreach (MonosaccharideType monosaccharide in userConfig.MonosaccharideTypeList.Types)
            {
                MonosaccharideType m = monosaccharide;

                row[0] = m.Name;
                row[1] = m.Mz.ToString();
                if (m.Major)
                {
                    // These strings must match the major/minor combo column items, or the combo
                    // cell would hold a value not in its list.
                    row[2] = "major";
                }
                else
                {
                    row[2] = "minor";
                }
                // Column 3 gets an empty value; columns 4 and 5 get none because the array has
                // four entries. All three show their color through BackColor set in the second
                // pass.
                row[3] = "";
                massDataGridView.Rows.Add(row);
            }
            int index = 0;
            foreach (MonosaccharideType monosaccharide in userConfig.MonosaccharideTypeList.Types)
            {
                MonosaccharideType m = monosaccharide;
                
                
                // Colors are keyed by charge as a float, 1.0 to 3.0, matching the Color 1+, 2+ and
                // 3+ columns.
                massDataGridView.Rows[index].Cells[3].Style.BackColor=m.Colors[(float)1.0];
                massDataGridView.Rows[index].Cells[4].Style.BackColor=m.Colors[(float)2.0];
                massDataGridView.Rows[index].Cells[5].Style.BackColor = m.Colors[(float)3.0];
                
                index++;
            }
        }

        /// <summary>
        /// Same two-pass fill as setMassList, with a single color in column 2 for each amino acid
        /// type.
        /// </summary>
        private void setAminoMassList(AnalysisConfig userConfig)
        {
            aminoMassDataGridView.Rows.Clear();
            String[] row = new String[2];
            foreach (AminoAcidType amino in userConfig.AminoAcidTypeList.Types)
            {
                AminoAcidType m = amino;

                row[0] = m.Name;
                row[1] = m.Mz.ToString();
                aminoMassDataGridView.Rows.Add(row);
            }

            int index = 0;
            foreach (AminoAcidType amino in userConfig.AminoAcidTypeList.Types)
            {
                AminoAcidType m = amino;


                aminoMassDataGridView.Rows[index].Cells[2].Style.BackColor = m.Color;

                index++;
            }
        }
        
        /// <summary>
        /// Loads the four peak colors into identifiedColor and shows the All color on the button,
        /// whatever item the list currently has selected.
        /// </summary>
        private void setIdentificationType(AnalysisConfig userConfig)
        {
            this.identifiedColor.AllColor = userConfig.IdentifiedPeaks.AllLevelColor;
            this.identifiedColor.ContinuousColor = userConfig.IdentifiedPeaks.ContinuityColor;
            this.identifiedColor.DiscontinuousColor = userConfig.IdentifiedPeaks.DiscontinuityColor;
            this.identifiedColor.FixColor = userConfig.IdentifiedPeaks.FixColor;
            this.peakColorButton.BackColor = this.identifiedColor.AllColor;
        }
        /// <summary>
        /// Lists every converter tool with name, path and file type in columns 0 to 2, then shows
        /// the cutoff; converterApplyButton_Click reads the columns back in the same order.
        /// </summary>
        private void setToolConvertor()
        {
            List<ConvertTool> tools = this.properties.ConverterTools;
            float f = this.Properties.BrukerCutoff;
            converterDataGridView.Rows.Clear();
            String[] row = new String[3];
            foreach (ConvertTool tool in tools)
            { 
                row[0] = tool.Name;
                row[1] = tool.Path;
                row[2] = tool.FileType;
                converterDataGridView.Rows.Add(row);
               
            }
            cutoffTextBox.Text = f.ToString();
        }
        private void setGeneral()
        {
            // AutosaveTime is held in milliseconds and shown in whole minutes: 300000 shows 5, and
            // 90000 shows 1 because integer division truncates. The value must fall in the
            // control's range of 1 to 35000, or NumericUpDown throws ArgumentOutOfRangeException.
            this.autosaveNumericUpDown.Value = properties.AutosaveTime / 60000;
            this.imageMagickPath.Text = this.Properties.ImageMagickPath;
        }

        /////////////////////////////////////////////////////////////////////////

        private void massDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        /// <summary>
        /// Only refills the grid from the system defaults; nothing is saved until Apply or OK.
        /// </summary>
        private void buttonReStoreDefMass_Click(object sender, EventArgs e)
        {
            AnalysisConfig c = facade.SystemDefaultConfig.Copy();
            setMassList(c);
        }

        /// <summary>
        /// Same flow as buttonApplyMass_Click for amino acid types, with one color taken from
        /// column 2; unlike the mass step it does not re-check the grid after updating.
        /// </summary>
        private void buttonApplyAminoMass_Click(object sender, EventArgs e)
        {


            if (!aminoMassDataGridView.CheckEmptyCell())
            {
                this.isError = true;
                return;
            }

            AnalysisConfig c = facade.UserDefaultConfig.Copy();
            AminoAcidTypeList list = new AminoAcidTypeList();
            int rows = aminoMassDataGridView.Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                String type;
                Single mz = 0;
                if (aminoMassDataGridView.Rows[i].Cells[0].Value != null && aminoMassDataGridView.Rows[i].Cells[0].Value.ToString().Length > 0)
                {
                    type = aminoMassDataGridView.Rows[i].Cells[0].Value.ToString();
                }
                else
                {
                    continue;
                }
                if (aminoMassDataGridView.Rows[i].Cells[1].Value != null && aminoMassDataGridView.Rows[i].Cells[1].Value.ToString().Length > 0)
                {
                    try
                    {
                        mz = Single.Parse(aminoMassDataGridView.Rows[i].Cells[1].Value.ToString());
                    }
                    catch (System.FormatException)
                    {
                        throw new ModelException("Can't save amino mass data.");
                    }
                    catch (System.OverflowException)
                    {
                        throw new ModelException("Can't save amino mass data.");
                    }
                }
                Color color1 = aminoMassDataGridView.Rows[i].Cells[2].Style.BackColor;

                AminoAcidType type1 = new AminoAcidType(type, mz, color1);
                list.AddType(type1);
            }
            c.AminoAcidTypeList = list;
			facade.UpdateUserDefaultConfig(c);
        }

        /// <summary>
        /// Refills the amino grid only; the config is not changed until Apply.
        /// </summary>
        private void buttonRestoreAminoMass_Click(object sender, EventArgs e)
        {
            AnalysisConfig c = facade.SystemDefaultConfig.Copy();
            setAminoMassList(c);
        }

        /// <summary>
        /// Refills the identification controls only; the config is not changed until Apply.
        /// </summary>
        private void identificationRestoreDefButton_Click(object sender, EventArgs e)
        {
            AnalysisConfig c = facade.SystemDefaultConfig.Copy();
            setIdentification(c);
        }

        /// <summary>
        /// Validates first, then parses every box into the matching filter or condition of a fresh
        /// config copy. After checkInput passes, an empty or non-numeric box throws FormatException
        /// from Int32.Parse or Single.Parse out of this handler, since no catch is present.
        /// </summary>
        private void identificationApplyButton_Click(object sender, EventArgs e)
        {
            if (!checkInput())
                return;

            AnalysisConfig c = facade.UserDefaultConfig.Copy();
            foreach (IUsePeakFilter filter in c.Procedure.UsePeakFilters)
            {
                if (filter is DefaultUsePeakFilter)
                {
                    DefaultUsePeakFilter df = (DefaultUsePeakFilter)filter;
                    df.Width = Single.Parse(defUsePeakFilterWidth.Text);
                    df.MaxCandidates = Int32.Parse(defUsePeakFilterMaxCandidates.Text);
                }
            }
            foreach (IAnalysisStartCondition filter in c.Procedure.AnalysisStartConditions)
            {
                if (filter is PeakCountAnalysisStartCondition)
                {
                    ((PeakCountAnalysisStartCondition)filter).Min = Int32.Parse(peakCountAnalysisStartConditionMin.Text);
                    ((PeakCountAnalysisStartCondition)filter).Max = Int32.Parse(peakCountAnalysisStartConditionMax.Text);
                }
                if (filter is MzRangeAnalysisStartCondition)
                {
                    ((MzRangeAnalysisStartCondition)filter).Min = Single.Parse(mzRangeAnalysisStartConditionMin.Text);
                }
            }
             ((DefaultSugarChainFinder)c.Procedure.SugarChainFinder).Tolerance = Single.Parse(defSugarChainFinderTolerance.Text);
			 ((DefaultSugarChainFinder)c.Procedure.SugarChainFinder).MinLength = Int32.Parse(defSugarChainFinderMinLength.Text);

            foreach (IResultAdoptCondition filter in c.Procedure.ResultAdoptConditions)
            {
                if (filter is PeakCountResultAdoptCondition)
                {
                    ((PeakCountResultAdoptCondition)filter).Min = Int32.Parse(peakCountResultAdoptConditionMin.Text);
                    ((PeakCountResultAdoptCondition)filter).Max = Int32.Parse(peakCountResultAdoptConditionMax.Text);
                }
                if (filter is MzRangeResultAdoptCondition)
                {
                    ((MzRangeResultAdoptCondition)filter).Min = Single.Parse(mzRangeResultAdoptConditionMin.Text);
                }
                if (filter is MajorRatioResultAdoptCondition)
                {
                    ((MajorRatioResultAdoptCondition)filter).MinExclusive = Single.Parse(majorRatioResultAdoptConditionMinExclusive.Text);
                }
                if (filter is IntensityResultAdoptCondition)
                {
                    ((IntensityResultAdoptCondition)filter).Min = Single.Parse(intensityResultAdoptConditionMin.Text);
                }
            }
            // Writes back under the same float keys that setIdentification reads.
            c.Procedure.MonosaccharideCharge.Flags[(float)1.0] = charge1.Checked;
            c.Procedure.MonosaccharideCharge.Flags[(float)2.0] = charge2.Checked;
            c.Procedure.MonosaccharideCharge.Flags[(float)3.0] = charge3.Checked;

            foreach (ISugarChainFilter filter in c.Procedure.SugarChainFilters)
            {
                // Only the minor-count filter is set here; reject patterns are saved by
                // rejectListApplyButton_Click.
                if (filter is MinorCountSugarChainFilter)
                {
                    ((MinorCountSugarChainFilter)filter).RejectMin = Int32.Parse(minorCountSugarChain.Text);
                }
            }

            c.ResultTop = Int32.Parse(resultTop.Text);
            
            // Commits the whole copy, replacing the facade's user config as seen by the next Copy
            // call.
            facade.UpdateUserDefaultConfig(c);
        }

        

        /// <summary>
        /// 入力値をチェックする.
        /// </summary>
        /// <returns>Valueがチェック条件を満たす場合はfalse </returns>
        private Boolean checkInput()
        {
            // Peak count bounds are compared only when both boxes hold text. Example: Min 5 and
            // Max 3 gives 5 > 3, so an error shows and false is returned; equal values pass. Only
            // the first failing rule's message is shown.
            if(peakCountAnalysisStartConditionMin.Text!= String.Empty
                    && peakCountAnalysisStartConditionMax.Text != String.Empty)
            {
                if (Int32.Parse(peakCountAnalysisStartConditionMin.Text) > Int32.Parse(peakCountAnalysisStartConditionMax.Text))
                {
                    this.isError = true;
                    MessageBox.Show("Please confirm the number of peaks.", "GlyfinTMS",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            if (peakCountResultAdoptConditionMin.Text != String.Empty
                    && peakCountResultAdoptConditionMax.Text != String.Empty)
            {
                if (Int32.Parse(peakCountResultAdoptConditionMin.Text) > Int32.Parse(peakCountResultAdoptConditionMax.Text))
                {
                    this.isError = true;
                    MessageBox.Show("Please confirm the number of identified peaks.", "GlyfinTMS",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

            }
            // At least one charge must stay selected; with all three cleared the check fails. The
            // method returns true only when every rule passes.
            if (!charge1.Checked && !charge2.Checked && !charge3.Checked)
            {
                this.isError = true;
                MessageBox.Show("Please select charge." , "GlyfinTMS",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
          }

		/// <summary>
		/// Rebuilds the converter tool list from the grid, parses the cutoff and passes both to
		/// properties with ActionType.ONLYGRID.
		/// </summary>
		private void converterApplyButton_Click(object sender, EventArgs e)
		{

            if (!converterDataGridView.CheckEmptyCell())
            {
                this.isError = true;
                return;
            }
			List<ConvertTool> tools = new List<ConvertTool>();
			foreach (DataGridViewRow r in converterDataGridView.Rows)
			{
				// The new-row placeholder is skipped; the designer disallows user-added rows, so
				// this matters only if that setting changes.
				if (r.IsNewRow)
				{
					continue;
				}
				ConvertTool tool = new ConvertTool();
                // A null cell leaves that field of the new ConvertTool at its default.
                if (r.Cells[0].Value != null) tool.Name = r.Cells[0].Value.ToString();
                if (r.Cells[1].Value != null) tool.Path = r.Cells[1].Value.ToString();
                if (r.Cells[2].Value != null) tool.FileType = r.Cells[2].Value.ToString();


				tools.Add(tool);
			}
			float f = 0.0f;
			try
			{
				// Any parse exception counts as bad input; the return below leaves properties
				// untouched, because tools and cutoff are assigned only after parsing succeeds.
				f = float.Parse(cutoffTextBox.Text);
			}
			catch (System.Exception)
			{
				this.isError = true;
				MessageBox.Show("Please confirm the cutoff.", "GlyfinTMS",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			properties.ConverterTools = tools;
            properties.BrukerCutoff = f;
			properties.apply(ActionType.ONLYGRID);	
		}

        /// <summary>
        /// Restores properties with ONLYGRID first, then reloads the grid and cutoff from the
        /// restored values.
        /// </summary>
        private void converterRestoreButton_Click(object sender, EventArgs e)
        {
            properties.restore(ActionType.ONLYGRID);
            setToolConvertor();
        }

        private void GeneralApplyButton_Click(object sender, EventArgs e)
        {
            // Converts minutes back to milliseconds: 5 minutes becomes 300000.
            properties.AutosaveTime = (int)autosaveNumericUpDown.Value * 60000;
            this.Properties.ImageMagickPath = this.imageMagickPath.Text;
            properties.apply(ActionType.ONLYTIME);
        }
        private void GeneralRestoreButton_Click(object sender, EventArgs e)
        {
            // Restores with ONLYTIME, then reloads both general controls from properties.
            properties.restore(ActionType.ONLYTIME);
            setGeneral();
        }

        /// <summary>
        /// Copies the four working colors from identifiedColor into a fresh config copy and commits
        /// it; colors chosen with the color button are not saved before this runs.
        /// </summary>
        private void identificationTypeApplyButton_Click(object sender, EventArgs e)
        {
            AnalysisConfig c = facade.UserDefaultConfig.Copy();
            c.IdentifiedPeaks.AllLevelColor = this.identifiedColor.AllColor;
            c.IdentifiedPeaks.ContinuityColor = this.identifiedColor.ContinuousColor;
            c.IdentifiedPeaks.DiscontinuityColor = this.identifiedColor.DiscontinuousColor;
            c.IdentifiedPeaks.FixColor = this.identifiedColor.FixColor;
            facade.UpdateUserDefaultConfig(c);
        }

        /// <summary>
        /// Reloads the default colors into identifiedColor, then shows on the button the color of
        /// the selected category. With nothing selected the button keeps the All color set by
        /// setIdentificationType; any index above 2 shows Fix.
        /// </summary>
        private void identificationTypeRestoreButton_Click(object sender, EventArgs e)
        {
            AnalysisConfig c = facade.SystemDefaultConfig.Copy();
            setIdentificationType(c);
            int select = this.identifiedPeaksColorlistBox.SelectedIndex;
            if (select < 0)
                return;
            if (select == 0)
            {
                this.peakColorButton.BackColor = this.identifiedColor.AllColor;
            }
            else if (select == 1)
            {
                this.peakColorButton.BackColor = this.identifiedColor.ContinuousColor;
            }
            else if (select == 2)
            {
                this.peakColorButton.BackColor = this.identifiedColor.DiscontinuousColor;
            }
            else
            {
                this.peakColorButton.BackColor = this.identifiedColor.FixColor;
            }

        }

        /// <summary>
        /// Maps list positions to categories: 0 All, 1 Continuity, 2 Discontinuity, 3 Fix, in the
        /// order of the designer's list items.
        /// </summary>
        private void identifiedPeaksColorlistBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int select = this.identifiedPeaksColorlistBox.SelectedIndex;
            if (select < 0)
                return;
            if (select == 0)
            {
                this.peakColorButton.BackColor = this.identifiedColor.AllColor;
            }
            else if (select == 1)
            {
                this.peakColorButton.BackColor = this.identifiedColor.ContinuousColor;
            }
            else if (select == 2)
            {
                this.peakColorButton.BackColor = this.identifiedColor.DiscontinuousColor;
            }
            else if (select == 3)
            {
                this.peakColorButton.BackColor = this.identifiedColor.FixColor;
            }
        }

        /// <summary>
        /// Opens the color picker seeded with the button color and stores the pick in
        /// identifiedColor for the selected category. With no category selected the picked color is
        /// discarded and the button keeps its color.
        /// </summary>
        private void peakColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = this.peakColorButton.BackColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                int select = this.identifiedPeaksColorlistBox.SelectedIndex;
                if (select < 0)
                    return;
                if (select == 0)
                {
                    this.identifiedColor.AllColor = cd.Color;
                }
                else if (select == 1)
                {
                    this.identifiedColor.ContinuousColor = cd.Color;
                }
                else if (select == 2)
                {
                    this.identifiedColor.DiscontinuousColor = cd.Color;
                }
                else if (select == 3)
                {
                    this.identifiedColor.FixColor = cd.Color;
                }

                this.peakColorButton.BackColor = cd.Color;
            }
        }

        /// <summary>
        /// Replaces the patterns of every reject-regex filter in a fresh config copy with one
        /// compiled Regex per non-null grid cell; the new-row placeholder has a null value and is
        /// skipped.
        /// </summary>
        private void rejectListApplyButton_Click(object sender, EventArgs e)
        {
            AnalysisConfig c = facade.UserDefaultConfig.Copy();
            foreach (ISugarChainFilter filter in c.Procedure.SugarChainFilters)
            {
                if (filter is RejectRegexSugarChainFilter)
                {
                    
                    List<Regex> regex = ((RejectRegexSugarChainFilter)filter).Regexs;
                    // Clearing first makes the grid the full list, so rows deleted in the grid are
                    // dropped.
                    regex.Clear();
                    for (int i = 0; i < rejectListDataGridView.Rows.Count; i++)
                    {
                        if (rejectListDataGridView.Rows[i].Cells[0].Value != null)
                        {
                            String r = rejectListDataGridView.Rows[i].Cells[0].Value.ToString();
                            try
                            {
                                // The Regex constructor throws ArgumentException for a malformed
                                // pattern; returning before the update below means none of the
                                // edited patterns are saved.
                                regex.Add(new Regex(r));
                            }
                            catch (ArgumentException)
                            {
                                this.isError = true;
                                MessageBox.Show("Please confirm the reject sequences.", "GlyfinTMS",
                                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                }
            }
            facade.UpdateUserDefaultConfig(c);
        }

        /// <summary>
        /// Refills the reject grid from the system default patterns without saving them; the grid
        /// is cleared only when the defaults contain a reject-regex filter.
        /// </summary>
        private void restoreRejectSeqRestoreButton_Click(object sender, EventArgs e)
        {
            AnalysisConfig c = facade.SystemDefaultConfig.Copy();
            String[] rejectRow = new String[1];
            foreach (ISugarChainFilter filter in c.Procedure.SugarChainFilters)
            {
                if (filter is RejectRegexSugarChainFilter)
                {
                    rejectListDataGridView.Rows.Clear();
                    List<Regex> regex = ((RejectRegexSugarChainFilter)filter).Regexs;
                    foreach (Regex r in regex)
                    {
                        rejectRow[0] = r.ToString();
                        rejectListDataGridView.Rows.Add(rejectRow);
                    }
                }
            }

        }

        private void propertiesCancelButton_MouseEnter(object sender, EventArgs e)
        {
            // IsInCancel is static, so one flag is shared by every NumericTextBox while the
            // pointer is over Cancel.
            NumericTextBox.IsInCancel = true;
        }

        private void propertiesCancelButton_MouseLeave(object sender, EventArgs e)
        {
            NumericTextBox.IsInCancel = false;
        }

        /// <summary>
        /// While NumericTextBox.IsError is set the tab switch is cancelled, and IsTabClick records
        /// that a tab click was refused.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (NumericTextBox.IsError)
            {
                NumericTextBox.IsTabClick = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clicking the path box opens a file picker with executables listed first and fills the
        /// box only on OK.
        /// </summary>
        private void imageMagickPath_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "Execute files(*.exe)|*.exe|All files(*.*)|*.*";
            f.DefaultExt = "exe";
            f.CheckPathExists = true;
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.imageMagickPath.Text = f.FileName;
            }
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            String mac = this.textMac.Text;
            if (mac != null && mac.Length > 0)
            {
                // Passing true keeps the copied text on the clipboard after the application exits.
                Clipboard.SetDataObject(mac, true);
                DialogResult result
					= MessageBox.Show(this,
					"MAC address has copied to clipboard.", "Copy", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
            IDataObject data = Clipboard.GetDataObject();
            // Fills the key box only when the clipboard holds text; otherwise the box is left
            // unchanged.
            if ((bool)data.GetDataPresent(DataFormats.Text))
            {
                this.textLicenseKey.Text = (String)data.GetData(DataFormats.Text);
            }
        }

        /// <summary>
        /// Does nothing for an empty key. After calling activate it reads Activated to choose the
        /// message, then locks the key controls when activation succeeded.
        /// </summary>
        private void buttonActivate_Click(object sender, EventArgs e)
        {
            String licence = this.textLicenseKey.Text;
            if (licence != null && licence.Length > 0)
            {
                this.LicenseManager.activate(licence);
                if (this.LicenseManager.Activated)
                {
                    DialogResult result = MessageBox.Show(this,
                        "Activation completed correctly.", "Activated!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DialogResult result = MessageBox.Show(this,
						"Activation failed. Please confirm your License Key.", "Activation failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                setLicenseComponentState();
            }
        }

        #region デザイナ
        /// <summary>
        /// Holds designer-created components that need disposing; it stays null when none were
        /// created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components only on explicit disposal, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tabs, grids and buttons and wires their handlers. The code elsewhere indexes
        /// grid cells by number, so reordering grid columns here would break the load and apply
        /// methods. The converter tab's Name set here is replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Button generalRestoreButton;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.identificationApplyButton = new System.Windows.Forms.Button();
            this.identificationRestoreDefButton = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.resultTop = new NumericTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.minorCountSugarChain = new NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.mzRangeAnalysisStartConditionMin = new NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.charge1 = new System.Windows.Forms.CheckBox();
            this.charge3 = new System.Windows.Forms.CheckBox();
            this.charge2 = new System.Windows.Forms.CheckBox();
            this.defSugarChainFinderMinLength = new NumericTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.peakCountAnalysisStartConditionMax = new NumericTextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.peakCountAnalysisStartConditionMin = new NumericTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.intensityResultAdoptConditionMin = new NumericTextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.majorRatioResultAdoptConditionMinExclusive = new NumericTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.peakCountResultAdoptConditionMax = new NumericTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.mzRangeResultAdoptConditionMin = new NumericTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.peakCountResultAdoptConditionMin = new NumericTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.defSugarChainFinderTolerance = new NumericTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.defUsePeakFilterMaxCandidates = new NumericTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.defUsePeakFilterWidth = new NumericTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.buttonApplyMass = new System.Windows.Forms.Button();
            this.buttonReStoreDefMass = new System.Windows.Forms.Button();
            this.massDataGridView = new CDataGridView();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.major = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Color = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Color2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Color3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.buttonApplyAminoMass = new System.Windows.Forms.Button();
            this.buttonRestoreAminoMass = new System.Windows.Forms.Button();
            this.aminoMassDataGridView = new CDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.identificationTypeApplyButton = new System.Windows.Forms.Button();
            this.identificationTypeRestoreButton = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.peakColorButton = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.identifiedPeaksColorlistBox = new System.Windows.Forms.ListBox();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.rejectListApplyButton = new System.Windows.Forms.Button();
            this.restoreRejectSeqRestoreButton = new System.Windows.Forms.Button();
            this.rejectListDataGridView = new System.Windows.Forms.DataGridView();
            this.rejectSequences = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cutoffTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.converterApplyButton = new System.Windows.Forms.Button();
            this.converterRestoreButton = new System.Windows.Forms.Button();
            this.converterDataGridView = new CDataGridView();
            this.tool = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.path = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.GeneralPanel = new System.Windows.Forms.Panel();
            this.GeneralApplyButton = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.autosaveNumericUpDown = new CNumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.buttonPaste = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.textLicenseKey = new System.Windows.Forms.TextBox();
            this.textMac = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.imageMagickPath = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.propertiesOKButton = new System.Windows.Forms.Button();
            this.propertiesCancelButton = new System.Windows.Forms.Button();
            generalRestoreButton = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.massDataGridView)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aminoMassDataGridView)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rejectListDataGridView)).BeginInit();
            this.tabPage5.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.converterDataGridView)).BeginInit();
            this.tabPage6.SuspendLayout();
            this.GeneralPanel.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autosaveNumericUpDown)).BeginInit();
            this.tabPage8.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // generalRestoreButton
            // 
            generalRestoreButton.Location = new System.Drawing.Point(199, 409);
            generalRestoreButton.Name = "GeneralRestoreButton";
            generalRestoreButton.Size = new System.Drawing.Size(75, 23);
            generalRestoreButton.TabIndex = 2;
            generalRestoreButton.Text = "Restore Defaults";
            generalRestoreButton.UseVisualStyleBackColor = true;
            generalRestoreButton.Click += new System.EventHandler(this.GeneralRestoreButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(416, 529);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.identificationApplyButton);
            this.tabPage1.Controls.Add(this.identificationRestoreDefButton);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 40);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(408, 485);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Function";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // identificationApplyButton
            // 
            this.identificationApplyButton.Location = new System.Drawing.Point(312, 452);
            this.identificationApplyButton.Name = "identificationApplyButton";
            this.identificationApplyButton.Size = new System.Drawing.Size(75, 22);
            this.identificationApplyButton.TabIndex = 15;
            this.identificationApplyButton.Text = "Apply";
            this.identificationApplyButton.UseVisualStyleBackColor = true;
            this.identificationApplyButton.Click += new System.EventHandler(this.identificationApplyButton_Click);
            // 
            // identificationRestoreDefButton
            // 
            this.identificationRestoreDefButton.Location = new System.Drawing.Point(179, 452);
            this.identificationRestoreDefButton.Name = "identificationRestoreDefButton";
            this.identificationRestoreDefButton.Size = new System.Drawing.Size(125, 23);
            this.identificationRestoreDefButton.TabIndex = 16;
            this.identificationRestoreDefButton.Text = "Restore Defaults";
            this.identificationRestoreDefButton.UseVisualStyleBackColor = true;
            this.identificationRestoreDefButton.Click += new System.EventHandler(this.identificationRestoreDefButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Location = new System.Drawing.Point(3, 108);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(396, 338);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Identification";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.resultTop);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.minorCountSugarChain);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.mzRangeAnalysisStartConditionMin);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.groupBox3);
            this.groupBox5.Controls.Add(this.defSugarChainFinderMinLength);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.peakCountAnalysisStartConditionMax);
            this.groupBox5.Controls.Add(this.label21);
            this.groupBox5.Controls.Add(this.peakCountAnalysisStartConditionMin);
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.Controls.Add(this.intensityResultAdoptConditionMin);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.majorRatioResultAdoptConditionMinExclusive);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Controls.Add(this.peakCountResultAdoptConditionMax);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.mzRangeResultAdoptConditionMin);
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.peakCountResultAdoptConditionMin);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.defSugarChainFinderTolerance);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Location = new System.Drawing.Point(23, 21);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(361, 300);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Parameter";
            // 
            // resultTop
            // 
            this.resultTop.EmptyCheckMessage = "The result top is Invalid  value. It cannot be blank!";
            this.resultTop.IsCheckEmpty = true;
            this.resultTop.Location = new System.Drawing.Point(153, 273);
            this.resultTop.Max = 0;
            this.resultTop.Maxlimit = false;
            this.resultTop.Min = 0;
            this.resultTop.Minlimit = false;
            this.resultTop.Name = "resultTop";
            this.resultTop.Size = new System.Drawing.Size(57, 19);
            this.resultTop.TabIndex = 16;
            this.resultTop.Text = "5";
            this.resultTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.resultTop.Type = NumericType.POSITIVE_INT;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(74, 276);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(54, 12);
            this.label14.TabIndex = 15;
            this.label14.Text = "result top";
            // 
            // minorCountSugarChain
            // 
            this.minorCountSugarChain.EmptyCheckMessage = "The maximum number of minor is Invalid  value. It cannot be blank!";
            this.minorCountSugarChain.IsCheckEmpty = true;
            this.minorCountSugarChain.Location = new System.Drawing.Point(153, 250);
            this.minorCountSugarChain.Max = 0;
            this.minorCountSugarChain.Maxlimit = false;
            this.minorCountSugarChain.Min = 0;
            this.minorCountSugarChain.Minlimit = true;
            this.minorCountSugarChain.Name = "minorCountSugarChain";
            this.minorCountSugarChain.Size = new System.Drawing.Size(57, 19);
            this.minorCountSugarChain.TabIndex = 14;
            this.minorCountSugarChain.Text = "3";
            this.minorCountSugarChain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.minorCountSugarChain.Type = NumericType.INTEGER;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 253);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(140, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "maximum number of minor";
            // 
            // mzRangeAnalysisStartConditionMin
            // 
            this.mzRangeAnalysisStartConditionMin.AcceptsReturn = true;
            this.mzRangeAnalysisStartConditionMin.EmptyCheckMessage = "The range of m/z is Invalid  value. It cannot be blank!";
            this.mzRangeAnalysisStartConditionMin.IsCheckEmpty = true;
            this.mzRangeAnalysisStartConditionMin.Location = new System.Drawing.Point(153, 35);
            this.mzRangeAnalysisStartConditionMin.Max = 0;
            this.mzRangeAnalysisStartConditionMin.Maxlimit = false;
            this.mzRangeAnalysisStartConditionMin.Min = 0;
            this.mzRangeAnalysisStartConditionMin.Minlimit = false;
            this.mzRangeAnalysisStartConditionMin.Name = "mzRangeAnalysisStartCondtionMin";
            this.mzRangeAnalysisStartConditionMin.Size = new System.Drawing.Size(57, 19);
            this.mzRangeAnalysisStartConditionMin.TabIndex = 5;
            this.mzRangeAnalysisStartConditionMin.Text = "5";
            this.mzRangeAnalysisStartConditionMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mzRangeAnalysisStartConditionMin.Type = NumericType.POSITIVE;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(74, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "range of m/z";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.charge1);
            this.groupBox3.Controls.Add(this.charge3);
            this.groupBox3.Controls.Add(this.charge2);
            this.groupBox3.Location = new System.Drawing.Point(57, 211);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(209, 36);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "charge";
            // 
            // charge1
            // 
            this.charge1.AutoSize = true;
            this.charge1.Checked = true;
            this.charge1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.charge1.Location = new System.Drawing.Point(41, 13);
            this.charge1.Name = "charge1";
            this.charge1.Size = new System.Drawing.Size(36, 16);
            this.charge1.TabIndex = 4;
            this.charge1.Text = "1+";
            this.charge1.UseVisualStyleBackColor = true;
            // 
            // charge3
            // 
            this.charge3.AutoSize = true;
            this.charge3.Location = new System.Drawing.Point(150, 14);
            this.charge3.Name = "charge3";
            this.charge3.Size = new System.Drawing.Size(36, 16);
            this.charge3.TabIndex = 3;
            this.charge3.Text = "3+";
            this.charge3.UseVisualStyleBackColor = true;
            // 
            // charge2
            // 
            this.charge2.AutoSize = true;
            this.charge2.Checked = true;
            this.charge2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.charge2.Location = new System.Drawing.Point(98, 14);
            this.charge2.Name = "charge2";
            this.charge2.Size = new System.Drawing.Size(36, 16);
            this.charge2.TabIndex = 2;
            this.charge2.Text = "2+";
            this.charge2.UseVisualStyleBackColor = true;
            // 
            // defSugarChainFinderMinLength
            // 
            this.defSugarChainFinderMinLength.EmptyCheckMessage = "The minimum length is Invalid  value. It cannot be blank!";
            this.defSugarChainFinderMinLength.IsCheckEmpty = true;
            this.defSugarChainFinderMinLength.Location = new System.Drawing.Point(153, 88);
            this.defSugarChainFinderMinLength.Max = 0;
            this.defSugarChainFinderMinLength.Maxlimit = false;
            this.defSugarChainFinderMinLength.Min = 0;
            this.defSugarChainFinderMinLength.Minlimit = false;
            this.defSugarChainFinderMinLength.Name = "defSugarChainFinderMinLength";
            this.defSugarChainFinderMinLength.Size = new System.Drawing.Size(57, 19);
            this.defSugarChainFinderMinLength.TabIndex = 7;
            this.defSugarChainFinderMinLength.Text = "7";
            this.defSugarChainFinderMinLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.defSugarChainFinderMinLength.Type = NumericType.POSITIVE_INT;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(61, 91);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "minimum length";
            // 
            // peakCountAnalysisStartConditionMax
            // 
            this.peakCountAnalysisStartConditionMax.EmptyCheckMessage = "The number of peaks is Invalid  value. It cannot be blank!";
            this.peakCountAnalysisStartConditionMax.IsCheckEmpty = true;
            this.peakCountAnalysisStartConditionMax.Location = new System.Drawing.Point(233, 12);
            this.peakCountAnalysisStartConditionMax.Max = 0;
            this.peakCountAnalysisStartConditionMax.Maxlimit = false;
            this.peakCountAnalysisStartConditionMax.Min = 0;
            this.peakCountAnalysisStartConditionMax.Minlimit = false;
            this.peakCountAnalysisStartConditionMax.Name = "peakCountAnalysisStartConditionMax";
            this.peakCountAnalysisStartConditionMax.Size = new System.Drawing.Size(47, 19);
            this.peakCountAnalysisStartConditionMax.TabIndex = 4;
            this.peakCountAnalysisStartConditionMax.Text = "4";
            this.peakCountAnalysisStartConditionMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.peakCountAnalysisStartConditionMax.Type = NumericType.POSITIVE_INT;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(214, 15);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(11, 12);
            this.label21.TabIndex = 0;
            this.label21.Text = "<";
            // 
            // peakCountAnalysisStartConditionMin
            // 
            this.peakCountAnalysisStartConditionMin.EmptyCheckMessage = "The number of peaks is Invalid  value. It cannot be blank!";
            this.peakCountAnalysisStartConditionMin.IsCheckEmpty = true;
            this.peakCountAnalysisStartConditionMin.Location = new System.Drawing.Point(153, 12);
            this.peakCountAnalysisStartConditionMin.Max = 0;
            this.peakCountAnalysisStartConditionMin.Maxlimit = false;
            this.peakCountAnalysisStartConditionMin.Min = 0;
            this.peakCountAnalysisStartConditionMin.Minlimit = false;
            this.peakCountAnalysisStartConditionMin.Name = "peakCountAnalysisStartConditionMin";
            this.peakCountAnalysisStartConditionMin.Size = new System.Drawing.Size(57, 19);
            this.peakCountAnalysisStartConditionMin.TabIndex = 3;
            this.peakCountAnalysisStartConditionMin.Text = "3";
            this.peakCountAnalysisStartConditionMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.peakCountAnalysisStartConditionMin.Type = NumericType.POSITIVE_INT;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(56, 15);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(90, 12);
            this.label20.TabIndex = 0;
            this.label20.Text = "number of peaks";
            // 
            // intensityResultAdoptConditionMin
            // 
            this.intensityResultAdoptConditionMin.EmptyCheckMessage = "The intensity is Invalid  value. It cannot be blank!";
            this.intensityResultAdoptConditionMin.IsCheckEmpty = true;
            this.intensityResultAdoptConditionMin.Location = new System.Drawing.Point(153, 193);
            this.intensityResultAdoptConditionMin.Max = 0;
            this.intensityResultAdoptConditionMin.Maxlimit = false;
            this.intensityResultAdoptConditionMin.Min = 0;
            this.intensityResultAdoptConditionMin.Minlimit = false;
            this.intensityResultAdoptConditionMin.Name = "intensityResultAdoptConditionMin";
            this.intensityResultAdoptConditionMin.Size = new System.Drawing.Size(57, 19);
            this.intensityResultAdoptConditionMin.TabIndex = 12;
            this.intensityResultAdoptConditionMin.Text = "12";
            this.intensityResultAdoptConditionMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.intensityResultAdoptConditionMin.Type = NumericType.POSITIVE;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(96, 196);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(49, 12);
            this.label19.TabIndex = 0;
            this.label19.Text = "intensity";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(214, 171);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(11, 12);
            this.label18.TabIndex = 10;
            this.label18.Text = "%";
            // 
            // majorRatioResultAdoptConditionMinExclusive
            // 
            this.majorRatioResultAdoptConditionMinExclusive.EmptyCheckMessage = "The rate of major is Invalid  value. It cannot be blank!";
            this.majorRatioResultAdoptConditionMinExclusive.IsCheckEmpty = true;
            this.majorRatioResultAdoptConditionMinExclusive.Location = new System.Drawing.Point(153, 168);
            this.majorRatioResultAdoptConditionMinExclusive.Max = 100;
            this.majorRatioResultAdoptConditionMinExclusive.Maxlimit = true;
            this.majorRatioResultAdoptConditionMinExclusive.Min = 0;
            this.majorRatioResultAdoptConditionMinExclusive.Minlimit = true;
            this.majorRatioResultAdoptConditionMinExclusive.Name = "majorRatioResultAdoptConditionMinExclusive";
            this.majorRatioResultAdoptConditionMinExclusive.Size = new System.Drawing.Size(57, 19);
            this.majorRatioResultAdoptConditionMinExclusive.TabIndex = 11;
            this.majorRatioResultAdoptConditionMinExclusive.Text = "11";
            this.majorRatioResultAdoptConditionMinExclusive.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.majorRatioResultAdoptConditionMinExclusive.Type = NumericType.NUMERIC;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(69, 173);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(71, 12);
            this.label17.TabIndex = 0;
            this.label17.Text = "rate of major";
            // 
            // peakCountResultAdoptConditionMax
            // 
            this.peakCountResultAdoptConditionMax.EmptyCheckMessage = "The number of identified peaks is Invalid  value. It cannot be blank!";
            this.peakCountResultAdoptConditionMax.IsCheckEmpty = true;
            this.peakCountResultAdoptConditionMax.Location = new System.Drawing.Point(233, 118);
            this.peakCountResultAdoptConditionMax.Max = 0;
            this.peakCountResultAdoptConditionMax.Maxlimit = false;
            this.peakCountResultAdoptConditionMax.Min = 0;
            this.peakCountResultAdoptConditionMax.Minlimit = false;
            this.peakCountResultAdoptConditionMax.Name = "peakCountResultAdoptConditionMax";
            this.peakCountResultAdoptConditionMax.Size = new System.Drawing.Size(47, 19);
            this.peakCountResultAdoptConditionMax.TabIndex = 9;
            this.peakCountResultAdoptConditionMax.Text = "9";
            this.peakCountResultAdoptConditionMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.peakCountResultAdoptConditionMax.Type = NumericType.POSITIVE_INT;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(216, 121);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 12);
            this.label12.TabIndex = 6;
            this.label12.Text = "<";
            // 
            // mzRangeResultAdoptConditionMin
            // 
            this.mzRangeResultAdoptConditionMin.EmptyCheckMessage = "The difference of m/z is Invalid  value. It cannot be blank!";
            this.mzRangeResultAdoptConditionMin.IsCheckEmpty = true;
            this.mzRangeResultAdoptConditionMin.Location = new System.Drawing.Point(153, 143);
            this.mzRangeResultAdoptConditionMin.Max = 0;
            this.mzRangeResultAdoptConditionMin.Maxlimit = false;
            this.mzRangeResultAdoptConditionMin.Min = 0;
            this.mzRangeResultAdoptConditionMin.Minlimit = false;
            this.mzRangeResultAdoptConditionMin.Name = "mzRangeResultAdoptConditionMin";
            this.mzRangeResultAdoptConditionMin.Size = new System.Drawing.Size(57, 19);
            this.mzRangeResultAdoptConditionMin.TabIndex = 10;
            this.mzRangeResultAdoptConditionMin.Text = "10";
            this.mzRangeResultAdoptConditionMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mzRangeResultAdoptConditionMin.Type = NumericType.POSITIVE;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(56, 146);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(94, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "difference of m/z";
            // 
            // peakCountResultAdoptConditionMin
            // 
            this.peakCountResultAdoptConditionMin.EmptyCheckMessage = "The number of identified peaks is Invalid  value. It cannot be blank!";
            this.peakCountResultAdoptConditionMin.IsCheckEmpty = true;
            this.peakCountResultAdoptConditionMin.Location = new System.Drawing.Point(153, 118);
            this.peakCountResultAdoptConditionMin.Max = 0;
            this.peakCountResultAdoptConditionMin.Maxlimit = false;
            this.peakCountResultAdoptConditionMin.Min = 0;
            this.peakCountResultAdoptConditionMin.Minlimit = false;
            this.peakCountResultAdoptConditionMin.Name = "peakCountResultAdoptConditionMin";
            this.peakCountResultAdoptConditionMin.Size = new System.Drawing.Size(57, 19);
            this.peakCountResultAdoptConditionMin.TabIndex = 8;
            this.peakCountResultAdoptConditionMin.Text = "8";
            this.peakCountResultAdoptConditionMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.peakCountResultAdoptConditionMin.Type = NumericType.POSITIVE_INT;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(5, 121);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(141, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "number of identified peaks";
            // 
            // defSugarChainFinderTolerance
            // 
            this.defSugarChainFinderTolerance.EmptyCheckMessage = "The tolerance is Invalid  value. It cannot be blank!";
            this.defSugarChainFinderTolerance.IsCheckEmpty = true;
            this.defSugarChainFinderTolerance.Location = new System.Drawing.Point(153, 60);
            this.defSugarChainFinderTolerance.Max = 0;
            this.defSugarChainFinderTolerance.Maxlimit = false;
            this.defSugarChainFinderTolerance.Min = 0;
            this.defSugarChainFinderTolerance.Minlimit = false;
            this.defSugarChainFinderTolerance.Name = "defSugarChainFinderTolerance";
            this.defSugarChainFinderTolerance.Size = new System.Drawing.Size(57, 19);
            this.defSugarChainFinderTolerance.TabIndex = 6;
            this.defSugarChainFinderTolerance.Text = "6";
            this.defSugarChainFinderTolerance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.defSugarChainFinderTolerance.Type = NumericType.POSITIVE;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(93, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "tolerance";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(3, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(396, 85);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filtering";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.defUsePeakFilterMaxCandidates);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.defUsePeakFilterWidth);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(23, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(367, 54);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Parameter";
            // 
            // defUsePeakFilterMaxCandidates
            // 
            this.defUsePeakFilterMaxCandidates.EmptyCheckMessage = "The maximum candidate peaks is Invalid  value. It cannot be blank!";
            this.defUsePeakFilterMaxCandidates.IsCheckEmpty = true;
            this.defUsePeakFilterMaxCandidates.Location = new System.Drawing.Point(289, 23);
            this.defUsePeakFilterMaxCandidates.Max = 0;
            this.defUsePeakFilterMaxCandidates.Maxlimit = false;
            this.defUsePeakFilterMaxCandidates.Min = 0;
            this.defUsePeakFilterMaxCandidates.Minlimit = false;
            this.defUsePeakFilterMaxCandidates.Name = "defUsePeakFilterMaxCandidates";
            this.defUsePeakFilterMaxCandidates.Size = new System.Drawing.Size(55, 19);
            this.defUsePeakFilterMaxCandidates.TabIndex = 1;
            this.defUsePeakFilterMaxCandidates.Text = "3";
            this.defUsePeakFilterMaxCandidates.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.defUsePeakFilterMaxCandidates.Type = NumericType.POSITIVE_INT;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(146, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "maximum candidate peaks";
            // 
            // defUsePeakFilterWidth
            // 
            this.defUsePeakFilterWidth.EmptyCheckMessage = "The width is Invalid  value. It cannot be blank!";
            this.defUsePeakFilterWidth.IsCheckEmpty = true;
            this.defUsePeakFilterWidth.Location = new System.Drawing.Point(53, 23);
            this.defUsePeakFilterWidth.Max = 0;
            this.defUsePeakFilterWidth.Maxlimit = false;
            this.defUsePeakFilterWidth.Min = 0;
            this.defUsePeakFilterWidth.Minlimit = false;
            this.defUsePeakFilterWidth.Name = "defUsePeakFilterWidth";
            this.defUsePeakFilterWidth.Size = new System.Drawing.Size(57, 19);
            this.defUsePeakFilterWidth.TabIndex = 0;
            this.defUsePeakFilterWidth.Text = "1";
            this.defUsePeakFilterWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.defUsePeakFilterWidth.Type = NumericType.POSITIVE;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "width";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.buttonApplyMass);
            this.tabPage2.Controls.Add(this.buttonReStoreDefMass);
            this.tabPage2.Controls.Add(this.massDataGridView);
            this.tabPage2.Location = new System.Drawing.Point(4, 40);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(408, 485);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Mass Data";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // buttonApplyMass
            // 
            this.buttonApplyMass.Location = new System.Drawing.Point(311, 394);
            this.buttonApplyMass.Name = "buttonApplyMass";
            this.buttonApplyMass.Size = new System.Drawing.Size(75, 23);
            this.buttonApplyMass.TabIndex = 2;
            this.buttonApplyMass.Text = "Apply";
            this.buttonApplyMass.UseVisualStyleBackColor = true;
            this.buttonApplyMass.Click += new System.EventHandler(this.buttonApplyMass_Click);
            // 
            // buttonReStoreDefMass
            // 
            this.buttonReStoreDefMass.Location = new System.Drawing.Point(181, 394);
            this.buttonReStoreDefMass.Name = "buttonReStoreDefMass";
            this.buttonReStoreDefMass.Size = new System.Drawing.Size(124, 23);
            this.buttonReStoreDefMass.TabIndex = 1;
            this.buttonReStoreDefMass.Text = "Restore Defaults";
            this.buttonReStoreDefMass.UseVisualStyleBackColor = true;
            this.buttonReStoreDefMass.Click += new System.EventHandler(this.buttonReStoreDefMass_Click);
            // 
            // massDataGridView
            // 
            this.massDataGridView.CheckedColumns = "0,1";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.massDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.massDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.massDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.type,
            this.mass,
            this.major,
            this.Color,
            this.Color2,
            this.Color3});
            this.massDataGridView.ErrorMessages = "Error on column 1|Error on column 2";
            this.massDataGridView.Format = "0,2,0,4,4,4";
            this.massDataGridView.Location = new System.Drawing.Point(3, 13);
            this.massDataGridView.Name = "massDataGridView";
            this.massDataGridView.RowTemplate.Height = 21;
            this.massDataGridView.Size = new System.Drawing.Size(402, 375);
            this.massDataGridView.TabIndex = 0;
            this.massDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.massDataGridView_CellContentClick);
            // 
            // type
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.type.DefaultCellStyle = dataGridViewCellStyle2;
            this.type.HeaderText = "Type";
            this.type.Name = "type";
            this.type.Width = 90;
            // 
            // mass
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.mass.DefaultCellStyle = dataGridViewCellStyle3;
            this.mass.HeaderText = "Mass";
            this.mass.Name = "mass";
            this.mass.Width = 90;
            // 
            // major
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.major.DefaultCellStyle = dataGridViewCellStyle4;
            this.major.HeaderText = "major/minor";
            this.major.Items.AddRange(new object[] {
            "major",
            "minor"});
            this.major.Name = "major";
            this.major.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.major.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.major.Width = 90;
            // 
            // Color
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Color.DefaultCellStyle = dataGridViewCellStyle5;
            this.Color.HeaderText = "Color 1+";
            this.Color.Name = "Color";
            this.Color.Width = 90;
            // 
            // Color2
            // 
            this.Color2.HeaderText = "Color 2+";
            this.Color2.Name = "Color2";
            // 
            // Color3
            // 
            this.Color3.HeaderText = "Color 3+";
            this.Color3.Name = "Color3";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.buttonApplyAminoMass);
            this.tabPage3.Controls.Add(this.buttonRestoreAminoMass);
            this.tabPage3.Controls.Add(this.aminoMassDataGridView);
            this.tabPage3.Location = new System.Drawing.Point(4, 40);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(408, 485);
            this.tabPage3.TabIndex = 4;
            this.tabPage3.Text = "Amino Mass Data";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // buttonApplyAminoMass
            // 
            this.buttonApplyAminoMass.Location = new System.Drawing.Point(287, 394);
            this.buttonApplyAminoMass.Name = "buttonApplyAminoMass";
            this.buttonApplyAminoMass.Size = new System.Drawing.Size(75, 23);
            this.buttonApplyAminoMass.TabIndex = 4;
            this.buttonApplyAminoMass.Text = "Apply";
            this.buttonApplyAminoMass.UseVisualStyleBackColor = true;
            this.buttonApplyAminoMass.Click += new System.EventHandler(this.buttonApplyAminoMass_Click);
            // 
            // buttonRestoreAminoMass
            // 
            this.buttonRestoreAminoMass.Location = new System.Drawing.Point(154, 394);
            this.buttonRestoreAminoMass.Name = "buttonRestoreAminoMass";
            this.buttonRestoreAminoMass.Size = new System.Drawing.Size(124, 23);
            this.buttonRestoreAminoMass.TabIndex = 3;
            this.buttonRestoreAminoMass.Text = "Restore Defaults";
            this.buttonRestoreAminoMass.UseVisualStyleBackColor = true;
            this.buttonRestoreAminoMass.Click += new System.EventHandler(this.buttonRestoreAminoMass_Click);
            // 
            // aminoMassDataGridView
            // 
            this.aminoMassDataGridView.CheckedColumns = "0,1";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.aminoMassDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.aminoMassDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.aminoMassDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn4});
            this.aminoMassDataGridView.ErrorMessages = "Error on column 1|Error on column 2";
            this.aminoMassDataGridView.Format = "0,2,4";
            this.aminoMassDataGridView.Location = new System.Drawing.Point(21, 18);
            this.aminoMassDataGridView.Name = "aminoMassDataGridView";
            this.aminoMassDataGridView.RowTemplate.Height = 21;
            this.aminoMassDataGridView.Size = new System.Drawing.Size(372, 370);
            this.aminoMassDataGridView.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTextBoxColumn1.HeaderText = "Type";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 110;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn2.HeaderText = "Mass";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 110;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTextBoxColumn4.HeaderText = "Color";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 110;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.identificationTypeApplyButton);
            this.tabPage4.Controls.Add(this.identificationTypeRestoreButton);
            this.tabPage4.Controls.Add(this.groupBox7);
            this.tabPage4.Location = new System.Drawing.Point(4, 40);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(408, 485);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Identification Type";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // identificationTypeApplyButton
            // 
            this.identificationTypeApplyButton.Location = new System.Drawing.Point(296, 411);
            this.identificationTypeApplyButton.Name = "identificationTypeApplyButton";
            this.identificationTypeApplyButton.Size = new System.Drawing.Size(75, 23);
            this.identificationTypeApplyButton.TabIndex = 2;
            this.identificationTypeApplyButton.Text = "Apply";
            this.identificationTypeApplyButton.UseVisualStyleBackColor = true;
            this.identificationTypeApplyButton.Click += new System.EventHandler(this.identificationTypeApplyButton_Click);
            // 
            // identificationTypeRestoreButton
            // 
            this.identificationTypeRestoreButton.Location = new System.Drawing.Point(168, 411);
            this.identificationTypeRestoreButton.Name = "identificationTypeResotreButton";
            this.identificationTypeRestoreButton.Size = new System.Drawing.Size(109, 23);
            this.identificationTypeRestoreButton.TabIndex = 1;
            this.identificationTypeRestoreButton.Text = "Restore Defaults";
            this.identificationTypeRestoreButton.UseVisualStyleBackColor = true;
            this.identificationTypeRestoreButton.Click += new System.EventHandler(this.identificationTypeRestoreButton_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.peakColorButton);
            this.groupBox7.Controls.Add(this.label13);
            this.groupBox7.Controls.Add(this.identifiedPeaksColorlistBox);
            this.groupBox7.Location = new System.Drawing.Point(26, 56);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(345, 117);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Color Of Peaks";
            // 
            // peakColorButton
            // 
            this.peakColorButton.BackColor = System.Drawing.Color.Red;
            this.peakColorButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.peakColorButton.Location = new System.Drawing.Point(194, 33);
            this.peakColorButton.Name = "peakColorButton";
            this.peakColorButton.Size = new System.Drawing.Size(85, 23);
            this.peakColorButton.TabIndex = 2;
            this.peakColorButton.UseVisualStyleBackColor = false;
            this.peakColorButton.Click += new System.EventHandler(this.peakColorButton_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(140, 33);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(34, 12);
            this.label13.TabIndex = 1;
            this.label13.Text = "Color:";
            // 
            // identifiedPeaksColorlistBox
            // 
            this.identifiedPeaksColorlistBox.FormattingEnabled = true;
            this.identifiedPeaksColorlistBox.ItemHeight = 12;
            this.identifiedPeaksColorlistBox.Items.AddRange(new object[] {
            "All",
            "Continuity",
            "Discontinuity",
            "Fix"});
            this.identifiedPeaksColorlistBox.Location = new System.Drawing.Point(17, 33);
            this.identifiedPeaksColorlistBox.Name = "identifiedPeaksColorlistBox";
            this.identifiedPeaksColorlistBox.Size = new System.Drawing.Size(117, 52);
            this.identifiedPeaksColorlistBox.TabIndex = 0;
            this.identifiedPeaksColorlistBox.SelectedIndexChanged += new System.EventHandler(this.identifiedPeaksColorlistBox_SelectedIndexChanged);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.rejectListApplyButton);
            this.tabPage7.Controls.Add(this.restoreRejectSeqRestoreButton);
            this.tabPage7.Controls.Add(this.rejectListDataGridView);
            this.tabPage7.Location = new System.Drawing.Point(4, 40);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(408, 485);
            this.tabPage7.TabIndex = 7;
            this.tabPage7.Text = "Reject Sequences";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // rejectListApplyButton
            // 
            this.rejectListApplyButton.Location = new System.Drawing.Point(296, 418);
            this.rejectListApplyButton.Name = "rejectListAppyButton";
            this.rejectListApplyButton.Size = new System.Drawing.Size(75, 23);
            this.rejectListApplyButton.TabIndex = 2;
            this.rejectListApplyButton.Text = "Apply";
            this.rejectListApplyButton.UseVisualStyleBackColor = true;
            this.rejectListApplyButton.Click += new System.EventHandler(this.rejectListApplyButton_Click);
            // 
            // restoreRejectSeqRestoreButton
            // 
            this.restoreRejectSeqRestoreButton.Location = new System.Drawing.Point(170, 419);
            this.restoreRejectSeqRestoreButton.Name = "resoreRejectSeqRestoreButton";
            this.restoreRejectSeqRestoreButton.Size = new System.Drawing.Size(107, 23);
            this.restoreRejectSeqRestoreButton.TabIndex = 1;
            this.restoreRejectSeqRestoreButton.Text = "Restore Defaults";
            this.restoreRejectSeqRestoreButton.UseVisualStyleBackColor = true;
            this.restoreRejectSeqRestoreButton.Click += new System.EventHandler(this.restoreRejectSeqRestoreButton_Click);
            // 
            // rejectListDataGridView
            // 
            this.rejectListDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.rejectListDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.rejectSequences});
            this.rejectListDataGridView.Location = new System.Drawing.Point(6, 6);
            this.rejectListDataGridView.Name = "rejectListDataGridView";
            this.rejectListDataGridView.RowTemplate.Height = 21;
            this.rejectListDataGridView.Size = new System.Drawing.Size(402, 245);
            this.rejectListDataGridView.TabIndex = 0;
            // 
            // rejectSequences
            // 
            this.rejectSequences.HeaderText = "Reject Sequences";
            this.rejectSequences.Name = "rejcetSequences";
            this.rejectSequences.Width = 350;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBox9);
            this.tabPage5.Controls.Add(this.converterApplyButton);
            this.tabPage5.Controls.Add(this.converterRestoreButton);
            this.tabPage5.Controls.Add(this.converterDataGridView);
            this.tabPage5.Location = new System.Drawing.Point(4, 40);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(408, 485);
            this.tabPage5.TabIndex = 5;
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.cutoffTextBox);
            this.groupBox9.Controls.Add(this.label16);
            this.groupBox9.Location = new System.Drawing.Point(20, 234);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(362, 79);
            this.groupBox9.TabIndex = 3;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "MALDI-TOM/MS Data";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(172, 42);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(49, 12);
            this.label22.TabIndex = 2;
            this.label22.Text = "Intensity";
            // 
            // cutoffTextBox
            // 
            this.cutoffTextBox.Location = new System.Drawing.Point(79, 39);
            this.cutoffTextBox.Name = "cutoffTextBox";
            this.cutoffTextBox.Size = new System.Drawing.Size(87, 19);
            this.cutoffTextBox.TabIndex = 1;
            this.cutoffTextBox.Text = "100";
            this.cutoffTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(38, 42);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(35, 12);
            this.label16.TabIndex = 0;
            this.label16.Text = "cutoff";
            // 
            // converterApplyButton
            // 
            this.converterApplyButton.Location = new System.Drawing.Point(294, 414);
            this.converterApplyButton.Name = "converterApplyButton";
            this.converterApplyButton.Size = new System.Drawing.Size(75, 23);
            this.converterApplyButton.TabIndex = 2;
            this.converterApplyButton.Text = "Apply";
            this.converterApplyButton.UseVisualStyleBackColor = true;
            this.converterApplyButton.Click += new System.EventHandler(this.converterApplyButton_Click);
            // 
            // converterRestoreButton
            // 
            this.converterRestoreButton.Location = new System.Drawing.Point(171, 414);
            this.converterRestoreButton.Name = "converterRestoreButton";
            this.converterRestoreButton.Size = new System.Drawing.Size(106, 23);
            this.converterRestoreButton.TabIndex = 1;
            this.converterRestoreButton.Text = "Restore Defaults";
            this.converterRestoreButton.UseVisualStyleBackColor = true;
            this.converterRestoreButton.Click += new System.EventHandler(this.converterRestoreButton_Click);
            // 
            // converterDataGridView
            // 
            this.converterDataGridView.AllowUserToAddRows = false;
            this.converterDataGridView.AllowUserToDeleteRows = false;
            this.converterDataGridView.CheckedColumns = "0,1,2";
            this.converterDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.converterDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tool,
            this.path,
            this.fileType});
            this.converterDataGridView.ErrorMessages = "Error on column 1|Error on column 2|Error on column 3";
            this.converterDataGridView.Format = "0,5,0";
            this.converterDataGridView.Location = new System.Drawing.Point(15, 33);
            this.converterDataGridView.Name = "converterDataGridView";
            this.converterDataGridView.RowTemplate.Height = 21;
            this.converterDataGridView.Size = new System.Drawing.Size(367, 150);
            this.converterDataGridView.TabIndex = 0;
            // 
            // tool
            // 
            this.tool.HeaderText = "Tool";
            this.tool.Name = "tool";
            // 
            // path
            // 
            this.path.HeaderText = "Path";
            this.path.Name = "path";
            // 
            // fileType
            // 
            this.fileType.HeaderText = "FileType";
            this.fileType.Name = "fileType";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.GeneralPanel);
            this.tabPage6.Location = new System.Drawing.Point(4, 40);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(408, 485);
            this.tabPage6.TabIndex = 6;
            this.tabPage6.Text = "General";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // GeneralPanel
            // 
            this.GeneralPanel.Controls.Add(this.GeneralApplyButton);
            this.GeneralPanel.Controls.Add(generalRestoreButton);
            this.GeneralPanel.Controls.Add(this.groupBox6);
            this.GeneralPanel.Controls.Add(this.groupBox8);
            this.GeneralPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GeneralPanel.Location = new System.Drawing.Point(3, 3);
            this.GeneralPanel.Name = "GeneralPanel";
            this.GeneralPanel.Size = new System.Drawing.Size(402, 481);
            this.GeneralPanel.TabIndex = 0;
            // 
            // GeneralApplyButton
            // 
            this.GeneralApplyButton.Location = new System.Drawing.Point(289, 409);
            this.GeneralApplyButton.Name = "GeneralApplyButton";
            this.GeneralApplyButton.Size = new System.Drawing.Size(75, 23);
            this.GeneralApplyButton.TabIndex = 3;
            this.GeneralApplyButton.Text = "Apply";
            this.GeneralApplyButton.UseVisualStyleBackColor = true;
            this.GeneralApplyButton.Click += new System.EventHandler(this.GeneralApplyButton_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.autosaveNumericUpDown);
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Location = new System.Drawing.Point(25, 34);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(351, 52);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Save";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(197, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 12);
            this.label8.TabIndex = 3;
            this.label8.Text = "minutes";
            // 
            // autosaveNumericUpDown
            // 
            this.autosaveNumericUpDown.Location = new System.Drawing.Point(118, 19);
            this.autosaveNumericUpDown.Maximum = new decimal(new int[] {
            35000,
            0,
            0,
            0});
            this.autosaveNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.autosaveNumericUpDown.Name = "autesaveNumericUpDown";
            this.autosaveNumericUpDown.Size = new System.Drawing.Size(63, 19);
            this.autosaveNumericUpDown.TabIndex = 2;
            this.autosaveNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(79, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "every";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "auto save :";
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.groupBox10);
            this.tabPage8.Location = new System.Drawing.Point(4, 40);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(408, 485);
            this.tabPage8.TabIndex = 8;
            this.tabPage8.Text = "License";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.buttonPaste);
            this.groupBox10.Controls.Add(this.buttonCopy);
            this.groupBox10.Controls.Add(this.buttonActivate);
            this.groupBox10.Controls.Add(this.textLicenseKey);
            this.groupBox10.Controls.Add(this.textMac);
            this.groupBox10.Controls.Add(this.label24);
            this.groupBox10.Controls.Add(this.label23);
            this.groupBox10.Location = new System.Drawing.Point(18, 43);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(368, 238);
            this.groupBox10.TabIndex = 0;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "License Management";
            // 
            // buttonPaste
            // 
            this.buttonPaste.Location = new System.Drawing.Point(235, 135);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(106, 23);
            this.buttonPaste.TabIndex = 3;
            this.buttonPaste.Text = "Paste Clipboard";
            this.buttonPaste.UseVisualStyleBackColor = true;
            this.buttonPaste.Click += new System.EventHandler(this.buttonPaste_Click);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Location = new System.Drawing.Point(235, 66);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(106, 23);
            this.buttonCopy.TabIndex = 3;
            this.buttonCopy.Text = "Copy to Clipboard";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonActivate
            // 
            this.buttonActivate.Location = new System.Drawing.Point(151, 198);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(75, 23);
            this.buttonActivate.TabIndex = 2;
            this.buttonActivate.Text = "Activate";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // textLicenseKey
            // 
            this.textLicenseKey.Location = new System.Drawing.Point(111, 110);
            this.textLicenseKey.Name = "textLicenseKey";
            this.textLicenseKey.Size = new System.Drawing.Size(230, 19);
            this.textLicenseKey.TabIndex = 1;
            // 
            // textMac
            // 
            this.textMac.Enabled = false;
            this.textMac.Location = new System.Drawing.Point(111, 41);
            this.textMac.Name = "textMac";
            this.textMac.Size = new System.Drawing.Size(230, 19);
            this.textMac.TabIndex = 1;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(23, 113);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(73, 12);
            this.label24.TabIndex = 0;
            this.label24.Text = "License Key :";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(23, 44);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(82, 12);
            this.label23.TabIndex = 0;
            this.label23.Text = "MAC Address :";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.imageMagickPath);
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Location = new System.Drawing.Point(25, 145);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(350, 49);
            this.groupBox8.TabIndex = 4;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "PostScript";
            // 
            // imageMagickPath
            // 
            this.imageMagickPath.Location = new System.Drawing.Point(129, 21);
            this.imageMagickPath.Name = "imageMagickPath";
            this.imageMagickPath.Size = new System.Drawing.Size(181, 19);
            this.imageMagickPath.TabIndex = 1;
            this.imageMagickPath.Click += new System.EventHandler(this.imageMagickPath_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(111, 12);
            this.label15.TabIndex = 0;
            this.label15.Text = "Image Magick: PATH";
            // 
            // propertiesOKButton
            // 
            this.propertiesOKButton.Location = new System.Drawing.Point(137, 547);
            this.propertiesOKButton.Name = "propertiesOKButton";
            this.propertiesOKButton.Size = new System.Drawing.Size(75, 23);
            this.propertiesOKButton.TabIndex = 17;
            this.propertiesOKButton.Text = "OK";
            this.propertiesOKButton.UseVisualStyleBackColor = true;
            this.propertiesOKButton.Click += new System.EventHandler(this.propertiesOKButton_Click);
            // 
            // propertiesCancelButton
            // 
            this.propertiesCancelButton.Location = new System.Drawing.Point(218, 547);
            this.propertiesCancelButton.Name = "propertiesCancelButton";
            this.propertiesCancelButton.Size = new System.Drawing.Size(75, 23);
            this.propertiesCancelButton.TabIndex = 18;
            this.propertiesCancelButton.Text = "Cancel";
            this.propertiesCancelButton.UseVisualStyleBackColor = true;
            this.propertiesCancelButton.Click += new System.EventHandler(this.propertiesCancelButton_Click);
            this.propertiesCancelButton.MouseEnter += new System.EventHandler(this.propertiesCancelButton_MouseEnter);
            this.propertiesCancelButton.MouseLeave += new System.EventHandler(this.propertiesCancelButton_MouseLeave);
            // 
            // PropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 582);
            this.Controls.Add(this.propertiesCancelButton);
            this.Controls.Add(this.propertiesOKButton);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.Load += new System.EventHandler(this.PropertiesForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.massDataGridView)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.aminoMassDataGridView)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rejectListDataGridView)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.converterDataGridView)).EndInit();
            this.tabPage6.ResumeLayout(false);
            this.GeneralPanel.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autosaveNumericUpDown)).EndInit();
            this.tabPage8.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button identificationRestoreDefButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button identificationApplyButton;
        private System.Windows.Forms.Button propertiesOKButton;
        private System.Windows.Forms.Button propertiesCancelButton;
        private System.Windows.Forms.Button buttonReStoreDefMass;
        private System.Windows.Forms.Button buttonApplyMass;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button buttonApplyAminoMass;
        private System.Windows.Forms.Button buttonRestoreAminoMass;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox charge3;
        private System.Windows.Forms.CheckBox charge2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Columns are type, mass, major, then the 1+, 2+ and 3+ color columns, matching cell
        /// indexes 0 to 5 used by setMassList and buttonApplyMass_Click.
        /// </summary>
        private CDataGridView massDataGridView;
        private NumericTextBox defUsePeakFilterWidth;
        private NumericTextBox defUsePeakFilterMaxCandidates;
        private NumericTextBox peakCountAnalysisStartConditionMax;
        private NumericTextBox peakCountAnalysisStartConditionMin;
        private NumericTextBox mzRangeAnalysisStartConditionMin;
        private NumericTextBox defSugarChainFinderTolerance;
        private NumericTextBox defSugarChainFinderMinLength;
        private NumericTextBox peakCountResultAdoptConditionMax;
        private NumericTextBox peakCountResultAdoptConditionMin;
        private NumericTextBox mzRangeResultAdoptConditionMin;
        private NumericTextBox majorRatioResultAdoptConditionMinExclusive;
        private NumericTextBox intensityResultAdoptConditionMin;
        private CDataGridView aminoMassDataGridView;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Panel GeneralPanel;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.ListBox identifiedPeaksColorlistBox;
        private System.Windows.Forms.Button peakColorButton;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button identificationTypeRestoreButton;
        private System.Windows.Forms.Button identificationTypeApplyButton;
        private System.Windows.Forms.Button GeneralApplyButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn tool;
        private System.Windows.Forms.DataGridViewTextBoxColumn path;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileType;
        private System.Windows.Forms.Button converterApplyButton;
        private System.Windows.Forms.Button converterRestoreButton;
        private NumericTextBox minorCountSugarChain;
        private System.Windows.Forms.TabPage tabPage7;
        /// <summary>
        /// A plain DataGridView, unlike the other grids, so no empty-cell check runs before the
        /// reject list is applied.
        /// </summary>
        private System.Windows.Forms.DataGridView rejectListDataGridView;
        private System.Windows.Forms.Button rejectListApplyButton;
        private System.Windows.Forms.Button restoreRejectSeqRestoreButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn rejectSequences;
        /// <summary>
        /// Shows the autosave interval in minutes, limited by the designer to the range 1 to 35000.
        /// </summary>
        private CNumericUpDown autosaveNumericUpDown;
        /// <summary>
        /// Columns are tool, path and file type, matching cell indexes 0 to 2 read by
        /// converterApplyButton_Click.
        /// </summary>
        private CDataGridView converterDataGridView;
        private System.Windows.Forms.Label label14;
        private NumericTextBox resultTop;
        private System.Windows.Forms.CheckBox charge1;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn mass;
        /// <summary>
        /// Offers only "major" and "minor", the strings setMassList writes into this column.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn major;
        /// <summary>
        /// Inside this class the simple name Color in an expression refers to this column field, so
        /// static members of the drawing color type must be written fully qualified, as
        /// System.Drawing.Color.Red is in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Color;
        private System.Windows.Forms.DataGridViewTextBoxColumn Color2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Color3;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TextBox imageMagickPath;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.TextBox cutoffTextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button buttonPaste;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.TextBox textLicenseKey;
        private System.Windows.Forms.TextBox textMac;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        #endregion
    }
}
