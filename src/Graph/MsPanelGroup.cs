/*
 * Drives one panel of a graph view. It builds the panel's button row and picture box, turns the
 * stick data, scales and annotations held by an MsCoords instance into pixel points, and paints
 * them either to a bitmap (Draw, through DrawAll) or to a PostscriptBuilder (DrawAllForPS). Both
 * renderers start with SetData, which reads the saved zoom state for the current tree level,
 * applies it to msCoords unless an intensity step or focus change is under way, and rebuilds the
 * annotation lists from the Result of the selected scan. The mouse and key handlers zoom by
 * dragging and step the intensity; in assign mode they also create, select, delete and turn into
 * Fix entries the annotations, by editing that Result. The selection lives in five parallel lists
 * that are filled and cleared together, per-scan dictionaries keep deleted arrows and fixed peak
 * numbers when the scan changes, and SetSpecific must supply msCoords before the first Draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;
using Jp.Go.Renlemex.Glyfin.Control;
using System.Linq;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary> 各パネルグループのコントローラ</summary>
    class MsPanelGroup : PanelGroup
    {
        /// <summary>
        /// Smallest picture box height used for export. The export methods stretch the box to this
        /// height while they draw and then restore it, and GetPanelSize reports the same floor so
        /// the caller sizes its output to match.
        /// </summary>
        public const int ExportMinHeight = 160;
        /// <summary>
        /// Keyed by scan number. Each list holds the PeakDistance records that btnFix_Click
        /// appends, one per fixed selection, in sorted order. SetData copies their SrcPeakNumTemp
        /// and DstPeakNumTemp back onto the fixed annotations of the same scan, pairing the two
        /// lists from their ends.
        /// </summary>
        private Dictionary<int, List<PeakDistance>> arListPeakNum = new Dictionary<int, List<PeakDistance>>();

        /// <summary>
        /// Source of all plot geometry: dot size, ranges, intensity level, stick values, labels,
        /// scales and annotation positions. SetSpecific assigns it, and SetData, the coordinate
        /// converters and IsInFrame all dereference it, so it must be set before the first Draw or
        /// mouse event.
        /// </summary>
        private MsCoords msCoords;

        private Button assignButton;
        /// <summary>
        /// Toggled by assignButton_Click. When true, a left drag between two peaks adds an
        /// annotation instead of zooming, a left click or right click selects arrows, and the F,
        /// Delete, Backspace and Ctrl+A keys act on the selection.
        /// </summary>
        private bool isAssignMode;
        /// <summary>
        /// Pixel-space annotations built from the selected scan's manual monosaccharides, manual
        /// amino acids and peak distances, in that order. SetData and SetSelectAssigned rebuild it
        /// from scratch each time; pb_MouseUp replaces it with candidate annotations when the
        /// search offers more than one choice.
        /// </summary>
        private List<StringPoints> assigneds;
        /// <summary>
        /// These four lists are only allocated, together, in pb_MouseUp when assigneds or assignSrc
        /// is null.
        /// </summary>
        private List<int> assignSrc;
        private List<int> assignDst;
        private List<float> assignValue;
        private List<float> assignLevels;

        /// <summary>
        /// Assign level recorded by pb_MouseDown in assign mode, through SetAssignLevel on the
        /// press position. It becomes the LineY of annotations added by the drag or by the choice
        /// dialog, and SetSelectAssigned compares it against the stored levels of already selected
        /// arrows.
        /// </summary>
        private float coordinatesY;

        /// <summary>
        /// The five selection lists are parallel: entry i of each describes the same selected arrow
        /// by its pixel start, pixel end, source peak number, destination peak number and level.
        /// btnDel_Click and btnFix_Click index the peak-number and level lists with the count of
        /// pSelectAssignSrc, so every add and clear must touch all five.
        /// </summary>
        private List<Point> pSelectAssignSrc;
        private List<Point> pSelectAssignDst;
        private List<int> srcSelectPeakNum;
        private List<int> dstSelectPeakNum;
        private List<float> ySelectPeakNum;

        /// <summary>
        /// Point lists for the current scan's deleted automatic arrows. They alias the two lists
        /// stored in arDelGlycoaminos for that scan, so adding to them records the deletion
        /// permanently, and SetData hides any automatic arrow whose start and end match an entry at
        /// the same index.
        /// </summary>
        private List<Point> pDelGlycoaminosSrc;
        private List<Point> pDelGlycoaminosDst;
        /// <summary>
        /// Receives the glycoaminos index of each automatic arrow removed by btnDel_Click or
        /// btnFix_Click.
        /// </summary>
        private List<int> intDelGlycoaminos;

        /// <summary>
        /// Popup box shown just below a right-clicked selected arrow in assign mode;
        /// CreatePopupMenu gives it a single button, btnFix, which turns the current selection into
        /// a Fix entry.
        /// </summary>
        private GroupBox fraMenu;
        private Button btnDel;
        private Button btnFix;

        /// <summary>
        /// Choice dialog shown where the mouse was released after an assign drag. It opens when the
        /// search returns more than one candidate; the combo items are the candidate names in the
        /// order of resultAssigns, so the selected index picks the matching PeakDistance.
        /// </summary>
        private GroupBox fraAssign;
        private ComboBox cboAssign;
        private Button btnOKAssign;
        private Button btnCancelAssign;
        /// <summary>
        /// Candidates from the last assign search that produced more than one match.
        /// btnOKAssign_Click reads the chosen one; btnCancelAssign_Click empties the list, which
        /// makes a later OK return early because every index is then out of range.
        /// </summary>
        private List<PeakDistance> resultAssigns;

        /// <summary>
        /// Working copies made by btnFix_Click after sorting the selection by source peak. SetLineY
        /// consumes them: it marks placed entries with a sentinel in the peak-number lists and
        /// writes each entry's row level into ySelectPeakNumTemp, which then becomes the LineY of
        /// the new fixed annotation.
        /// </summary>
        private List<Point> pSelectAssignSrcTemp;
        private List<Point> pSelectAssignDstTemp;
        private List<int> srcSelectPeakNumTemp;
        private List<int> dstSelectPeakNumTemp;
        private List<float> ySelectPeakNumTemp;
        /// <summary>
        /// Level for the next row of fixed annotations. SetLineY gives each row this value and
        /// lowers it by 5 per row; SetData lowers it further to 5 below the lowest LineY among
        /// existing fixed annotations, and resets it to 115 when the scan has none.
        /// </summary>
        private int intLineY = 115;

        /// <summary>
        /// Pixel-space annotations built in SetData from every Fix entry of the selected scan;
        /// DrawAll packs them into rows and draws them with the fix colour from the user
        /// configuration.
        /// </summary>
        private List<StringPoints> assignedsFix;

        /// <summary>
        /// Per-scan store of selected arrows; the value holds two point lists, start points at
        /// index 0 and end points at index 1.
        /// </summary>
        private Dictionary<int, List<List<Point>>> arSelectedAssign;
        /// <summary>
        /// Per-scan store of deleted automatic arrows, with the same two-list layout;
        /// getDelGlycoaminosByScanNum creates it on demand and SetData, btnDel_Click and
        /// btnFix_Click read and extend it.
        /// </summary>
        private Dictionary<int, List<List<Point>>> arDelGlycoaminos;
        private MsOneGraph msOneGraph;
        /// <summary>
        /// Graph whose IdOneGraph selects this panel's saved zoom status and whose SelectedScan
        /// selects the Result that annotations are read from and written to.
        /// </summary>
        public MsOneGraph MsOneGraph
        {
            get { return msOneGraph; }
            set { msOneGraph = value; }
        }
        /// <summary>
        /// Builds the whole panel inside the split-container panel for this id. Buttons go on the
        /// top row at multiples of buttonWidth, the popup box and the choice dialog are created
        /// hidden, and a base panel holding the picture box fills the height under the button row.
        /// The picture box's mouse and key events and the parent panel's Resize event are then
        /// wired to the handlers below. Nothing is drawn here; the first Draw needs msCoords from
        /// SetSpecific.
        /// </summary>
        internal MsPanelGroup(Glyfin.GraphView graphView, int id) : base()
        {
            // -1 means no representative peak is chosen, so SetData draws the normal labels
            // instead of difference labels.
            diffRepresentativeID = -1;

            // The button unit is the font size; the buttons below sit at 0, 4, 7, 12 and 20 units
            // from the left edge.
            buttonWidth = graphView.GetSettings().GetFontSize();

            intensityLevel = 0;
            stringFormat = new StringFormat();

            this.id = id;
            this.graphView = graphView;
            parentPanel = graphView.GetSplitContainerGroup().Panels[id];
            // Any controls already in the panel are removed before this group adds its own.
            parentPanel.Controls.Clear();

            isUseDifferent = false;
            isFocus = false;


            pSelectAssignSrc = new List<Point>();
            pSelectAssignDst = new List<Point>();
            srcSelectPeakNum = new List<int>();
            dstSelectPeakNum = new List<int>();
            ySelectPeakNum = new List<float>();

            pDelGlycoaminosSrc = new List<Point>();
            pDelGlycoaminosDst = new List<Point>();
            intDelGlycoaminos = new List<int>();

            // A parent panel of 26 pixels or less counts as minimized; parentPanel_Resize applies
            // the same threshold.
            isMinimizeMode = parentPanel.Height <= 26;
            minimizeButton = new Button();
            DoButtonSettings(minimizeButton, 0, 0, isMinimizeMode ? GraphViewSettings.BUTTON_MINIMIZE : GraphViewSettings.BUTTON_NOT_MINIMIZE, graphView);
            minimizeButton.Click += new EventHandler(minimizeButton_Click);
            parentPanel.Controls.Add(minimizeButton);

            upButton = new Button();
            DoButtonSettings(upButton, buttonWidth * 4, 0, GraphViewSettings.BUTTON_UP, graphView);
            upButton.Click += new EventHandler(upButton_Click);
            parentPanel.Controls.Add(upButton);

            downButton = new Button();
            DoButtonSettings(downButton, buttonWidth * 7, 0, GraphViewSettings.BUTTON_DOWN, graphView);
            downButton.Click += new EventHandler(downButton_Click);
            parentPanel.Controls.Add(downButton);

            defaultButton = new Button();
            DoButtonSettings(defaultButton, buttonWidth * 12, 0, GraphViewSettings.BUTTON_DEFAULT, graphView);
            defaultButton.Click += new EventHandler(defaultButton_Click);
            parentPanel.Controls.Add(defaultButton);

            assignButton = new Button();
            DoButtonSettings(assignButton, buttonWidth * 20, 0, GraphViewSettings.BUTTON_ASSIGN, graphView);
            assignButton.Click += new EventHandler(assignButton_Click);
            parentPanel.Controls.Add(assignButton);

            // The popup box and the choice dialog are added to the parent panel hidden, ahead of
            // the base panel; their Visible flag is switched by the handlers.
            CreatePopupMenu();
            CreateDialogSelectAssign();

            basePanel = new Panel();
            // The base panel takes the parent's width and its height less buttonHeight, leaving
            // room for the button row.
            DoPanelSettings(basePanel, parentPanel.Width, parentPanel.Height - buttonHeight);
            parentPanel.Controls.Add(basePanel);

            pictBox = new PictureBox();
            DoPictureBoxSettings(pictBox);
            basePanel.Controls.Add(pictBox);
            pictBox.MouseMove += new MouseEventHandler(pb_MouseMove);
            pictBox.MouseDown += new MouseEventHandler(pb_MouseDown);
            pictBox.MouseUp += new MouseEventHandler(pb_MouseUp);
            pictBox.KeyUp += new KeyEventHandler(OnKeyUp);

            // On every resize the picture box is resized, the minimize state is recomputed and the
            // plot redrawn.
            parentPanel.Resize += new System.EventHandler(this.parentPanel_Resize);

            // Null until SetData finds annotations for a selected scan; the painters test for null
            // before drawing.
            assigneds = null;
            arSelectedAssign = new Dictionary<int, List<List<Point>>>();
            arDelGlycoaminos = new Dictionary<int, List<List<Point>>>();
        }

        /// <summary>
        /// Set true after a drag zoom in pb_MouseUp and back to false by defaultButton_Click.
        /// </summary>
        bool IsResizing = false;

        /// <summary>
        /// スキャン番号ごとのピーク一覧を返す。
        /// </summary>
        /// <returns></returns>
        private List<PeakDistance> getListPeakNumByScanNum(int num)
        {
            List<PeakDistance> ret = null;
            if (!arListPeakNum.ContainsKey(num))
            {
                ret = new List<PeakDistance>();
                arListPeakNum[num] = ret;
            }
            ret = arListPeakNum[num];
            return ret;
        }

        /// <summary>
        /// 糖が削除された座標を返す プロパティからゲット
        /// 
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private List<List<Point>> getDelGlycoaminosByScanNum(int num)
        {
            List<List<Point>> ret = null;

            if (!arDelGlycoaminos.ContainsKey(num))
            {
                ret = new List<List<Point>>();
                ret.Add(new List<Point>());//0番目に元の開始X座標を格納
                ret.Add(new List<Point>());//1番目に元の終点X座標を格納

                arDelGlycoaminos[num] = ret;
            }
            ret = arDelGlycoaminos[num];
            return ret;
        }

        /// <summary>
        /// 選択された糖の座標を返す スキャンごとに選択されていた糖を保持しています。
        /// 
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private List<List<Point>> getSelectAssignListByScanNum(int num)
        {
            List<List<Point>> ret = null;

            if (!arSelectedAssign.ContainsKey(num))
            {
                ret = new List<List<Point>>();
                ret.Add(new List<Point>());//0番目に開始点が格納されることになっている（始点）
                ret.Add(new List<Point>());//1番目に終了点が格納されることになっている　（終点）

                arSelectedAssign[num] = ret;
            }
            ret = arSelectedAssign[num];
            return ret;
        }

        /// <summary>
        /// 選択された糖の座標を削除する スキャンごとに選択していた糖を保持しています。
        /// 
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private void removeSelectAssignListByScanNum(int num)
        {
            if (arSelectedAssign.ContainsKey(num))
            {
                arSelectedAssign.Remove(num);
            }
        }


        /// <summary>
        /// Rebuilds every drawable list from msCoords and the selected scan's Result. Its order
        /// matters: the saved ranges are applied before msCoords.init, and the getters read only
        /// after init. Automatic arrows deleted earlier are nulled in place so indexes stay
        /// aligned; the manual and fixed annotations are then rebuilt; finally, automatic arrows
        /// that repeat an earlier arrow, match a deleted entry in result.Dels, or match a fixed
        /// annotation are nulled. DrawAll and DrawAllForPS call it first, and pb_MouseUp calls it
        /// directly before Draw.
        /// </summary>
        private void SetData()
        {
            msCoords.DotSize = GetCoordsSize();

            // The tree level decides which saved status slot holds this graph's zoom; SaveXYCoords
            // and defaultButton_Click use the same slot selection.
            int iLevel = graphView.TreeNodeLevel;
            int iLevel2Idx = graphView.IndexOfTreeNodeLevel2;
            int iIdOneGraph = MsOneGraph.IdOneGraph;
            Range xr = null;
            Range yr = null;
            Range xu = null;
            Range yu = null;
            // This local shadows the field of the same name; the field is updated only when the
            // saved ranges are applied below.
            int intensityLevel = 0;


            // With no graph selected the ranges stay null, so the saved status is skipped and
            // msCoords keeps its current ranges.
            if (iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.GraphNotSelect)
            {
            }
            else if (iLevel == 0 || iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.MsOneGraphSelect)
            {
                // Level 0 and the one-graph level share GraphStatusL1, indexed by this graph's
                // IdOneGraph.
                xr = graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].XR;
                yr = graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].YR;
                xu = graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].XU;
                yu = graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].YU;
                intensityLevel = graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].IntensityLevel;

            }
            else if (iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.MsNGraphSelect)
            {
                // The n-graph level keeps one status array per level-2 tree index, each indexed by
                // graph id.
                xr = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].XR;
                yr = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].YR;
                xu = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].XU;
                yu = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].YU;
                intensityLevel = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].IntensityLevel;

            }

            //中央領域>>左右クリック,前後移動、初期化以外の場合
            if (xr != null && yr != null && xu != null && yu != null && isUpDown == false && graphView.IsChangeFocus == false)
            {

                msCoords.XR = xr;
                msCoords.YR = yr;
                msCoords.XU = xu;
                msCoords.YU = yu;
                this.intensityLevel = intensityLevel;
            }



            // init must follow the range assignment and precede every getter below, which read the
            // state it prepares.
            msCoords.init();


            // Stick values come from msCoords in plot coordinates and are turned into pixels
            // through FromCoords; colors and polarities stay index-aligned with them.
            values = GetFromCoords(msCoords.GetInDotValues());
            colors = msCoords.GetInDotColors();

            polarities = msCoords.GetInDotPolarities();
            // Difference labels are used only while difference mode is on and a representative
            // peak index was found; otherwise the normal labels are requested.
            if (isUseDifferent && diffRepresentativeID != -1)
                labels = GetFromCoords(msCoords.GetDiffLabels(diffRepresentativeID));
            else
                labels = GetFromCoords(msCoords.GetLabels(0, true));
            xScales = GetFromCoords(msCoords.GetXScales());
            xScaleTexts = GetFromCoords(msCoords.GetXScaleTexts());
            yScales = GetFromCoords(msCoords.GetYScales());
            yScaleTexts = GetFromCoords(msCoords.GetYScaleTexts());

            // GetMonosaccharidesFromCoords keeps null entries as nulls, so glycoaminos keeps the
            // index positions of the coordinate list until DrawAll strips the nulls.
            glycoaminos = GetMonosaccharidesFromCoords(msCoords.GetInDotMonosaccharides());

            List<List<Point>> tempDelGlycoaminos;
            // With a scan selected, the deleted-arrow fields are re-aliased to that scan's stored
            // lists; with none selected they keep whatever lists they last pointed to.
            if (MsOneGraph.SelectedScan != null)
            {
                tempDelGlycoaminos = getDelGlycoaminosByScanNum(MsOneGraph.SelectedScan.Num);
                pDelGlycoaminosSrc = tempDelGlycoaminos[0];
                pDelGlycoaminosDst = tempDelGlycoaminos[1];
            }

            // Each deleted start/end pair nulls the first automatic arrow with the same pixel
            // start and end. For example, a deletion recorded at (120,200)-(180,200) hides an
            // arrow drawn between those two points, and the break stops one deletion from hiding a
            // second identical arrow.
            if (pDelGlycoaminosSrc != null && glycoaminos != null)
            {
                //追加注釈が削除対象の場合、この追加注釈を表示しない
                for (int intDelCount = 0; intDelCount < pDelGlycoaminosSrc.Count; intDelCount++)
                {
                    for (int j = 0; j < glycoaminos.Count; j++)
                    {
                        if (glycoaminos[j] == null)
                        {
                            continue;
                        }
                        if (pDelGlycoaminosSrc[intDelCount] == glycoaminos[j].Src && pDelGlycoaminosDst[intDelCount] == glycoaminos[j].Dst)
                        {
                            glycoaminos[j] = null;
                            break;
                        }
                    }
                }
            }


            // assigneds is rebuilt from nothing on each call, so an edit to the Result shows on
            // the next draw without any other bookkeeping.
            assigneds = null;

            if (MsOneGraph.SelectedScan != null)
            {
                Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                // Entries are gathered as manual monosaccharides, then manual amino acids, then
                // plain peak distances. SetSelectAssigned, btnDel_Click, btnFix_Click and OnKeyUp
                // build their lists in the same order.
                List<PeakDistance> listDistances = new List<PeakDistance>();

                //手動追加単糖
                if (result.ManualAdditions != null)
                {
                    foreach (Monosaccharide manual in result.ManualAdditions)
                    {
                        listDistances.Add(manual);
                    }
                }

                //手動追加アミノ酸
                if (result.ManualAminoAcidAdditions != null)
                {
                    foreach (AminoAcid manual in result.ManualAminoAcidAdditions)
                    {
                        listDistances.Add(manual);
                    }
                }


                if (result.PeakDistances != null)
                {
                    foreach (PeakDistance peakDistance in result.PeakDistances)
                    {
                        listDistances.Add(peakDistance);
                    }
                }


                if (listDistances.Count > 0)
                {
                    // An empty list leaves assigneds null rather than empty, and the painters skip
                    // it.
                    assigneds = GetMonosaccharidesFromCoords(msCoords.GetInDotAssigneds(listDistances));

                }
                else
                {
                    assigneds = null;
                }



            }

            #region 固定された注釈即ち、Fix注釈を表12/8

            // Fixed annotations are rebuilt from every Fix entry of the scan; within each entry
            // the order is monosaccharides, amino acids, then peak distances.
            assignedsFix = null;
            if (MsOneGraph.SelectedScan != null)
            {
                Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                List<PeakDistance> listDistances = new List<PeakDistance>();

                if (result.Fixs != null && result.Fixs.Count > 0)
                {

                    //固定された注釈、元データ
                    for (int j = 0; j < result.Fixs.Count; j++)
                    {
                        //手動追加単糖
                        if (result.Fixs[j].Monosaccharides != null)
                        {
                            foreach (Monosaccharide manual in result.Fixs[j].Monosaccharides)
                            {
                                listDistances.Add(manual);
                            }
                        }

                        //手動追加アミノ酸
                        if (result.Fixs[j].AminoAcids != null)
                        {
                            foreach (AminoAcid manual in result.Fixs[j].AminoAcids)
                            {
                                listDistances.Add(manual);
                            }
                        }


                        if (result.Fixs[j].PeakDistances != null)
                        {
                            foreach (PeakDistance peakDistance in result.Fixs[j].PeakDistances)
                            {
                                listDistances.Add(peakDistance);
                            }
                        }
                    }



                    // intLineY only moves down here, to 5 below the lowest stored LineY. For
                    // example, starting at 115 with fixed levels 110 and 105: 110-5 = 105 < 115
                    // sets 105, then 105-5 = 100 < 105 sets 100, so the next fixed row goes under
                    // the existing ones.
                    for (int j = 0; j < listDistances.Count; j++)
                    {
                        if (listDistances[j].LineY - 5 < intLineY)
                            intLineY = (int)listDistances[j].LineY - 5;
                    }
                }
                else
                {

                    // A scan without Fix entries starts its fixed rows again at 115.
                    intLineY = 115;
                }
                if (listDistances.Count > 0)
                {
                    //行数算出結果は、固定された注釈Ｆｉｘ再修正データの位置(年のため不要、元のデータの位置だけを取得)値を修正するため
                    List<PeakDistance> lstPeak = getListPeakNumByScanNum(this.MsOneGraph.SelectedScan.Num);

                    if (lstPeak.Count > 0)
                    {
                        // The two lists are paired from their ends. For example, 3 saved records
                        // and 5 fixed annotations give listDistances[4] ← lstPeak[2], [3] ← [1]
                        // and [2] ← [0]; listDistances[0] and [1] keep their own Temp values.
                        for (int i = lstPeak.Count - 1, j = listDistances.Count - 1; i >= 0 && j >= 0; i--, j--)
                        {

                            listDistances[j].SrcPeakNumTemp = lstPeak[i].SrcPeakNumTemp;
                            listDistances[j].DstPeakNumTemp = lstPeak[i].DstPeakNumTemp;

                        }
                    }
                    assignedsFix = GetMonosaccharidesFromCoords(msCoords.GetInDotAssigneds(listDistances));
                }
                else
                {
                    assignedsFix = null;
                }

            }

            #endregion 固定された注釈

            //追加注釈の表示条件判断
            List<int> intDelLastMatch = new List<int>();

            if (glycoaminos != null && MsOneGraph.SelectedScan != null)
            {
                Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                for (int i = 0; i < glycoaminos.Count; i++)
                {
                    if (glycoaminos[i] == null)
                    {
                        continue;
                    }

                    #region 重複判定1
                    foreach (int j in intDelLastMatch)
                    {
                        //最後に重複した注釈を削除
                        if (glycoaminos[i].Assign.SrcPeakNum == glycoaminos[j].Assign.SrcPeakNum &&
                            glycoaminos[i].Assign.DstPeakNum == glycoaminos[j].Assign.DstPeakNum &&
                            glycoaminos[i].Name.Equals(glycoaminos[j].Name))
                        {
                            glycoaminos[i] = null;
                            break;

                        }
                    } 
                    #endregion

                    #region 重複判定2
                    //auto
                    if (glycoaminos[i] != null)
                    {
                        foreach (StringPoints autoId in result.Dels)
                        {
                            if (glycoaminos[i].Assign.SrcPeakNum == autoId.Assign.SrcPeakNum &&
                                glycoaminos[i].Assign.DstPeakNum == autoId.Assign.DstPeakNum &&
                                glycoaminos[i].Name.Equals(autoId.Name))
                            {
                                glycoaminos[i] = null;
                                break;
                            }
                        }
                    }
                    #endregion
                    #region 重複判定４
                    #region 固定再修正

                    //12/7 固定再修正
                    if (glycoaminos[i] != null && assignedsFix != null)
                    {
                        foreach (StringPoints fix in assignedsFix)
                        {
                            string strLevel = fix.Name;
                            //12/7
                            int intIndexof2 = strLevel.IndexOf(":");
                            if (intIndexof2 >= 0)
                            {
                                // When ':' is the last character the name is left whole, so "A:"
                                // is compared as "A:".
                                if (intIndexof2 + 1 < fix.Name.Length)
                                {

                                    strLevel = strLevel.Substring(intIndexof2 + 1);
                                }
                            }
                            if (glycoaminos[i].Assign.SrcPeakNum == fix.Assign.SrcPeakNum + 1 &&
                                glycoaminos[i].Assign.DstPeakNum == fix.Assign.DstPeakNum + 1 &&
                                glycoaminos[i].Name.Equals(strLevel))
                            {

                                glycoaminos[i] = null;

                                break;
                            }
                        }
                    }
                    #endregion

                    #endregion
                    // Only arrows that survived every test are remembered as the reference for
                    // later duplicates.
                    if (glycoaminos[i] != null)
                        intDelLastMatch.Add(i);

                }
            }

        }

        /// <summary>
        /// Only the two point lists are emptied; the peak-number and level lists keep their
        /// entries.
        /// </summary>
        internal void ClearSelectAssign()
        {
            if (pSelectAssignSrc != null)
            {
                pSelectAssignSrc.Clear();
            }
            if (pSelectAssignDst != null)
            {
                pSelectAssignDst.Clear();
            }

            return;
        }
        /// <summary>
        /// The new bitmap is put into the picture box before the previous one is disposed, so the
        /// box never shows a disposed image.
        /// </summary>
        internal void Draw()
        {
            Bitmap old = bitmapBase;
            bitmapBase = DrawAll();
            pictBox.Image = bitmapBase;
            if (old != null)
                old.Dispose();
        }



        /// <summary>
        /// Paints the full plot into a new bitmap of the picture box size, after SetData has
        /// refreshed the data. Layers are drawn in order: focus frame, plot frame, axis labels,
        /// ticks and tick texts, information block, sticks, peak labels, automatic arrows, manual
        /// arrows, selection circles, and fixed arrows; later layers cover earlier ones. The font,
        /// pen and string format set before each layer carry into the helpers called after them.
        /// </summary>
        private Bitmap DrawAll()
        {
            SetData();

            Bitmap bmp = new Bitmap(pictBox.Width, pictBox.Height);
            Graphics g = Graphics.FromImage(bmp);

            g.Clear(Color.White);
            if (isFocus)
            {
                // The focused panel takes keyboard focus; its red frame reaches 38 pixels above
                // the plot top and 26 pixels beyond the right and bottom edges.
                pictBox.Focus();
                SetPen(Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                DrawRectangle(g, new Point(0, graphView.GetSettings().GetTop() - 38), new Point(graphView.GetSettings().GetLeft() + msCoords.DotSize.Width + 26, graphView.GetSettings().GetTop() + msCoords.DotSize.Height + 26));
            }

            SetPen(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);

            // The four corners of the plot frame: left/top from the settings, extended by the dot
            // size of msCoords.
            Point p1 = new Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop());
            Point p2 = new Point(graphView.GetSettings().GetLeft() + msCoords.DotSize.Width, graphView.GetSettings().GetTop());
            Point p3 = new Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop() + msCoords.DotSize.Height);
            Point p4 = new Point(graphView.GetSettings().GetLeft() + msCoords.DotSize.Width, graphView.GetSettings().GetTop() + msCoords.DotSize.Height);

            DrawLine(g, p1, p2);
            DrawLine(g, p2, p4);
            DrawLine(g, p4, p3);
            DrawLine(g, p3, p1);

            SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), Brushes.Black);
            if (xLabel != null)
            {
                SetStringFormat(0, 1);
                DrawText(g, xLabel, new Point(pictBox.Width / 2, pictBox.Height));
            }
            if (yLabel != null)
            {
                SetStringFormat(0, -1);
                // The y label is drawn rotated by -90 degrees at the vertical middle of the left
                // edge.
                DrawText(g, yLabel, new Point(0, pictBox.Height / 2), -90);
            }



            // Minor ticks are 0.6 of the tick size; the x ticks that carry text get a full-length
            // tick with the text placed one tick length below.
            if (xScales != null)
            {
                for (int i = 0; i < xScales.Count; i++)
                {
                    Point p;
                    p = xScales[i];
                    Point p1Scale = new Point(p.X, p.Y + (int)(graphView.GetSettings().GetTickSize() * 0.6));
                    DrawLine(g, p, p1Scale);
                }
            }
            SetStringFormat(0, -1);
            if (xScaleTexts != null)
            {
                for (int i = 0; i < xScaleTexts.Count; i++)
                {
                    StringPoint sp;
                    sp = xScaleTexts[i];
                    Point p1Scale = new Point(sp.P.X, sp.P.Y + graphView.GetSettings().GetTickSize());
                    DrawText(g, sp.T, p1Scale);
                    Point p1st = new Point(sp.P.X, sp.P.Y);
                    Point p2Scale = new Point(p1st.X, p1st.Y + graphView.GetSettings().GetTickSize());
                    DrawLine(g, p1st, p2Scale);
                }
            }
            if (yScales != null)
            {
                for (int i = 0; i < yScales.Count; i++)
                {
                    Point p;
                    p = yScales[i];
                    Point p1Scale = new Point(p.X - (int)(graphView.GetSettings().GetTickSize() * 0.6), p.Y);
                    DrawLine(g, p, p1Scale);
                }
            }
            SetStringFormat(1, 0);
            if (yScaleTexts != null)
            {
                for (int i = 0; i < yScaleTexts.Count; i++)
                {
                    StringPoint sp;
                    sp = yScaleTexts[i];
                    // Y tick texts sit one tick length left of the frame, with the right-aligned
                    // format set just above.
                    Point p1Scale = new Point(sp.P.X - graphView.GetSettings().GetTickSize(), sp.P.Y);
                    DrawText(g, sp.T, p1Scale);
                    Point p1st = new Point(sp.P.X, sp.P.Y);
                    Point p2Scale = new Point(p1st.X - graphView.GetSettings().GetTickSize(), p1st.Y);
                    DrawLine(g, p1st, p2Scale);
                }
            }

            SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), Brushes.Black);
            SetStringFormat(-1, -1);

            // The information lines form a right-aligned block: the widest line is measured first,
            // and every line starts at picture width minus that width minus the right margin. For
            // example, a widest line of 120 in an 800 wide box with a 40 margin starts all lines
            // at x = 640, spaced by the font size from y = 10.
            if (informations != null)
            {
                int intHeight = 0;
                float intWidth = 0;
                for (int i = 0; i < informations.Count; i++)
                {
                    var stringSize = g.MeasureString(informations[i], font);
                    //右端
                    if (intWidth < stringSize.Width)
                        intWidth = stringSize.Width;
                }
                for (int i = 0; i < informations.Count; i++)
                {
                    DrawText(g, informations[i], new Point(pictBox.Width - (int)intWidth - graphView.GetSettings().GetRight(), 10 + intHeight), true);
                    intHeight += graphView.GetSettings().GetFontSize();
                }
            }

            // Each value is drawn as a vertical stick from its point down to the frame bottom,
            // both ends clamped into the frame; colors must hold at least as many entries as
            // values.
            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    SetPen(colors[i], 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    Point pp0 = SetInFrame(values[i]);
                    Point pp1 = SetInFrame(new Point(pp0.X, graphView.GetSettings().GetTop() + msCoords.DotSize.Height));

                    DrawLine(g, pp0, pp1);
                }
            }
            SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), Brushes.Gray);
            SetStringFormat(0, 1);

            if (labels != null)
            {
                for (int i = 0; i < labels.Count; i++)
                {
                    StringPoint sp = labels[i];
                    DrawText(g, sp.T, sp.P);
                }
            }


            // Null placeholders are removed here, and i is stepped back after each RemoveAt so the
            // element that moved into slot i is also checked. From here on, glycoaminos no longer
            // lines up with the coordinate list.
            if (glycoaminos != null)
            {
                for (int i = 0; i < glycoaminos.Count; i++)
                {
                    if (glycoaminos[i] == null)
                    {
                        glycoaminos.RemoveAt(i);
                        i--;
                    }
                }
            }

            if (glycoaminos != null)
            {
                // With a scan selected, automatic arrows are packed into rows 13 pixels apart. The
                // first arrow with a non-zero Src.Y fixes the base row, and each change of Src.Y
                // moves down one row. For example, Src.Y values 200, 200, 180 become 200, 200,
                // 213. Src, Dst and P are rewritten, so selection matching later compares against
                // these packed positions.
                if (MsOneGraph.SelectedScan != null)
                {
                    #region Level
                    Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                    int intMinResult = result.ResultTop;
                    int intSrcOld = 0;
                    int intGroup = -1;
                    // Only arrows whose Level reaches the chained level derived from the scan's
                    // ResultTop are drawn; lower levels are skipped.
                    int intChainedLevel = DataSelector.GetNumOfIdentifiedChainedLevel(intMinResult);
                    int intOld = 0;
                    int intCount = 0;
                    for (int i = 0; i < glycoaminos.Count; i++)
                    {
                        if (glycoaminos[i] == null)
                            continue;
                        if (intSrcOld == 0)
                        {
                            intSrcOld = glycoaminos[i].Src.Y;
                            intOld = intSrcOld;
                        }

                        if (glycoaminos[i].Src.Y == intSrcOld)
                        {
                        }
                        else
                        {
                            intSrcOld = glycoaminos[i].Src.Y;
                            intCount++;

                        }
                        glycoaminos[i].Src = new Point(glycoaminos[i].Src.X, intOld + intCount * 13);
                        glycoaminos[i].Dst = new Point(glycoaminos[i].Dst.X, glycoaminos[i].Src.Y);
                        glycoaminos[i].P = new Point(glycoaminos[i].P.X, glycoaminos[i].Src.Y);
                        if (glycoaminos[i].Level >= intChainedLevel)
                        {
                            SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), new SolidBrush(Color.FromArgb(255, glycoaminos[i].Col)));
                            if (IsInFrame(glycoaminos[i].P))
                            {
                                Point point = glycoaminos[i].P;
                                // The name is drawn one pixel below its point.
                                point.Y += 1;
                                DrawText(g, glycoaminos[i].Name, point);
                            }
                            SetPen(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                            DrawArrow(g, glycoaminos[i].Src, glycoaminos[i].Dst);
                        }
                    }
                    #endregion
                }
                else
                {
                    // Without a selected scan, every automatic arrow is drawn at its computed
                    // position, with no row packing and no level filter.
                    for (int i = 0; i < glycoaminos.Count; i++)
                    {
                        if (glycoaminos[i] == null)
                            continue;
                        SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), new SolidBrush(Color.FromArgb(255, glycoaminos[i].Col)));
                        DrawText(g, glycoaminos[i].Name, glycoaminos[i].P);
                        SetPen(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                        DrawArrow(g, glycoaminos[i].Src, glycoaminos[i].Dst);
                    }
                }
            }
            // Manual and peak-distance arrows are drawn only when an analysis with a configuration
            // is loaded. The endpoints are swapped when needed so the arrow always runs from the
            // smaller X to the larger X.
            if (assigneds != null && graphView.Analysis != null && graphView.Analysis.Config != null)
            {
                for (int i = 0; i < assigneds.Count; i++)
                {
                    SetStringFormat(-1, 1);
                    SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), new SolidBrush(Color.FromArgb(255, assigneds[i].Col)));
                    if (IsInFrame(assigneds[i].P))
                    {
                        DrawText(g, assigneds[i].Name, assigneds[i].P);
                    }
                    Point pS = new Point();
                    Point pE = new Point();
                    if (assigneds[i].Dst.X < assigneds[i].Src.X)
                    {
                        pS = assigneds[i].Dst;
                        pE = assigneds[i].Src;

                    }
                    else
                    {
                        pS = assigneds[i].Src;
                        pE = assigneds[i].Dst;
                    }
                    SetPen(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    DrawArrow(g, pS, pE);
                }
            }

            #region SetSelectAssigned矢印の選択
            // A selected pair gets circles at both ends only when it still matches a drawn arrow:
            // first an automatic arrow at or above the chained level, otherwise a manual arrow. A
            // selection that no longer matches anything after a redraw is not circled.
            if (pSelectAssignSrc != null && pSelectAssignDst != null && MsOneGraph.SelectedScan != null)
            {
                Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);

                int minResult = result.ResultTop;
                int intChainedLevel = DataSelector.GetNumOfIdentifiedChainedLevel(minResult);
                for (int intCount = 0; intCount < pSelectAssignSrc.Count; intCount++)
                {
                    bool boolIsFlag = false;
                    foreach (StringPoints idGlycoaminos in glycoaminos)
                    {
                        if (idGlycoaminos.Src.X == pSelectAssignSrc[intCount].X
                        && idGlycoaminos.Src.Y == pSelectAssignSrc[intCount].Y
                        && idGlycoaminos.Dst.X == pSelectAssignDst[intCount].X
                        && idGlycoaminos.Dst.Y == pSelectAssignDst[intCount].Y)
                        {
                            if (idGlycoaminos.Level >= intChainedLevel)
                            {
                                boolIsFlag = true;
                                DrawCircle(g, pSelectAssignSrc[intCount]);
                                DrawCircle(g, pSelectAssignDst[intCount]);
                            }
                            break;
                        }
                    }
                    if (!boolIsFlag)
                        if (assigneds != null)
                        {
                            foreach (StringPoints assignAssigneds in assigneds)
                            {
                                if (assignAssigneds.Src.X == pSelectAssignSrc[intCount].X
                                 && assignAssigneds.Src.Y == pSelectAssignSrc[intCount].Y
                                 && assignAssigneds.Dst.X == pSelectAssignDst[intCount].X
                                 && assignAssigneds.Dst.Y == pSelectAssignDst[intCount].Y)
                                {
                                    boolIsFlag = true;
                                    DrawCircle(g, pSelectAssignSrc[intCount]);
                                    DrawCircle(g, pSelectAssignDst[intCount]);
                                    break;
                                }
                            }
                        }
                }

            }
            #endregion

            #region 固定された注釈即ち、Fix注釈を表示12/7
            // Fixed arrows are packed into rows with the same 13-pixel scheme as the automatic
            // ones, starting from the first non-zero Src.Y.
            if (assignedsFix != null)
            {
                int intCurY = 0;
                int intCurSuccY = 0;
                int intCurSuccCount = 0;
                #region 再計算

                for (int j = 0; j < assignedsFix.Count; j++)
                {



                    if (intCurY == 0)
                    {
                        intCurY = assignedsFix[j].Src.Y;
                        intCurSuccY = intCurY;
                    }

                    if (assignedsFix[j].Src.Y == intCurY)
                    {
                    }
                    else
                    {
                        intCurY = assignedsFix[j].Src.Y;
                        intCurSuccCount++;

                    }

                    assignedsFix[j].Src = new Point(assignedsFix[j].Src.X, intCurSuccY + intCurSuccCount * 13);
                    assignedsFix[j].Dst = new Point(assignedsFix[j].Dst.X, assignedsFix[j].Src.Y);
                    assignedsFix[j].P = new Point(assignedsFix[j].P.X, assignedsFix[j].Src.Y);


                    SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), new SolidBrush(Color.FromArgb(255, assignedsFix[j].Col)));
                    //12/7
                    string[] strFix = assignedsFix[j].Name.Split(':');
                    string strFixLevelText = string.Empty;
                    if (strFix.Length > 1)
                        strFixLevelText = strFix[1].Trim();
                    else
                        strFixLevelText = assignedsFix[j].Name.Trim();
                    SizeF stringSize = g.MeasureString(strFixLevelText, font);

                    // With manual arrows present, the text is centred on the arrow by subtracting
                    // its measured width; otherwise it starts at the midpoint. For example, ends
                    // at x 100 and 200 with a text 30 wide give x = 135 in the first case and 150
                    // in the second.
                    int intLeft = 0;
                    if (assigneds != null && assigneds.Count > 0)
                        intLeft = (int)((assignedsFix[j].Src.X + assignedsFix[j].Dst.X - stringSize.Width) / 2);
                    else
                        intLeft = (assignedsFix[j].Src.X + assignedsFix[j].Dst.X) / 2;
                    Point strPoint = new Point(intLeft, assignedsFix[j].Src.Y + 1);
                    if (IsInFrame(strPoint))
                    {
                        DrawText(g, strFixLevelText, strPoint, true);
                    }

                    Point pS = new Point();
                    Point pE = new Point();
                    if (assignedsFix[j].Dst.X < assignedsFix[j].Src.X)
                    {
                        pS = assignedsFix[j].Dst;
                        pE = assignedsFix[j].Src;

                    }
                    else
                    {
                        pS = assignedsFix[j].Src;
                        pE = assignedsFix[j].Dst;
                    }
                    SetPen(graphView.UserDefaultConfig.IdentifiedPeaks.FixColor, 1, System.Drawing.Drawing2D.DashStyle.Solid);

                    DrawArrow(g, pS, pE);

                }
                #endregion 再計算

            }
            #endregion 固定された注釈

            // The Graphics object is released here; the bitmap is returned to Draw, which keeps it
            // in bitmapBase.
            g.Dispose();

            return bmp;
        }

        /// <summary>
        /// Sends the same plot to a PostscriptBuilder after its own SetData. It differs from
        /// DrawAll in these ways: the y label turns +90, the information block is not measured, so
        /// it starts at width minus the right margin; labels are drawn through setAlpha gray, then
        /// reset to black; automatic and fixed arrows keep their computed rows instead of being
        /// packed; and every selected pair is circled without matching. Fixed texts sit at the
        /// plain midpoint.
        /// </summary>
        internal void DrawAllForPS(PostscriptBuilder psb)
        {
            SetData();

            // The frame limits are handed to the builder as the left margin and the picture width
            // minus the right margin.
            psb.setFramePoints(graphView.GetSettings().GetLeft(), GetPictureBoxSize().Width - graphView.GetSettings().GetRight());

            if (isFocus)
            {
                psb.SetPen(Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                psb.DrawRectangle(new Point(0, graphView.GetSettings().GetTop() - 38), new Point(graphView.GetSettings().GetLeft() + msCoords.DotSize.Width + 26, graphView.GetSettings().GetTop() + msCoords.DotSize.Height + 26));
            }

            psb.SetPen(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);

            Point p1 = new Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop());
            Point p2 = new Point(graphView.GetSettings().GetLeft() + msCoords.DotSize.Width, graphView.GetSettings().GetTop());
            Point p3 = new Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop() + msCoords.DotSize.Height);
            Point p4 = new Point(graphView.GetSettings().GetLeft() + msCoords.DotSize.Width, graphView.GetSettings().GetTop() + msCoords.DotSize.Height);

            psb.DrawLine(p1, p2);
            psb.DrawLine(p2, p4);
            psb.DrawLine(p4, p3);
            psb.DrawLine(p3, p1);

            if (xLabel != null)
            {
                psb.SetStringFormat(0, 1);

                psb.DrawText(xLabel, new Point(pictBox.Width / 2, pictBox.Height));
            }
            if (yLabel != null)
            {
                psb.SetStringFormat(0, -1);
                psb.DrawText(yLabel, new Point(0, pictBox.Height / 2), 90);
            }

            if (xScales != null)
            {
                for (int i = 0; i < xScales.Count; i++)
                {
                    Point p;
                    p = xScales[i];
                    Point p1Scale = new Point(p.X, p.Y + (int)(graphView.GetSettings().GetTickSize() * 0.6));
                    psb.DrawLine(p, p1Scale);
                }
            }
            psb.SetStringFormat(0, -1);
            if (xScaleTexts != null)
            {
                for (int i = 0; i < xScaleTexts.Count; i++)
                {
                    StringPoint sp;
                    sp = xScaleTexts[i];
                    Point p1Scale = new Point(sp.P.X, sp.P.Y + graphView.GetSettings().GetTickSize());
                    psb.DrawText(sp.T, p1Scale);
                    Point p1st = new Point(sp.P.X, sp.P.Y);
                    Point p2Scale = new Point(p1st.X, p1st.Y + graphView.GetSettings().GetTickSize());
                    psb.DrawLine(p1st, p2Scale);
                }
            }
            if (yScales != null)
            {
                for (int i = 0; i < yScales.Count; i++)
                {
                    Point p;
                    p = yScales[i];
                    Point p1Scale = new Point(p.X - (int)(graphView.GetSettings().GetTickSize() * 0.6), p.Y);
                    psb.DrawLine(p, p1Scale);
                }
            }
            // The y tick texts here use format (-1, 0), whereas DrawAll uses (1, 0).
            psb.SetStringFormat(-1, 0);
            if (yScaleTexts != null)
            {
                for (int i = 0; i < yScaleTexts.Count; i++)
                {
                    StringPoint sp;
                    sp = yScaleTexts[i];
                    Point p1Scale = new Point(sp.P.X - graphView.GetSettings().GetTickSize(), sp.P.Y);
                    psb.DrawText(sp.T, p1Scale);
                    Point p1st = new Point(sp.P.X, sp.P.Y);
                    Point p2Scale = new Point(p1st.X - graphView.GetSettings().GetTickSize(), p1st.Y);
                    psb.DrawLine(p1st, p2Scale);
                }
            }

            psb.SetStringFormat(-1, -1);

            if (informations != null)
            {
                int intHeight = 0;
                float intWidth = 0;
                for (int i = 0; i < informations.Count; i++)
                {
                    // intWidth stays 0 in this loop, so each line begins at picture width minus
                    // the right margin.
                    psb.DrawText(informations[i], new Point(pictBox.Width - (int)intWidth - graphView.GetSettings().GetRight(), 10 + intHeight));
                    intHeight += graphView.GetSettings().GetFontSize();
                }
            }

            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {
                    psb.SetPen(colors[i], 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    Point pp0 = SetInFrame(values[i]);
                    Point pp1 = SetInFrame(new Point(pp0.X, graphView.GetSettings().GetTop() + msCoords.DotSize.Height));

                    psb.DrawLine(pp0, pp1);
                }
            }

            psb.SetStringFormat(0, 1);

            if (labels != null)
            {
                // Gray is set through setAlpha for the labels and switched back to black so later
                // text is not drawn gray.
                psb.setAlpha(System.Drawing.Color.Gray);
                for (int i = 0; i < labels.Count; i++)
                {
                    StringPoint sp = labels[i];
                    psb.DrawText(sp.T, sp.P);
                }
                psb.setAlpha(System.Drawing.Color.Black);
            }

            // Nulls are stripped the same way as in DrawAll, stepping i back after each removal.
            if (glycoaminos != null)
            {
                for (int i = 0; i < glycoaminos.Count; i++)
                {
                    if (glycoaminos[i] == null)
                    {
                        glycoaminos.RemoveAt(i);
                        i--;
                    }
                }
            }

            if (glycoaminos != null)
            {
                if (MsOneGraph.SelectedScan != null)
                {
                    #region Level
                    Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                    int intMinResult = result.ResultTop;
                    int intSrcOld = 0;
                    int intGroup = -1;
                    int intChainedLevel = DataSelector.GetNumOfIdentifiedChainedLevel(intMinResult);
                    for (int i = 0; i < glycoaminos.Count; i++)
                    {
                        if (glycoaminos[i] == null)
                        {
                            continue;
                        }
                        if (glycoaminos[i].Level >= intChainedLevel)
                        {
                            psb.SetPen(glycoaminos[i].Col, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                            if (IsInFrame(glycoaminos[i].P))
                            {
                                psb.DrawText(glycoaminos[i].Name, glycoaminos[i].P);
                            }
                            psb.SetPen(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                            psb.DrawArrow(glycoaminos[i].Src, glycoaminos[i].Dst);
                        }

                    }
                    #endregion
                }
                else
                {
                    for (int i = 0; i < glycoaminos.Count; i++)
                    {
                        if (glycoaminos[i] == null)
                        {
                            continue;
                        }
                        psb.SetPen(glycoaminos[i].Col, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                        psb.DrawText(glycoaminos[i].Name, glycoaminos[i].P);
                        psb.SetPen(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                        psb.DrawArrow(glycoaminos[i].Src, glycoaminos[i].Dst);
                    }
                }
            }



            // Manual arrows use the (1, 1) string format here and run from the smaller X to the
            // larger X, as in DrawAll.
            if (assigneds != null && graphView.Analysis != null && graphView.Analysis.Config != null)
            {
                psb.SetStringFormat(1, 1);
                for (int i = 0; i < assigneds.Count; i++)
                {
                    psb.SetPen(assigneds[i].Col, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    if (IsInFrame(assigneds[i].P))
                    {
                        psb.DrawText(assigneds[i].Name, assigneds[i].P);
                    }
                    Point pS = new Point();
                    Point pE = new Point();
                    if (assigneds[i].Dst.X < assigneds[i].Src.X)
                    {
                        pS = assigneds[i].Dst;
                        pE = assigneds[i].Src;

                    }
                    else
                    {
                        pS = assigneds[i].Src;
                        pE = assigneds[i].Dst;
                    }
                    psb.SetPen(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    psb.DrawArrow(pS, pE);
                }
            }

            // Every selected pair is circled here, whether or not it still matches a drawn arrow.
            if (pSelectAssignSrc != null && pSelectAssignDst != null)
            {
                for (int i = 0; i < pSelectAssignSrc.Count; i++)
                {
                    psb.DrawCircle(pSelectAssignSrc[i]);
                    psb.DrawCircle(pSelectAssignDst[i]);
                }
            }

            #region 固定された注釈即ち、Fix注釈を表示12/7
            if (assignedsFix != null)
            {
                #region 再計算

                for (int j = 0; j < assignedsFix.Count; j++)
                {


                    psb.SetPen(assignedsFix[j].Col, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    //12/7
                    string[] strFix = assignedsFix[j].Name.Split(':');
                    string strFixLevelText = string.Empty;
                    if (strFix.Length > 1)
                        strFixLevelText = strFix[1].Trim();
                    else
                        strFixLevelText = assignedsFix[j].Name.Trim();

                    // The fixed text is placed at the midpoint of the two ends at the arrow's own
                    // Y, without measuring it.
                    Point strPoint = new Point((assignedsFix[j].Src.X + assignedsFix[j].Dst.X) / 2, assignedsFix[j].Src.Y);
                    if (IsInFrame(strPoint))
                    {
                        psb.DrawText(strFixLevelText, strPoint);
                    }
                    Point pS = new Point();
                    Point pE = new Point();
                    if (assignedsFix[j].Dst.X < assignedsFix[j].Src.X)
                    {
                        pS = assignedsFix[j].Dst;
                        pE = assignedsFix[j].Src;

                    }
                    else
                    {
                        pS = assignedsFix[j].Src;
                        pE = assignedsFix[j].Dst;
                    }
                    psb.SetPen(graphView.UserDefaultConfig.IdentifiedPeaks.FixColor, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    psb.DrawArrow(pS, pE);
                }
                #endregion 再計算

            }
            #endregion 固定された注釈
        }


        /// <summary>
        /// Converts annotations from plot coordinates to pixels through FromCoordsX for the label
        /// point, start and end, copying Assign and Level. Null entries stay null so indexes still
        /// match the input; a null input list yields an empty list rather than null.
        /// </summary>
        private List<StringPoints> GetMonosaccharidesFromCoords(List<StringPoints> coordsMonosaccharides)
        {
            List<StringPoints> monosaccharides = new List<StringPoints>();
            if (coordsMonosaccharides != null)
            {
                for (int i = 0; i < coordsMonosaccharides.Count; i++)
                {
                    if (coordsMonosaccharides[i] != null)
                    {
                        StringPoints mono = new StringPoints(coordsMonosaccharides[i].Name, coordsMonosaccharides[i].Col, FromCoordsX(coordsMonosaccharides[i].P), FromCoordsX(coordsMonosaccharides[i].Src), FromCoordsX(coordsMonosaccharides[i].Dst));
                        mono.Assign = coordsMonosaccharides[i].Assign;
                        mono.Level = coordsMonosaccharides[i].Level;
                        monosaccharides.Add(mono);
                    }
                    else
                    {
                        monosaccharides.Add(null);
                    }
                }
            }

            return monosaccharides;
        }
        /// <summary>
        /// Must run before Draw: it takes the informations and axis labels from ms and stores
        /// msCoords for every later call. The representative peak is dropped unless difference mode
        /// is on.
        /// </summary>
        internal void SetSpecific(Ms ms, MsCoords msCoords)
        {
            informations = ms.GetInformations();
            xLabel = ms.GetXLabel();
            yLabel = ms.GetYLabel();
            if (!isUseDifferent)
                diffRepresentativeID = -1;
            this.msCoords = msCoords;
        }
        /// <summary>
        /// Plot coordinates have their origin at the bottom-left of the frame with Y growing
        /// upward; pixels grow downward. For example, left 60, top 40 and dot height 300 turn (10,
        /// 50) into (70, 290).
        /// </summary>
        internal Point FromCoords(Point cP)
        {
            return new Point(graphView.GetSettings().GetLeft() + cP.X, graphView.GetSettings().GetTop() + msCoords.DotSize.Height - cP.Y);
        }
        /// <summary>
        /// Uses the same formula as FromCoords.
        /// </summary>
        internal Point FromCoordsX(Point cP)
        {
            int intTop = graphView.GetSettings().GetTop();
            return new Point(graphView.GetSettings().GetLeft() + cP.X, intTop + msCoords.DotSize.Height - cP.Y);
        }
        /// <summary>
        /// Inverse of FromCoords: with the same settings (70, 290) goes back to (10, 50).
        /// </summary>
        internal Point ToCoords(Point p)
        {
            return new Point(p.X - graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop() + msCoords.DotSize.Height - p.Y);
        }
        /// <summary>
        /// A null input gives null, which SetData passes on to the painters, and they skip it.
        /// </summary>
        internal List<Point> GetFromCoords(List<Point> coordsPoints)
        {
            if (coordsPoints == null)
                return null;
            List<Point> points = new List<Point>();
            for (int i = 0; i < coordsPoints.Count; i++)
            {
                points.Add(FromCoords(coordsPoints[i]));
            }

            return points;
        }

        /// <summary>
        /// Keeps each text and converts only its point.
        /// </summary>
        internal List<StringPoint> GetFromCoords(List<StringPoint> coordsStringPoints)
        {
            List<StringPoint> stringPoints = new List<StringPoint>();
            for (int i = 0; i < coordsStringPoints.Count; i++)
            {
                stringPoints.Add(new StringPoint(coordsStringPoints[i].T, FromCoords(coordsStringPoints[i].P)));
            }

            return stringPoints;
        }

        /// <summary>
        /// Bounds are inclusive on all four sides, so a point exactly on the frame edge counts as
        /// inside.
        /// </summary>
        private bool IsInFrame(Point p)
        {
            //フレーム内にプロットする場合
            if (graphView.GetSettings().GetLeft() <= p.X &&
              p.X <= graphView.GetSettings().GetLeft() + msCoords.DotSize.Width &&
                    graphView.GetSettings().GetTop() <= p.Y &&
                    p.Y <= graphView.GetSettings().GetTop() + msCoords.DotSize.Height)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each axis is clamped on its own. For example, with left 60 and width 500, x = 700
        /// becomes 560, while a Y already inside is kept.
        /// </summary>
        private Point SetInFrame(Point p)
        {
            if (IsInFrame(p))
                return p;
            int intX = p.X;
            int intY = p.Y;
            if (p.X < graphView.GetSettings().GetLeft())
            {
                intX = graphView.GetSettings().GetLeft();
            }
            else if (graphView.GetSettings().GetLeft() + msCoords.DotSize.Width < p.X)
            {
                intX = graphView.GetSettings().GetLeft() + msCoords.DotSize.Width;
            }

            if (p.Y < graphView.GetSettings().GetTop())
            {
                intY = graphView.GetSettings().GetTop();
            }
            else if (graphView.GetSettings().GetTop() + msCoords.DotSize.Height < p.Y)
            {
                intY = graphView.GetSettings().GetTop() + msCoords.DotSize.Height;
            }

            return new Point(intX, intY);
        }

        /// <summary>
        /// Hides the popups and clears the selected points, since their pixels move when the scale
        /// changes. It asks msCoords for the next level and adopts it only if msCoords accepts it.
        /// isUpDown is true during Draw so SetData does not restore the old saved ranges, and
        /// SaveXYCoords then stores the new level.
        /// </summary>
        private void UpIntensity()
        {
            if (fraMenu != null)
                fraMenu.Visible = false;
            pSelectAssignSrc.Clear();
            pSelectAssignDst.Clear();

            if (fraAssign != null)
                fraAssign.Visible = false;
            isUpDown = true;
            if (msCoords.SetIntensityLevel(intensityLevel + 1))
            {
                intensityLevel++;
            }
            Draw();
            isUpDown = false;
            SaveXYCoords();
        }

        /// <summary>
        /// Mirror of UpIntensity, stepping one level down; a step msCoords rejects leaves
        /// intensityLevel unchanged.
        /// </summary>
        private void DownIntensity()
        {
            if (fraMenu != null)
                fraMenu.Visible = false;
            pSelectAssignSrc.Clear();
            pSelectAssignDst.Clear();
            if (fraAssign != null)
                fraAssign.Visible = false;
            isUpDown = true;
            if (msCoords.SetIntensityLevel(intensityLevel - 1))
            {
                intensityLevel--;
            }
            Draw();
            isUpDown = false;
            SaveXYCoords();
        }

        /// <summary>
        /// Moves the cursor back to the last right-click point. Turning on picks the peak at that
        /// point as representative and enables difference mode only if a peak index of 0 or more is
        /// found. Turning off disables it. The redraw runs with isUpDown set so the saved ranges
        /// are not reapplied. Returns the mode in effect afterwards.
        /// </summary>
        internal bool SelectDifferent(bool check)
        {
            Cursor.Position = pictBox.PointToScreen(pRightU);
            if (check)
            {
                diffRepresentativeID = msCoords.GetClickedPeak(ToCoords(pRightU));
                if (diffRepresentativeID >= 0)
                {
                    isUseDifferent = check;
                }
            }
            else
            {
                isUseDifferent = check;
            }
            isUpDown = true;
            Draw();
            isUpDown = false;
            if (!isUseDifferent)
                diffRepresentativeID = -1;
            return isUseDifferent;
        }

        protected void OnKeyUp(object sender, KeyEventArgs e)
        {
            // F is handled before the focus test, so it acts on the selection even when this panel
            // lacks focus.
            if (isAssignMode && e.KeyCode == Keys.F)
            {
                btnFix_Click(null, null);
            }
            // Any key other than Up, Down, Delete, Backspace and Ctrl+A stops here, and those keys
            // also need this panel to have focus.
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back && !(e.KeyCode == Keys.A && e.Control))
                return;
            if (!isFocus)
                return;
            if (e.KeyCode == Keys.Up)
                UpIntensity();
            else if (e.KeyCode == Keys.Down)
                DownIntensity();
            else if (isAssignMode && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
            {
                // Delete and Backspace remove the selection only when one exists.
                if (pSelectAssignSrc != null)
                {
                    if (pSelectAssignSrc.Count > 0)
                        btnDel_Click(sender, e);
                }
            }
            else if (isAssignMode && (e.KeyCode == Keys.A && e.Control) && MsOneGraph.SelectedScan != null)
            {
                // Ctrl+A selects every automatic arrow, with the level computed from its own start
                // point, and then every manual arrow, with its stored LineY. The lists are cleared
                // only when automatic arrows exist; the manual arrows are appended after them. A
                // redraw happens only if something was added.
                bool boolIsFlag = false;

                if (glycoaminos != null && glycoaminos.Count > 0)
                {
                    pSelectAssignSrc.Clear();
                    pSelectAssignDst.Clear();

                    srcSelectPeakNum.Clear();
                    dstSelectPeakNum.Clear();

                    ySelectPeakNum.Clear();

                    foreach (StringPoints id in glycoaminos)
                    {
                        pSelectAssignSrc.Add(id.Src);
                        pSelectAssignDst.Add(id.Dst);

                        srcSelectPeakNum.Add(id.Assign.SrcPeakNum);
                        dstSelectPeakNum.Add(id.Assign.DstPeakNum);

                        ySelectPeakNum.Add(SetAssignLevel(new Point(id.Src.X, id.Src.Y)));
                    }
                    boolIsFlag = true;
                }

                Result result = graphView.Analysis.GetResult(this.MsOneGraph.SelectedScan.Num);
                List<PeakDistance> listDistances = new List<PeakDistance>();
                if (result.ManualAdditions != null)
                {
                    foreach (Monosaccharide manual in result.ManualAdditions)
                    {
                        listDistances.Add(manual);
                    }
                }

                if (result.ManualAminoAcidAdditions != null)
                {
                    foreach (AminoAcid manual in result.ManualAminoAcidAdditions)
                    {
                        listDistances.Add(manual);
                    }
                }

                if (result.PeakDistances != null)
                {
                    foreach (PeakDistance peakDistance in result.PeakDistances)
                    {
                        listDistances.Add(peakDistance);
                    }
                }

                List<StringPoints> assigned = null;
                if (listDistances.Count > 0)
                {
                    assigned = GetMonosaccharidesFromCoords(msCoords.GetInDotAssigneds(listDistances));
                }
                if (assigned != null)
                {
                    for (int j = 0; j < assigned.Count; j++)
                    {
                        pSelectAssignSrc.Add(assigned[j].Src);
                        pSelectAssignDst.Add(assigned[j].Dst);

                        srcSelectPeakNum.Add(assigned[j].Assign.SrcPeakNum);
                        dstSelectPeakNum.Add(assigned[j].Assign.DstPeakNum);
                        ySelectPeakNum.Add(assigned[j].Assign.LineY);

                    }
                    boolIsFlag = true;
                }
                if (boolIsFlag)
                {
                    Draw();
                }
            }

        }
        /// <summary>
        /// 強度のX軸、Y軸を保存
        /// </summary>
        private void SaveXYCoords()
        {
            int iLevel = graphView.TreeNodeLevel;
            int iLevel2Idx = graphView.IndexOfTreeNodeLevel2;
            int iIdOneGraph = MsOneGraph.IdOneGraph;

            if (iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.GraphNotSelect)
            {
            }
            else if (iLevel == 0 || iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.MsOneGraphSelect)
            {

                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].XR = msCoords.XR;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].YR = msCoords.YR;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].XU = msCoords.XU;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].YU = msCoords.YU;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].IntensityLevel = intensityLevel;
            }
            else if (iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.MsNGraphSelect)
            {
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].XR = msCoords.XR;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].YR = msCoords.YR;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].XU = msCoords.XU;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].YU = msCoords.YU;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].IntensityLevel = intensityLevel;
            }
        }

        /// <summary>
        /// 外部出力に使用するグラフのバイトマップ情報を返す<br>
        /// すでにグラフが展開されておりそのまま使用可能</br>
        /// <returns></returns>
        /// </summary>
        internal Bitmap GetPlotAsBitmapForExport()
        {

            Bitmap rtnBmp = bitmapBase;
            if(pictBox.Height < ExportMinHeight)
            {
                int defaultHeight = pictBox.Height;
                pictBox.Height = ExportMinHeight;
                rtnBmp = DrawAll();
                pictBox.Height = defaultHeight;
            }

            return rtnBmp;

        }
        /// <summary>
        /// 外部出力用のパネルサイズを返す<br>
        /// <returns></returns>
        /// </summary>
        internal System.Drawing.Size GetPanelSize()
        {
            System.Drawing.Size rtnSize = System.Drawing.Size.Empty;
            rtnSize.Width = pictBox.Width;
            // The reported height has the same floor as the export bitmap, so the two agree.
            rtnSize.Height = (pictBox.Height < ExportMinHeight) ? ExportMinHeight : pictBox.Height;
            return rtnSize;
        }

        /// <summary>
        /// 外部出力用のPostscript情報を返す<br>
        /// <returns></returns>
        /// </summary>
        internal PostscriptBuilder GetPlotAsPSForExport()
        {
            int defaultHeight = 0;
            PostscriptBuilder rtnPsb = null;

            if (pictBox.Height < ExportMinHeight)
            {
                defaultHeight = pictBox.Height;
                pictBox.Height = ExportMinHeight;
            }

            rtnPsb = new PostscriptBuilder(pictBox.Width, pictBox.Height);
            DrawAllForPS(rtnPsb);

            if (defaultHeight > 0)
            {
                pictBox.Height = defaultHeight;
            }

            return rtnPsb;

        }

        /// <summary>
        /// 外部出力用のPostscript情報を返す・ドットを省く<br>
        /// <returns></returns>
        /// </summary>
        internal void GetPlotAsPSForExport(PostscriptBuilder psb)
        {
            int defaultHeight = 0;

            if (pictBox.Height < ExportMinHeight)
            {
                defaultHeight = pictBox.Height;
                pictBox.Height = ExportMinHeight;
            }

            DrawAllForPS(psb);

            if (defaultHeight > 0)
            {
                pictBox.Height = defaultHeight;
            }
        }
        /// <summary>
        /// The selection is cleared because its pixels no longer match the new size. The picture
        /// box is resized and the minimize state is read from the new height. When
        /// graphView.IsResize is set, the height change is balanced against the saved heights of
        /// the minimized panels. Panel 0 also pushes its height to the graph view and saves the
        /// view info. The panel is redrawn at the end.
        /// </summary>
        private void parentPanel_Resize(object sender, EventArgs e)
        {
            if (fraMenu != null)
                fraMenu.Visible = false;
            pSelectAssignSrc.Clear();
            pSelectAssignDst.Clear();

            srcSelectPeakNum.Clear();
            dstSelectPeakNum.Clear();

            ySelectPeakNum.Clear();


            if (fraAssign != null)
                fraAssign.Visible = false;

            pictBox.Size = GetPictureBoxSize();

            if (parentPanel.Size.Height <= 26)
            {
                this.isMinimizeMode = true;
                minimizeButton.Text = GraphViewSettings.BUTTON_MINIMIZE;
            }
            else
            {
                this.isMinimizeMode = false;
                minimizeButton.Text = GraphViewSettings.BUTTON_NOT_MINIMIZE;
            }

            //20131016Ver203-----↓
            #region リサイズ後の微調整
            if (graphView.IsResize)
            {
                // Positive when this panel grew beyond its saved normal height, negative when it
                // shrank.
                int intDifferenceHeight = graphView.GetSplitContainerGroup().GetPanelHeight(id) - graphView.SaveHeightNotMinimum[id];
                if (intDifferenceHeight != 0)
                {
                    // Scans panels from the last one down. On growth, height is taken from saved
                    // minimized heights: for example, a difference of 30 with saved values [0, 50,
                    // 20] zeroes index 2 (leaving 10) and then turns 50 into 40. On shrinkage, the
                    // first panel with a positive saved value gets it back.
                    for (int i = graphView.SaveHeightMinimum.Count - 1; i >= 0; i--)
                    {
                        if (intDifferenceHeight > 0)
                        {
                            if (graphView.SaveHeightMinimum[i] > 0 && graphView.SaveHeightMinimum[i] >= intDifferenceHeight)
                            {
                                graphView.SaveHeightMinimum[i] = graphView.SaveHeightMinimum[i] - intDifferenceHeight;
                                graphView.SaveHeightNotMinimum[i] = graphView.SaveHeightNotMinimum[i] - intDifferenceHeight;
                                break;
                            }
                            else if (graphView.SaveHeightMinimum[i] > 0 && graphView.SaveHeightMinimum[i] < intDifferenceHeight)
                            {
                                intDifferenceHeight -= graphView.SaveHeightMinimum[i];
                                graphView.SaveHeightMinimum[i] = 0;
                                graphView.SaveHeightNotMinimum[i] = 0;
                                
                            }
                        }
                        else
                        {
                            if (graphView.SaveHeightMinimum[i] > 0)
                            {
                                graphView.SaveHeightMinimum[i] = graphView.SaveHeightMinimum[i] - intDifferenceHeight;
                                graphView.SaveHeightNotMinimum[i] = graphView.SaveHeightNotMinimum[i] - intDifferenceHeight;
                                break;
                            }
                        }
                    }
                    // This panel's new height becomes its saved normal height before all normal
                    // panels are equalized.
                    graphView.SaveHeightNotMinimum[id] = graphView.GetSplitContainerGroup().GetPanelHeight(id);
                    graphView.SetNotMinimizedGraphSameSize();
                }
                // The flag is cleared so the layout changes made above do not re-run this
                // adjustment.
                graphView.IsResize = false;
            }
            #endregion
            //20131016Ver203-----↑

            if (id == 0)
            {
                graphView.SetBPCTICGraphHeight(GetHeight());

                graphView.SaveGraphViewInfo();
            }
            Draw();
        }

        /// <summary>
        /// Toggles this panel between minimized and normal. IsResize is false during the toggle so
        /// the Resize events it triggers skip the balancing in parentPanel_Resize. The heights of
        /// the other non-minimized graphs, from index 1, are recorded first. The panels are
        /// equalized at the end, and IsResize is set true again.
        /// </summary>
        private void minimizeButton_Click(object sender, EventArgs e)
        {
            if (fraAssign != null)
                fraAssign.Visible = false;
            graphView.IsResize = false;
            if (fraMenu != null)
                fraMenu.Visible = false;
            pSelectAssignSrc.Clear();
            pSelectAssignDst.Clear();

            srcSelectPeakNum.Clear();
            dstSelectPeakNum.Clear();

            ySelectPeakNum.Clear();
            //20131016Ver203-----↓
            for (int i = 1; i < graphView.MSOneGraphs.Count; i++)
            {
                if (!graphView.MSOneGraphs[i].GetMSPanelGroup().GetIsMinimizeMode())
                    graphView.SaveHeightNotMinimum[i] = graphView.GetSplitContainerGroup().GetPanelHeight(i);
            }
            //20131016Ver203-----↑
            if (isMinimizeMode)
            {
                // Restoring: the space left over is the view height less the sum of all splitter
                // distances. When the saved minimized height exceeds that space, the view grows by
                // the saved normal height less the space left.
                int height = 0;
                for (int i = 0; i < graphView.GetSplitContainerGroup().SplitContainers.Count; i++)
                {
                    height += graphView.GetSplitContainerGroup().SplitContainers[i].SplitterDistance;
                }
                height = graphView.Height - height;
                if (graphView.SaveHeightMinimum[id] > height)
                {
                    int intBalance = graphView.SaveHeightNotMinimum[id] - height;
                    graphView.Height = graphView.Height + intBalance;
                }
                this.isMinimizeMode = false;
                minimizeButton.Text = GraphViewSettings.BUTTON_NOT_MINIMIZE;
                graphView.GetSplitContainerGroup().SetPanelNotFixed(id);
                graphView.SaveHeightMinimum[id] = 0;//20131017Ver203検証メモ
            }
            else
            {
                // Minimizing: the current height is saved, the panel is set to 19 pixels and fixed
                // in place.
                graphView.SaveHeightMinimum[id] = graphView.GetSplitContainerGroup().GetPanelHeight(id);

                this.isMinimizeMode = true;
                graphView.GetSplitContainerGroup().SetPanelHeight(19, id);
                graphView.GetSplitContainerGroup().SetPanelFixed(id);
                minimizeButton.Text = GraphViewSettings.BUTTON_MINIMIZE;
            }
            graphView.SetNotMinimizedGraphSameSize();
            graphView.IsResize = true;
        }

        /// <summary>
        /// Restores the default view: clears the selection and popups, resets msCoords, and nulls
        /// the saved ranges for this graph so SetData leaves msCoords at its defaults. Intensity
        /// goes back to 0 before the redraw.
        /// </summary>
        internal void defaultButton_Click(object sender, EventArgs e)
        {
            graphView.IsResize = false;
            if (fraMenu != null)
                fraMenu.Visible = false;
            pSelectAssignSrc.Clear();
            pSelectAssignDst.Clear();

            srcSelectPeakNum.Clear();
            dstSelectPeakNum.Clear();

            ySelectPeakNum.Clear();


            if (fraAssign != null)
                fraAssign.Visible = false;

            msCoords.SetDefault();

            int iLevel = graphView.TreeNodeLevel;
            int iLevel2Idx = graphView.IndexOfTreeNodeLevel2;
            int iIdOneGraph = MsOneGraph.IdOneGraph;

            if (iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.GraphNotSelect)
            {
            }
            else if (iLevel == 0 || iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.MsOneGraphSelect)
            {

                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].XR = null;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].YR = null;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].XU = null;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].YU = null;
                graphView.AnaResult.GraphViewStatus.GraphStatusL1[iIdOneGraph].IntensityLevel = 0;
            }
            else if (iLevel == (int)GraphViewStatus.GRAPH_VIEW_LEVEL.MsNGraphSelect)
            {
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].XR = null;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].YR = null;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].XU = null;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].YU = null;
                graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[iLevel2Idx][iIdOneGraph].IntensityLevel = 0;
            }

            IsResizing = false;

            intensityLevel = 0;
            Draw();
            graphView.IsResize = true;
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            UpIntensity();
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            DownIntensity();
        }

        /// <summary>
        /// Toggles assign mode and shows the state through the button's flat style; any open popup
        /// is closed first.
        /// </summary>
        private void assignButton_Click(object sender, EventArgs e)
        {
            if (fraMenu != null)
                fraMenu.Visible = false;
            if (fraAssign != null)
                fraAssign.Visible = false;
            if (isAssignMode)
            {
                isAssignMode = false;
                assignButton.FlatStyle = FlatStyle.Standard;
            }
            else
            {
                isAssignMode = true;
                assignButton.FlatStyle = FlatStyle.Popup;
            }
        }

        /// <summary>
        /// Draws the hover layer. It copies bitmapBase into bitmapUser, adds a vertical cursor line
        /// and a readout at the top-left of the frame, plus the drag rubber band, and shows the
        /// copy. The box is pointed back at bitmapBase before the old overlay is disposed, so it
        /// never shows a disposed image.
        /// </summary>
        private void pb_MouseMove(object sender, MouseEventArgs e)
        {
            pM = new Point(e.X, e.Y);
            pictBox.Image = bitmapBase;
            if (id == 0)
            {
                pictBox.Focus();
            }

            if (bitmapUser != null)
                bitmapUser.Dispose();
            bitmapUser = new Bitmap(pictBox.Image);

            Graphics g = Graphics.FromImage(bitmapUser);


            // Inside the frame the cursor becomes a cross; right-click handling in pb_MouseUp
            // ignores clicks while the arrow cursor is shown.
            if (IsInFrame(pM))
            {
                pictBox.Cursor = Cursors.Cross;


                var coordsPoint = msCoords.GetDotValue(ToCoords(pM));

                string strMouse = null;

                // The intensity is printed in exponent form, with the mantissa passed through
                // Val2Text and the exponent signed. For example, 12345 gives "1.234500E+004",
                // which is split into "1.234500" and "004" and shown with exponent "+4".
                string strY = coordsPoint.Y.ToString("E");
                //Eで区切る
                string[] strYAry = strY.Split('E');
                //指数部を表示
                string strDisplayEswith = strY;
                if (strYAry.Count() >= 2)
                    strDisplayEswith = NumberUtility.Val2Text(float.Parse(strYAry[0])) + "E" + int.Parse(strYAry[1]).ToString("+0;-0");


                // Panel 0 shows X converted from seconds to minutes; the other panels show m/z.
                if (id == 0)
                {
                    strMouse = NumberUtility.RoundOff(coordsPoint.X * DataSelector.UNIT_SEC_TO_MIN, graphView.GetSettings().GetDigits()) + "min, " + strDisplayEswith;
                }
                else
                {
                    strMouse = NumberUtility.RoundOff(coordsPoint.X, graphView.GetSettings().GetDigits()) + "m/z, " + strDisplayEswith;
                }

                SetFontBrush(new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()), Brushes.Black);
                SetStringFormat(-1, 1);
                DrawText(g, strMouse, new Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop()), true);

                SetPen(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                DrawLine(g, new Point(pM.X, graphView.GetSettings().GetTop()), new Point(pM.X, graphView.GetSettings().GetTop() + msCoords.DotSize.Height));

            }
            else
            {
                pictBox.Cursor = Cursors.Arrow;
            }
            if (isLeftMouseDown)
            {
                Rectangle r = GetRectangle(pLeftD, pM);

                // A drag with zero width or height is drawn as a line, otherwise as a dotted
                // rectangle.
                if (r.Height == 0 || r.Width == 0)
                {
                    SetPen(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    g.DrawLine(pen, pLeftD, pM);

                }
                else
                {
                    SetPen(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Dot);
                    g.DrawRectangle(pen, r);
                    SetPen(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                }
            }
            g.Dispose();

            pictBox.Image = bitmapUser;
        }

        /// <summary>
        /// A press in an unfocused panel moves the focus here first. A left press closes the
        /// popups, stores the press point clamped into the frame and, in assign mode, its plot
        /// coordinates and assign level for use on release.
        /// </summary>
        private void pb_MouseDown(object sender, MouseEventArgs e)
        {
            if (graphView.FocusPanelId != this.id)
            {
                graphView.FocusPanelId = this.id;
                graphView.ChangePanelFocus();
            }
            if (e.Button == MouseButtons.Left)
            {
                if (fraMenu != null)
                    fraMenu.Visible = false;
                if (fraAssign != null)
                    fraAssign.Visible = false;
                pLeftD = SetInFrame(new Point(e.X, e.Y));
                isLeftMouseDown = true;

                if (isAssignMode)
                {
                    downCoordsPoint = ToCoords(pLeftD);
                    coordinatesY = SetAssignLevel(new Point(e.X, e.Y));
                }
            }
        }

        /// <summary>
        /// On a left release in assign mode, a drag between two different peaks adds an annotation
        /// and anything else selects an arrow. Outside assign mode, a drag zooms and a click picks
        /// a peak or steps the intensity. On a right release in assign mode, a click on a selected
        /// arrow opens the popup.
        /// </summary>
        private void pb_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && isLeftMouseDown)
            {
                graphView.OldId = id;
                pLeftU = SetInFrame(new Point(e.X, e.Y));
                isLeftMouseDown = false;
                if (isAssignMode && MsOneGraph.SelectedScan != null)
                {
                    #region Set Assign List
                    if (assigneds == null || assignSrc == null)
                    {
                        assigneds = new List<StringPoints>();
                        assignSrc = new List<int>();
                        assignDst = new List<int>();
                        assignValue = new List<float>();
                        assignLevels = new List<float>();
                    }
                    #endregion Set Assign List
                    upCoordsPoint = ToCoords(pLeftU);
                    int intSrc = 0;
                    int intDst = 0;


                    // The points are swapped so downCoordsPoint holds the smaller X and
                    // upCoordsPoint the larger.
                    if (downCoordsPoint.X > upCoordsPoint.X)
                    {
                        Point t = new Point(downCoordsPoint.X, downCoordsPoint.Y);
                        downCoordsPoint = new Point(upCoordsPoint.X, upCoordsPoint.Y);
                        upCoordsPoint = new Point(t.X, t.Y);
                    }

                    // The peak nearest the right end becomes intSrc and the one nearest the left
                    // end intDst; -1 means none was found.
                    intSrc = msCoords.GetClickedNextPeak(upCoordsPoint);
                    intDst = msCoords.GetClickedNextPeak(downCoordsPoint);


                    if (intSrc != -1 && intDst != -1 && intSrc != intDst)
                    {
                        // The X distance between the two peaks is what the searcher matches
                        // against known differences.
                        float diff = Math.Abs(msCoords.GetIDValue(intSrc).X - msCoords.GetIDValue(intDst).X);

                        Point pSrc = msCoords.GetPoint(intSrc);
                        Point pDst = msCoords.GetPoint(intDst);

                        pSrc = FromCoords(new Point(pSrc.X, downCoordsPoint.Y));
                        pDst = FromCoords(new Point(pDst.X, downCoordsPoint.Y));
                        AssigneSearcher searcher = new AssigneSearcher();
                        searcher.AnaConfig = graphView.UserDefaultConfig;
                        int t1 = 0;
                        int id1 = 0;
                        // Both branches give t1 the left peak and id1 the right peak.
                        if (downCoordsPoint.X > upCoordsPoint.X)
                        {
                            t1 = intDst;
                            id1 = intSrc;
                        }
                        else
                        {
                            t1 = intDst;
                            id1 = intSrc;
                        }
                        List<PeakDistance> find = searcher.find(t1, id1, diff);


                        Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                        // More than one match opens the choice dialog with the candidates as
                        // assigneds. Exactly one match is stored directly with the press level as
                        // LineY, in the list for its type. No match stores a plain PeakDistance
                        // between the two peaks.
                        if (find.Count > 0)
                        {
                            if (find.Count > 1)
                            {
                                cboAssign.Items.Clear();

                                resultAssigns = find;
                                assigneds = GetMonosaccharidesFromCoords(msCoords.GetInDotAssigneds(find));
                                for (int i = 0; i < assigneds.Count; i++)
                                {
                                    cboAssign.Items.Add(assigneds[i].Name);
                                }
                                cboAssign.SelectedIndex = 0;

                                fraAssign.Location = new Point(pLeftU.X - fraAssign.Width / 2, pLeftU.Y);
                                fraAssign.Visible = true;
                            }
                            else
                            {
                                PeakDistance peakDistance = find[0];

                                peakDistance.LineY = coordinatesY;
                                if (peakDistance is Monosaccharide)
                                {
                                    result.ManualAdditions.Add((Monosaccharide)peakDistance);
                                }
                                else if (peakDistance is AminoAcid)
                                {
                                    result.ManualAminoAcidAdditions.Add((AminoAcid)peakDistance);

                                }

                            }


                        }
                        else
                        {
                            PeakDistance peak = new PeakDistance(t1, id1);
                            peak.LineY = coordinatesY;
                            result.PeakDistances.Add(peak);
                        }

                        pSelectAssignSrc.Clear();
                        pSelectAssignDst.Clear();

                        srcSelectPeakNum.Clear();
                        dstSelectPeakNum.Clear();

                        ySelectPeakNum.Clear();

                    }
                    else
                    {
                        // A click without Ctrl replaces the selection; with Ctrl it adds to it.
                        if (System.Windows.Forms.Control.ModifierKeys != Keys.Control)
                        {
                            pSelectAssignSrc.Clear();
                            pSelectAssignDst.Clear();

                            srcSelectPeakNum.Clear();
                            dstSelectPeakNum.Clear();

                            ySelectPeakNum.Clear();
                        }
                        if (pSelectAssignSrc == null)
                        {
                            pSelectAssignSrc = new List<Point>();
                            pSelectAssignDst = new List<Point>();


                            srcSelectPeakNum = new List<int>();
                            dstSelectPeakNum = new List<int>();

                            ySelectPeakNum = new List<float>();
                        }
                        SetSelectAssigned(pLeftU);
                    }

                    SetData();
                    Draw();
                }
                else
                {
                    #region 初期化
                    pSelectAssignSrc.Clear();
                    pSelectAssignDst.Clear();

                    srcSelectPeakNum.Clear();
                    dstSelectPeakNum.Clear();
                    ySelectPeakNum.Clear();
                    #endregion
                    // The drag rectangle sets the Y range when it has height and the X range when
                    // it has width, then saves and redraws.
                    Rectangle r = GetRectangle(pLeftD, pLeftU);
                    if (r.Height != 0)
                    {
                        msCoords.SetY(ToCoords(pLeftD), ToCoords(pLeftU));
                    }
                    if (r.Width != 0)
                    {
                        msCoords.SetX(ToCoords(pLeftD), ToCoords(pLeftU));
                    }
                    if (r.Height != 0 || r.Width != 0)
                    {

                        SaveXYCoords();
                        IsResizing = true;
                        Draw();
                    }
                    else
                    {
                        // A plain click picks the representative peak unless difference mode is
                        // on. A second click at the same X as the previous one steps the
                        // intensity, up normally or down with Ctrl; for example, two clicks at x =
                        // 300 raise it once. Otherwise the X is remembered.
                        if (!isUseDifferent)
                            diffRepresentativeID = msCoords.GetClickedPeak(ToCoords(pLeftD));
                        if (pLeftU.X == pOldLeftU.X)
                        {
                            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
                                DownIntensity();
                            else
                                UpIntensity();
                        }
                        else
                        {
                            pOldLeftU = pLeftU;

                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (pictBox.Cursor == Cursors.Arrow)
                {
                    return;
                }
                pRightU = SetInFrame(new Point(e.X, e.Y));
                if (isAssignMode)
                {
                    #region Set Selected Assign List
                    if (pSelectAssignSrc == null)
                    {
                        pSelectAssignSrc = new List<Point>();
                        pSelectAssignDst = new List<Point>();
                    }
                    SetSelectAssigned(pRightU);
                    Draw();
                    if (pSelectAssignSrc != null && pSelectAssignDst != null)
                    {
                        for (int i = 0; i < pSelectAssignSrc.Count; i++)
                        {
                            // The click hits a selected arrow when it lies within one pixel of its
                            // Y and between its two X ends, in either direction.
                            if (pSelectAssignSrc[i].X <= pSelectAssignDst[i].X)
                            {
                                if (pRightU.Y >= pSelectAssignSrc[i].Y - 1 &&
                                    pRightU.Y <= pSelectAssignSrc[i].Y + 1 &&
                                    pRightU.X >= pSelectAssignSrc[i].X &&
                                    pRightU.X <= pSelectAssignDst[i].X)
                                {
                                    parentPanel.ContextMenuStrip.Close();//then To close the cursor menu (Mono ignores the ESC key here)
                                    // The popup opens 23 pixels below the click.
                                    fraMenu.Location = new Point(pRightU.X, pRightU.Y + 23);
                                    fraMenu.Visible = true;
                                    return;
                                }
                            }
                            else
                            {
                                if (pRightU.Y >= pSelectAssignSrc[i].Y - 1 &&
                                    pRightU.Y <= pSelectAssignSrc[i].Y + 1 &&
                                    pRightU.X >= pSelectAssignDst[i].X &&
                                    pRightU.X <= pSelectAssignSrc[i].X)
                                {
                                    parentPanel.ContextMenuStrip.Close();//then To close the cursor menu (Mono ignores the ESC key here)
                                    fraMenu.Location = new Point(pRightU.X, pRightU.Y + 23);
                                    fraMenu.Visible = true;
                                    return;
                                }
                            }
                        }
                    }
                    #endregion Set Selected Assign List
                }
                fraMenu.Visible = false;

                // A right click in a different panel than the previous one closes the context menu
                // and records this panel.
                if (graphView.OldId != id)
                {
                    graphView.OldId = id;
                    parentPanel.ContextMenuStrip.Close();//then To close the cursor menu (Mono ignores the ESC key here)
                }
            }
        }

        /// <summary>
        /// Maps a pixel Y to a level from 100 at the top of the assign band down to 0 at the frame
        /// bottom. The band top is 20 percent of (dot height minus top), less 3, below the plot
        /// top. For example, dot height 300 and top 40 give a band top of 49, a scale of 251/100 =
        /// 2.51, and Y = 140 gives 100 - (140-40-49)/2.51 ≈ 79.68; points above the band exceed
        /// 100.
        /// </summary>
        private float SetAssignLevel(Point p)
        {
            float l = 100;
            int intAssignTop = (this.msCoords.DotSize.Height - graphView.GetSettings().GetTop()) * 20 / 100 - 3;
            int intFrame = graphView.GetSettings().GetTop() + msCoords.DotSize.Height - graphView.GetSettings().GetTop() - intAssignTop;
            float intCoef = intFrame / l;

            int r = p.Y - graphView.GetSettings().GetTop() - intAssignTop;

            return l - r / intCoef;
        }

        /// <summary>
        /// Adds the arrow under pClick to the selection. Manual arrows are tested first, rebuilt
        /// from the Result in the same order as listDistances so index i refers to the same entry
        /// in both. Only when none is hit are the automatic arrows at or above the chained level
        /// tested. A hit is added unless the same start, end and level is already selected. A click
        /// that hits nothing clears the whole selection.
        /// </summary>
        private void SetSelectAssigned(Point pClick)
        {
            bool boolIsFlag = false;
            bool boolIsFlag2 = false;
            #region Glyfin注釈
            if (MsOneGraph.SelectedScan != null)
            {
                Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                List<PeakDistance> listDistances = new List<PeakDistance>();
                if (result.ManualAdditions != null)
                {
                    foreach (Monosaccharide manual in result.ManualAdditions)
                    {
                        listDistances.Add(manual);
                    }
                }
                if (result.ManualAminoAcidAdditions != null)
                {
                    foreach (AminoAcid manual in result.ManualAminoAcidAdditions)
                    {
                        listDistances.Add(manual);
                    }
                }
                if (result.PeakDistances != null)
                {
                    foreach (PeakDistance peakDistance in result.PeakDistances)
                    {
                        listDistances.Add(peakDistance);
                    }
                }
                if (listDistances.Count > 0)
                {
                    assigneds = GetMonosaccharidesFromCoords(msCoords.GetInDotAssigneds(listDistances));
                }
                else
                {
                    assigneds = null;
                }

                if (assigneds != null)
                {
                    for (int i = 0; i < assigneds.Count; i++)
                    {
                        // The hit test spans from one pixel above the start to one pixel below the
                        // end and from Src.X to Dst.X, with no swap. For example, an arrow at Y
                        // 200 from X 100 to 180 is hit by a click at (150, 201).
                        if (pClick.Y >= assigneds[i].Src.Y - 1 &&
                            pClick.Y <= assigneds[i].Dst.Y + 1 &&
                            pClick.X >= assigneds[i].Src.X &&
                            pClick.X <= assigneds[i].Dst.X)
                        {
                            boolIsFlag2 = true;

                            for (int j = 0; j < pSelectAssignSrc.Count; j++)
                            {
                                if (pSelectAssignSrc[j] == assigneds[i].Src && pSelectAssignDst[j] == assigneds[i].Dst && ySelectPeakNum[j] == listDistances[i].LineY)
                                {
                                    boolIsFlag = true;
                                    break;
                                }
                            }
                            if (!boolIsFlag)
                            {

                                pSelectAssignSrc.Add(assigneds[i].Src);
                                pSelectAssignDst.Add(assigneds[i].Dst);

                                srcSelectPeakNum.Add(assigneds[i].Assign.SrcPeakNum);
                                dstSelectPeakNum.Add(assigneds[i].Assign.DstPeakNum);

                                ySelectPeakNum.Add(assigneds[i].Assign.LineY);
                            }
                            break;
                        }
                    }
                }
            }
            #endregion Glyfin注釈

            //20131218Ver210-----↓
            #region 追加注釈
            if (!boolIsFlag2 && glycoaminos != null && glycoaminos.Count > 0)
            {
                Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
                int intMinresult = result.ResultTop;
                int intSelectStartPeakNum = -1;
                int intSelectEndPeakNum = 0;
                
                int intChainedLevel = DataSelector.GetNumOfIdentifiedChainedLevel(intMinresult);
                for (int i = 0; i < glycoaminos.Count; i++)
                {
                    //最小レベルより大きい場合|すべてのレベルで選択できる
                    if (glycoaminos[i].Level >= intChainedLevel)
                    {
                        boolIsFlag = false;
                        int src = glycoaminos[i].Assign.SrcPeakNum;

                        int dst = glycoaminos[i].Assign.DstPeakNum;
                        if (pClick.Y >= glycoaminos[i].Src.Y - 1 &&
                            pClick.Y <= glycoaminos[i].Src.Y + 1 &&
                            pClick.X >= glycoaminos[i].Src.X &&
                            pClick.X <= glycoaminos[i].Dst.X)
                        {
                            boolIsFlag2 = true;
                            for (int j = 0; j < pSelectAssignSrc.Count; j++)
                            {
                                //12/18,以前の位置で見つかっているか
                                if (pSelectAssignSrc[j] == glycoaminos[i].Src && pSelectAssignDst[j] == glycoaminos[i].Dst && ySelectPeakNum[j] == coordinatesY)
                                {
                                    boolIsFlag = true;
                                    break;
                                }
                            }
                            if (!boolIsFlag)
                            {
                                pSelectAssignSrc.Add(glycoaminos[i].Src);
                                pSelectAssignDst.Add(glycoaminos[i].Dst);

                                // Peak numbers of automatic arrows are stored one lower, the same
                                // shift btnFix_Click uses when it copies them.
                                srcSelectPeakNum.Add(src - 1);
                                dstSelectPeakNum.Add(dst - 1);

                                // The level stored for an automatic arrow is the one taken at the
                                // last mouse press.
                                ySelectPeakNum.Add(coordinatesY);
                            }
                            break;
                        }
                    }
                }
            }

            #endregion 追加注釈
            if (!boolIsFlag2)//20131218Ver210-----↑
            {
                pSelectAssignSrc.Clear();
                pSelectAssignDst.Clear();

                srcSelectPeakNum.Clear();
                dstSelectPeakNum.Clear();

                ySelectPeakNum.Clear();
            }
        }

        #region 矢印上でポップアップメニュー
        /// <summary>
        /// Creates the hidden popup box, 90 by 23 pixels, holding the btnFix button, and adds it to
        /// the parent panel; pb_MouseUp positions and shows it.
        /// </summary>
        internal void CreatePopupMenu()
        {
            fraMenu = new GroupBox();
            btnDel = new Button();
            btnFix = new Button();

            #region [fraMenu]
            fraMenu.SuspendLayout();
            fraMenu.Controls.Add(btnFix);
            fraMenu.Location = new Point(0, 0);
            fraMenu.Name = "fraMenu";
            fraMenu.Size = new Size(90, 23);
            fraMenu.TabIndex = 0;
            fraMenu.TabStop = false;
            fraMenu.Visible = false;

            fraMenu.BringToFront();
            parentPanel.Controls.Add(fraMenu);

            #endregion [fraMenu]

            #region [btnFix]
            btnFix.FlatStyle = FlatStyle.Popup;
            btnFix.Location = new Point(0, 0);
            btnFix.Name = "btnFix";
            btnFix.Size = new Size(90, 23);
            btnFix.TabIndex = 1;
            btnFix.Text = GraphViewSettings.BUTTON_FIX;
            btnFix.UseVisualStyleBackColor = true;
            btnFix.Click += new EventHandler(btnFix_Click);
            fraMenu.Controls.Add(btnFix);
            #endregion [btnFix]
        }

        /// <summary>
        /// 削除ボタンが押される場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // Removes every selected arrow. The first manual or peak-distance record whose source,
            // destination and level all match is removed from its Result list. If none matches,
            // the automatic arrow with the same pixel start and end is deleted through
            // DataSelector, added to result.Dels and recorded in the scan's deleted-point lists.
            // The selection is then cleared and the plot redrawn.
            fraMenu.Visible = false;

            if (pSelectAssignSrc == null || MsOneGraph.SelectedScan == null) return;

            bool boolIsFlag;

            Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
            List<PeakDistance> listDistances = new List<PeakDistance>();

            //手動に単糖
            if (result.ManualAdditions != null)
            {
                foreach (Monosaccharide manual in result.ManualAdditions)
                {
                    listDistances.Add(manual);
                }
            }

            //手動にアミノ酸
            if (result.ManualAminoAcidAdditions != null)
            {
                foreach (AminoAcid manual in result.ManualAminoAcidAdditions)
                {
                    listDistances.Add(manual);
                }
            }

            //Peak情報
            if (result.PeakDistances != null)
            {
                foreach (PeakDistance peakDistance in result.PeakDistances)
                {
                    listDistances.Add(peakDistance);
                }
            }
            for (int i = 0; i < pSelectAssignSrc.Count; i++)
            {

                boolIsFlag = false;
                // Looping over the snapshot listDistances, not over the Result lists, lets Remove
                // run inside the foreach without altering the collection being enumerated.
                foreach (PeakDistance peakAll in listDistances)
                {
                    if (peakAll is Monosaccharide)
                    {
                        var peak = (Monosaccharide)peakAll;
                        //位置が同じの場合
                        if (srcSelectPeakNum[i] == peak.SrcPeakNum &&
                            dstSelectPeakNum[i] == peak.DstPeakNum &&
                            ySelectPeakNum[i] == peak.LineY)
                        {
                            boolIsFlag = true;

                            result.ManualAdditions.Remove(peak);
                            break;
                        }
                    }
                    else if (peakAll is AminoAcid)
                    {
                        var peak = (AminoAcid)peakAll;
                        //位置が同じの場合
                        if (srcSelectPeakNum[i] == peak.SrcPeakNum &&
                            dstSelectPeakNum[i] == peak.DstPeakNum &&
                            ySelectPeakNum[i] == peak.LineY)
                        {
                            boolIsFlag = true;
                            result.ManualAminoAcidAdditions.Remove(peak);
                            break;
                        }
                    }
                    else
                    {
                        var peak = peakAll;
                        //位置が同じの場合
                        if (srcSelectPeakNum[i] == peak.SrcPeakNum &&
                            dstSelectPeakNum[i] == peak.DstPeakNum &&
                            ySelectPeakNum[i] == peak.LineY)
                        {
                            boolIsFlag = true;
                            result.PeakDistances.Remove(peak);
                            break;
                        }
                    }
                }
                if (glycoaminos != null && !boolIsFlag)
                {
                    for (int j = 0; j < glycoaminos.Count; j++)
                    {
                        if (pSelectAssignSrc[i] == glycoaminos[j].Src &&
                            pSelectAssignDst[i] == glycoaminos[j].Dst)
                        {
                            boolIsFlag = true;
                            DataSelector.DeleteMonosaccharide(graphView.Analysis, MsOneGraph.SelectedScan.Num,
                                (Monosaccharide)glycoaminos[j].Assign);
                            // Recording the arrow in result.Dels makes SetData drop it later even
                            // after its coordinates are recomputed.
                            result.Dels.Add(glycoaminos[j]);

                            glycoaminos.RemoveAt(j);
                            intDelGlycoaminos.Add(j);

                            #region 削除された座標を保持する
                            var tempDelGlycoaminos = getDelGlycoaminosByScanNum(MsOneGraph.SelectedScan.Num);
                            pDelGlycoaminosSrc = tempDelGlycoaminos[0];
                            pDelGlycoaminosDst = tempDelGlycoaminos[1];
                            pDelGlycoaminosSrc.Add(pSelectAssignSrc[i]);
                            pDelGlycoaminosDst.Add(pSelectAssignDst[i]);
                            #endregion
                            break;
                        }
                    }
                }
            }
            pSelectAssignSrc.Clear();
            pSelectAssignDst.Clear();

            srcSelectPeakNum.Clear();
            dstSelectPeakNum.Clear();

            ySelectPeakNum.Clear();


            Draw();

        }

        /// <summary>
        /// Turns the selection into one Fix entry. The selection is sorted by source peak, the temp
        /// copies are given row levels by SetLineY, and each matched record is copied with its new
        /// level into the Fix and removed from its original list. The Fix is appended to the
        /// Result, the scan group root is marked as Fix-identified, and the plot is redrawn.
        /// </summary>
        private void btnFix_Click(object sender, EventArgs e)
        {
            fraMenu.Visible = false;

            if (pSelectAssignSrc.Count == 0) return;

            bool boolIsFlag;

            Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);
            List<PeakDistance> listDistances = new List<PeakDistance>();

            //手動に単糖
            if (result.ManualAdditions != null)
            {
                foreach (Monosaccharide manual in result.ManualAdditions)
                {
                    listDistances.Add(manual);
                }
            }

            //手動にアミノ酸
            if (result.ManualAminoAcidAdditions != null)
            {
                foreach (AminoAcid manual in result.ManualAminoAcidAdditions)
                {
                    listDistances.Add(manual);
                }
            }

            //Peak情報
            if (result.PeakDistances != null)
            {
                foreach (PeakDistance peakDistance in result.PeakDistances)
                {
                    listDistances.Add(peakDistance);
                }
            }
            //12/5
            Point pTemp;
            float fYtemp;
            int intTemp;
            pSelectAssignSrcTemp = new List<Point>();
            pSelectAssignDstTemp = new List<Point>();
            srcSelectPeakNumTemp = new List<int>();
            dstSelectPeakNumTemp = new List<int>();
            ySelectPeakNumTemp = new List<float>();
            // Selection sort on source peak that swaps all five parallel lists together, so index
            // i is final once the inner loop ends. For example, sources [5, 2, 8]: i = 0 swaps 5
            // and 2 to give [2, 5, 8] and copies 2; then 5 and 8 follow.
            for (int i = 0; i < srcSelectPeakNum.Count; i++)
            {
                for (int j = i + 1; j < srcSelectPeakNum.Count; j++)
                {
                    if (srcSelectPeakNum[i] > srcSelectPeakNum[j])
                    {
                        pTemp = pSelectAssignSrc[i];
                        pSelectAssignSrc[i] = pSelectAssignSrc[j];
                        pSelectAssignSrc[j] = pTemp;

                        pTemp = pSelectAssignDst[i];
                        pSelectAssignDst[i] = pSelectAssignDst[j];
                        pSelectAssignDst[j] = pTemp;

                        fYtemp = ySelectPeakNum[i];
                        ySelectPeakNum[i] = ySelectPeakNum[j];
                        ySelectPeakNum[j] = fYtemp;

                        intTemp = srcSelectPeakNum[i];
                        srcSelectPeakNum[i] = srcSelectPeakNum[j];
                        srcSelectPeakNum[j] = intTemp;

                        intTemp = dstSelectPeakNum[i];
                        dstSelectPeakNum[i] = dstSelectPeakNum[j];
                        dstSelectPeakNum[j] = intTemp;
                    }
                }


                pSelectAssignSrcTemp.Add(pSelectAssignSrc[i]);
                pSelectAssignDstTemp.Add(pSelectAssignDst[i]);
                srcSelectPeakNumTemp.Add(srcSelectPeakNum[i]);
                dstSelectPeakNumTemp.Add(dstSelectPeakNum[i]);
                ySelectPeakNumTemp.Add(ySelectPeakNum[i]);


                // A PeakDistance with the sorted peak numbers is saved per scan so SetData can
                // copy them back onto the fixed annotations.
                List<PeakDistance> lstPeak = getListPeakNumByScanNum(this.MsOneGraph.SelectedScan.Num);
                PeakDistance peak = new PeakDistance(srcSelectPeakNum[i], dstSelectPeakNum[i]);
                peak.SrcPeakNumTemp = srcSelectPeakNum[i];
                peak.DstPeakNumTemp = dstSelectPeakNum[i];
                lstPeak.Add(peak);
            }


            // Fills ySelectPeakNumTemp with row levels, starting at intLineY.
            SetLineY();




            //12/5
            //1. ユーザー手動に追加した注釈を固定Fix追加をし
            //2. 自動的に識別した注釈を固定Fix追加
            Fix modify = new Fix();
            for (int i = 0; i < pSelectAssignSrc.Count; i++)
            {
                boolIsFlag = false;
                foreach (PeakDistance peakAll in listDistances)
                {
                    if (peakAll is Monosaccharide)
                    {
                        var peak = (Monosaccharide)peakAll;
                        //位置が同じの場合
                        if (srcSelectPeakNum[i] == peak.SrcPeakNum &&
                            dstSelectPeakNum[i] == peak.DstPeakNum &&
                            ySelectPeakNum[i] == peak.LineY)
                        {
                            // Records are matched on the original level, ySelectPeakNum, while the
                            // copy gets the new row level from ySelectPeakNumTemp at the same
                            // sorted index.
                            var last = new Monosaccharide(peak.SrcPeakNum, peak.DstPeakNum,
                                peak.Type.Copy(), peak.Charge);
                            last.LineY = ySelectPeakNumTemp[i];
                            modify.Monosaccharides.Add(last);

                            boolIsFlag = true;
                            result.ManualAdditions.Remove(peak);
                            break;
                        }
                    }
                    else if (peakAll is AminoAcid)
                    {
                        var peak = (AminoAcid)peakAll;
                        //位置が同じの場合
                        if (srcSelectPeakNum[i] == peak.SrcPeakNum &&
                            dstSelectPeakNum[i] == peak.DstPeakNum &&
                            ySelectPeakNum[i] == peak.LineY)
                        {
                            modify.AminoAcids.Add(new AminoAcid(peak.SrcPeakNum, peak.DstPeakNum, peak.Type.Copy()));
                            modify.AminoAcids[modify.AminoAcids.Count - 1].LineY = ySelectPeakNumTemp[i];

                            boolIsFlag = true;
                            result.ManualAminoAcidAdditions.Remove(peak);
                            break;
                        }
                    }
                    else
                    {
                        var peak = peakAll;
                        //位置が同じの場合
                        if (srcSelectPeakNum[i] == peak.SrcPeakNum &&
                            dstSelectPeakNum[i] == peak.DstPeakNum &&
                            ySelectPeakNum[i] == peak.LineY)
                        {
                            modify.PeakDistances.Add(new PeakDistance(peak.SrcPeakNum, peak.DstPeakNum));
                            modify.PeakDistances[modify.PeakDistances.Count - 1].LineY = ySelectPeakNumTemp[i];

                            boolIsFlag = true;
                            result.PeakDistances.Remove(peak);
                            break;
                        }
                    }
                }
                if (glycoaminos != null && !boolIsFlag)
                {
                    for (int j = 0; j < glycoaminos.Count; j++)
                    {
                        if (pSelectAssignSrc[i] == glycoaminos[j].Src &&
                            pSelectAssignDst[i] == glycoaminos[j].Dst)
                        {
                            var mono = (Monosaccharide)glycoaminos[j].Assign;
                            // Automatic arrows are copied with both peak numbers one lower,
                            // matching the shift that SetData undoes when it compares fixed
                            // entries with automatic ones.
                            var last = new Monosaccharide(mono.SrcPeakNum - 1, mono.DstPeakNum - 1, mono.Type.Copy(), mono.Charge);
                            last.LineY = ySelectPeakNumTemp[i];
                            modify.Monosaccharides.Add(last);

                            boolIsFlag = true;
                            DataSelector.DeleteMonosaccharide(graphView.Analysis, MsOneGraph.SelectedScan.Num,
                                (Monosaccharide)glycoaminos[j].Assign);
                            glycoaminos.RemoveAt(j);
                            intDelGlycoaminos.Add(j);
                            #region 削除された座標を保持する
                            var tempDelGlycoaminos = getDelGlycoaminosByScanNum(MsOneGraph.SelectedScan.Num);
                            pDelGlycoaminosSrc = tempDelGlycoaminos[0];
                            pDelGlycoaminosDst = tempDelGlycoaminos[1];
                            pDelGlycoaminosSrc.Add(pSelectAssignSrc[i]);
                            pDelGlycoaminosDst.Add(pSelectAssignDst[i]);
                            #endregion
                            break;
                        }
                    }
                }
            }
            pSelectAssignSrc.Clear();
            pSelectAssignDst.Clear();

            srcSelectPeakNum.Clear();
            dstSelectPeakNum.Clear();

            ySelectPeakNum.Clear();


            
            pSelectAssignSrcTemp.Clear();
            pSelectAssignDstTemp.Clear();

            srcSelectPeakNumTemp.Clear();
            dstSelectPeakNumTemp.Clear();

            ySelectPeakNumTemp.Clear();

            result.Fixs.Add(modify);
            // The Fix-identified mark goes on the result of the scan group's root, not on the
            // current scan's result.
            int scanNum = result.Scan.GetGroupRoot().Num;
            Result re = graphView.Analysis.GetResult(scanNum);
            re.ScanGroupInfo.IdentifiedType = IdentifiedType.Fix;
            Draw();
        }

        /// <summary>
        /// Greedy row packing over the sorted temp lists. Each pass starts a chain with the first
        /// unplaced entry and then appends entries that start exactly where the chain ends, or
        /// later when IsDstMax allows. Placed entries get the current intLineY and are marked with
        /// -1000 in both peak lists. After a pass that placed anything, intLineY drops by 5 and the
        /// method recurses. For example, (2,5), (3,4), (5,7) give rows 115, 110, 115, and intLineY
        /// ends at 105.
        /// </summary>
        private void SetLineY()
        {
            //目安
            int nullValue = -1000;
            int srcTar = nullValue;
            int dstTar = nullValue;
            bool IsFlag = false;

            for (int i = 0; i < srcSelectPeakNumTemp.Count; i++)
            {
                if (srcSelectPeakNumTemp[i] == nullValue)
                {
                    continue;
                }
                IsFlag = true;
                if (srcTar == nullValue)
                {
                    srcTar = srcSelectPeakNumTemp[i];
                    dstTar = dstSelectPeakNumTemp[i];

                    ySelectPeakNumTemp[i] = intLineY;
                    srcSelectPeakNumTemp[i] = nullValue;
                    dstSelectPeakNumTemp[i] = nullValue;
                }
                else
                {
                    if (dstTar == srcSelectPeakNumTemp[i])
                    {
                        srcTar = srcSelectPeakNumTemp[i];
                        dstTar = dstSelectPeakNumTemp[i];

                        ySelectPeakNumTemp[i] = intLineY;
                        srcSelectPeakNumTemp[i] = nullValue;
                        dstSelectPeakNumTemp[i] = nullValue;
                    }
                    else
                    {
                        if (dstTar < srcSelectPeakNumTemp[i] && IsDstMax(srcSelectPeakNumTemp[i],
                            dstSelectPeakNumTemp[i], nullValue))
                        {
                            srcTar = srcSelectPeakNumTemp[i];
                            dstTar = dstSelectPeakNumTemp[i];

                            ySelectPeakNumTemp[i] = intLineY;
                            srcSelectPeakNumTemp[i] = nullValue;
                            dstSelectPeakNumTemp[i] = nullValue;
                        }
                    }
                }
            }
            // The recursion stops after a pass that finds every entry placed; that pass still
            // leaves intLineY 5 below the last row used.
            if (IsFlag)
            {
                intLineY -= 5;
                SetLineY();
            }


        }
        /// <summary>
        /// 記録された行数を上げるかどうかを判断
        /// </summary>
        /// <param name="intS"></param>
        /// <param name="intE"></param>
        /// <param name="intNull"></param>
        /// <returns></returns>
        private bool IsDstMax(int intS, int intE, int intNull)
        {
            for (int i = 0; i < srcSelectPeakNumTemp.Count; i++)
            {
                if (srcSelectPeakNumTemp[i] == intNull)
                {
                    continue;
                }

                if ((intS > srcSelectPeakNumTemp[i] && intE < dstSelectPeakNumTemp[i])
                    || intS == dstSelectPeakNumTemp[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same row packing as SetLineY, but it compares the pixel X of the temp point lists and
        /// marks placed entries with the point (-100, -100).
        /// </summary>
        private void SetLineY1()
        {
            //目安
            Point nullValue = new Point(-100, -100);
            Point pStartTar = nullValue;
            Point pEndTar = nullValue;
            bool IsFlag = false;

            for (int i = 0; i < pSelectAssignSrcTemp.Count; i++)
            {
                if (pSelectAssignSrcTemp[i] == nullValue)
                {
                    continue;
                }
                IsFlag = true;
                if (pStartTar == nullValue)
                {
                    pStartTar = pSelectAssignSrcTemp[i];
                    pEndTar = pSelectAssignDstTemp[i];

                    ySelectPeakNumTemp[i] = intLineY;
                    pSelectAssignSrcTemp[i] = nullValue;
                    pSelectAssignDstTemp[i] = nullValue;
                }
                else
                {
                    if (pEndTar.X == pSelectAssignSrcTemp[i].X)
                    {
                        pStartTar = pSelectAssignSrcTemp[i];
                        pEndTar = pSelectAssignDstTemp[i];

                        ySelectPeakNumTemp[i] = intLineY;
                        pSelectAssignSrcTemp[i] = nullValue;
                        pSelectAssignDstTemp[i] = nullValue;
                    }
                    else
                    {
                        if (pEndTar.X < pSelectAssignSrcTemp[i].X && IsDstMax1(pSelectAssignSrcTemp[i],
                            pSelectAssignDstTemp[i], nullValue))
                        {
                            pStartTar = pSelectAssignSrcTemp[i];
                            pEndTar = pSelectAssignDstTemp[i];

                            ySelectPeakNumTemp[i] = intLineY;
                            pSelectAssignSrcTemp[i] = nullValue;
                            pSelectAssignDstTemp[i] = nullValue;
                        }
                    }
                }
            }
            if (IsFlag)
            {
                intLineY -= 5;
                SetLineY1();
            }


        }

        /// <summary>
        /// Pixel counterpart of IsDstMax: refuses when an unplaced pair encloses pS to pE in X or
        /// ends at pS.X.
        /// </summary>
        private bool IsDstMax1(Point pS, Point pE, Point pNull)
        {
            for (int i = 0; i < pSelectAssignSrcTemp.Count; i++)
            {
                if (pSelectAssignSrcTemp[i] == pNull)
                {
                    continue;
                }

                if ((pS.X > pSelectAssignSrcTemp[i].X && pE.X < pSelectAssignDstTemp[i].X) ||
                     pS.X == pSelectAssignDstTemp[i].X)
                    return false;

            }
            return true;
        }

        /// <summary>
        /// Creates the hidden choice dialog, 175 by 90 pixels, with a combo box and OK and Cancel
        /// buttons, and adds it to the parent panel; pb_MouseUp fills the combo and shows the
        /// dialog.
        /// </summary>
        internal void CreateDialogSelectAssign()
        {
            fraAssign = new GroupBox();
            cboAssign = new ComboBox();
            btnOKAssign = new Button();
            btnCancelAssign = new Button();

            #region [fraAssign]
            fraAssign.SuspendLayout();
            fraAssign.Controls.Add(cboAssign);
            fraAssign.Controls.Add(btnOKAssign);
            fraAssign.Controls.Add(btnCancelAssign);
            fraAssign.Location = new Point(100, 0);
            fraAssign.Name = "fraAssign";
            fraAssign.Size = new Size(175, 90);
            fraAssign.TabIndex = 0;
            fraAssign.TabStop = false;
            fraAssign.Visible = false;

            fraAssign.BringToFront();
            parentPanel.Controls.Add(fraAssign);
            #endregion [fraAssign]

            #region [cboAssign]
            cboAssign.FormattingEnabled = true;
            cboAssign.Location = new Point(6, 19);
            cboAssign.Name = "cboAssign";
            cboAssign.Size = new Size(157, 21);
            cboAssign.TabIndex = 0;
            fraAssign.Controls.Add(cboAssign);
            #endregion [cboAssign]

            #region [btnOKAssign]
            btnOKAssign.Location = new Point(18, 52);
            btnOKAssign.Name = "btnOKAssign";
            btnOKAssign.Size = new Size(56, 23);
            btnOKAssign.TabIndex = 1;
            btnOKAssign.Text = GraphViewSettings.BUTTON_OK;
            btnOKAssign.UseVisualStyleBackColor = true;
            btnOKAssign.Click += new EventHandler(btnOKAssign_Click);
            fraAssign.Controls.Add(btnOKAssign);
            #endregion [btnOKAssign]

            #region [btnCancelAssign]
            btnCancelAssign.Location = new Point(92, 52);
            btnCancelAssign.Name = "btnCancelAssign";
            btnCancelAssign.Size = new Size(57, 23);
            btnCancelAssign.TabIndex = 2;
            btnCancelAssign.Text = GraphViewSettings.BUTTON_CANCEL;
            btnCancelAssign.UseVisualStyleBackColor = true;
            btnCancelAssign.Click += new EventHandler(btnCancelAssign_Click);
            fraAssign.Controls.Add(btnCancelAssign);
            #endregion [btnCancelAssign]
        }

        private void btnOKAssign_Click(object sender, EventArgs e)
        {
            fraAssign.Visible = false;
            // Returns without changes when no candidates remain, the index is out of range or no
            // scan is selected.
            if (resultAssigns == null ||
                cboAssign.SelectedIndex < 0 || cboAssign.SelectedIndex > resultAssigns.Count - 1
                || MsOneGraph.SelectedScan == null)
                return;
            Result result = graphView.Analysis.GetResult(MsOneGraph.SelectedScan.Num);

            PeakDistance peakDistance = resultAssigns[cboAssign.SelectedIndex];

            // The chosen candidate gets the level taken at the mouse press that began the drag.
            // Only monosaccharide and amino-acid candidates are stored, each in its own manual
            // list.
            peakDistance.LineY = coordinatesY;
            if (peakDistance is Monosaccharide)
            {
                result.ManualAdditions.Add((Monosaccharide)peakDistance);
            }
            else if (peakDistance is AminoAcid)
            {
                result.ManualAminoAcidAdditions.Add((AminoAcid)peakDistance);
            }
            Draw();
        }

        private void btnCancelAssign_Click(object sender, EventArgs e)
        {
            resultAssigns.Clear();
            fraAssign.Visible = false;
        }
        #endregion
        /// <summary>
        /// 矢印を表示
        /// </summary>
        /// <param name="g">Graphicsオブジェクト</param>
        /// <param name="pS">変換後の始点座標</param>
        /// <param name="pE">変換後の終点座標</param>
        internal override void DrawArrow(Graphics g, Point pS, Point pE)
        {
            if (graphView.GetSettings().GetTop() < pS.Y && pS.Y < graphView.GetSettings().GetTop() + msCoords.DotSize.Height)
            {
                Point pSeditY = new Point(pS.X, pS.Y);
                Point pEeditY = new Point(pE.X, pE.Y);
                //フレーム外の座標を調整
                bool isOutPointS = false;
                bool isOutPointE = false;
                if (!IsInFrame(pS))
                {
                    pSeditY.X = graphView.GetSettings().GetLeft();
                    isOutPointS = true;
                }
                if (!IsInFrame(pE))
                {
                    pEeditY.X = graphView.GetSettings().GetLeft() + msCoords.DotSize.Width;
                    isOutPointE = true;
                }

                //どちらもフレーム外 -> 矢印を表示しない
                if (isOutPointS && isOutPointE)
                {
                    return;
                }


                //矢印
                g.DrawLine(pen, pSeditY, pEeditY);

                //矢印表示Left部(SrcPeakNum用)
                int intDelLeft = graphView.GetSettings().GetLeft();
                //矢印表示Right部(DstPeakNum用)
                int intDelRight = graphView.GetSettings().GetRight();

                if (graphView.GetSettings().GetLeft() < pS.X)
                {
                    Point pSedit = new Point(pS.X + 4, pS.Y + 2);
                    if (IsInFrame(pSedit))
                    {
                        g.DrawLine(pen, pS, pSedit);
                    }
                    Point pSeditI = new Point(pS.X + 4, pS.Y - 2);
                    if (IsInFrame(pSeditI))
                    {
                        g.DrawLine(pen, pS, pSeditI);
                    }
                }

                // The end head needs the end X to be more than 4 pixels right of the left margin
                // and left of the picture width minus the right margin.
                if (graphView.GetSettings().GetLeft() + 4 < pE.X && pE.X < GetPictureBoxSize().Width - graphView.GetSettings().GetRight())
                {
                    Point TPedit = new Point(pE.X - 4, pE.Y + 2);
                    if (IsInFrame(TPedit))
                    {
                        g.DrawLine(pen, pE, TPedit);
                    }
                    Point pEeditI = new Point(pE.X - 4, pE.Y - 2);
                    //矢印をフレーム内だったら、描く
                    if (IsInFrame(pEeditI))
                    {
                        g.DrawLine(pen, pE, pEeditI);
                    }
                }
            }
        }
    }
}
