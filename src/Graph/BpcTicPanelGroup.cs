/*
 * Builds one graph panel inside a slot of the graph view's split-container group. The panel has a
 * row of minimize, up, down and default buttons above a picture box. The picture box shows a
 * framed stick plot drawn from a BpcTicCoords object, either to a bitmap or to a
 * PostscriptBuilder. SetSpecific must supply the coordinates object and the labels before any
 * drawing. SetData runs at the start of every DrawAll and DrawAllForPS: it refreshes the dot size,
 * may restore saved ranges and intensity level from the graph view's status, and converts each
 * plot-space list into picture-box points. Mouse drags zoom, clicks select peaks or step the
 * intensity, and arrow keys match the up and down buttons; each writes the ranges back through
 * SaveXYCoords so the next SetData reuses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class BpcTicPanelGroup:PanelGroup
    {

        /// <summary>
        /// Smallest picture-box height used for export. Both bitmap and PostScript export grow a
        /// shorter box to this height while drawing, and GetPanelSize reports it, so a panel 100 px
        /// high exports as 160 px high.
        /// </summary>
        public const int ExportMinHeight = 160;
        /// <summary>
        /// Plot-space model holding the ranges, dot size and peak data. It stays null until
        /// SetSpecific runs, and every drawing, conversion and clamping method reads it.
        /// </summary>
        protected BpcTicCoords bpcTicCoords;
        /// <summary>
        /// Index returned by GetClickedPeak for the last single left click in pb_MouseUp; -1 means
        /// the click hit no peak.
        /// </summary>
        protected int clickedID=-1;
        private BpcTicOneGraph bpcTicOneGraph;

        /// <summary>
        /// Owning graph whose IdOneGraph indexes the saved status entries in SetData, SaveXYCoords
        /// and defaultButton_Click, so it must be assigned before the first draw or click.
        /// </summary>
        internal BpcTicOneGraph BpcTicOneGraph
        {
          get { return bpcTicOneGraph; }
          set { bpcTicOneGraph = value; }
        }
 







        //パネルの生成
        internal BpcTicPanelGroup(GraphView graphView, int id)
        {
            // Takes over the split-container panel at index id and starts with no difference
            // display, no focus and intensity level 0.
            diffRepresentativeID = -1;

            // Button positions scale with the font size: the up, down and default buttons sit at
            // 4, 7 and 12 button widths, so font size 9 puts them at x = 36, 63 and 108.
            buttonWidth = graphView.GetSettings().GetFontSize();
            intensityLevel = 0;
            stringFormat = new System.Drawing.StringFormat();
            this.id = id;
            this.graphView = graphView;
            parentPanel = graphView.GetSplitContainerGroup().Panels[id]; ;
            // Clearing the slot first means the new buttons and panels are the only controls in
            // it.
            parentPanel.Controls.Clear();
            isUseDifferent = false;
            isFocus = false;

            //最小化ボタンの生成
            isMinimizeMode = parentPanel.Height <= 26;
            // A parent 26 px high or less counts as minimized, and the minimize button's text
            // shows that state; parentPanel_Resize applies the same threshold on every resize.
            minimizeButton = new System.Windows.Forms.Button();
            DoButtonSettings(minimizeButton, 0,0, isMinimizeMode ? GraphViewSettings.BUTTON_MINIMIZE : GraphViewSettings.BUTTON_NOT_MINIMIZE, graphView);
            minimizeButton.Click += new System.EventHandler(minimizeButton_Click);
            parentPanel.Controls.Add(minimizeButton);

            upButton = new System.Windows.Forms.Button();
            DoButtonSettings(upButton, buttonWidth * 4,0, GraphViewSettings.BUTTON_UP, graphView);
            upButton.Click += new System.EventHandler(upButton_Click);
            parentPanel.Controls.Add(upButton);

            downButton = new System.Windows.Forms.Button();
            DoButtonSettings(downButton, buttonWidth * 7, 0, GraphViewSettings.BUTTON_DOWN, graphView);
            downButton.Click += new System.EventHandler(downButton_Click);
            parentPanel.Controls.Add(downButton);

            defaultButton = new System.Windows.Forms.Button();
            DoButtonSettings(defaultButton, buttonWidth * 12,0, GraphViewSettings.BUTTON_DEFAULT, graphView);
            defaultButton.Click += new System.EventHandler(defaultButton_Click);
            parentPanel.Controls.Add(defaultButton);

            basePanel = new Panel();
            // The base panel fills the parent below the button row, so its height is the parent
            // height minus buttonHeight.
            DoPanelSettings(basePanel, parentPanel.Width, parentPanel.Height - buttonHeight);
            parentPanel.Controls.Add(basePanel);

            //ピクチャーボックス
            pictBox = new PictureBox();
            DoPictureBoxSettings(pictBox);
            basePanel.Controls.Add(pictBox);
            // These handlers provide the cursor readout and drag preview, the start and end of
            // drags and clicks, and arrow-key intensity steps on the focused panel.
            pictBox.MouseMove += new MouseEventHandler(pb_MouseMove);
            pictBox.MouseDown += new MouseEventHandler(pb_MouseDown);
            pictBox.MouseUp += new MouseEventHandler(pb_MouseUp);
            pictBox.KeyUp += new KeyEventHandler(OnKeyUp);

            // Every resize of the slot recomputes the picture-box size and minimize state,
            // redistributes the shared saved heights when IsResize is set, and redraws.
            parentPanel.Resize += new EventHandler(parentPanel_Resize);
        }

        /// <summary>
        /// Copies the information lines and axis labels from the BpcTic source and keeps the
        /// coordinates object for later drawing. When difference display is off, the representative
        /// peak is cleared so SetData picks the ordinary labels. Nothing is drawn here; a later
        /// Draw or export builds the image.
        /// </summary>
        internal virtual void SetSpecific(BpcTic bpcTic, BpcTicCoords bpcTicCoords)
        {
            informations = bpcTic.GetInformations();
            xLabel = bpcTic.GetXLabel();
            yLabel = bpcTic.GetYLabel();
            if (!isUseDifferent) diffRepresentativeID = -1;
            this.bpcTicCoords = bpcTicCoords;
        }

        //描画データをセット
        protected virtual void SetData()
        {
            //表示点数の更新（選択部分に依存）
            bpcTicCoords.DotSize = GetCoordsSize();
            //一つ前のグラフが選択状態なら状態を継承
            int treeNodeLevel = graphView.TreeNodeLevel;
            // The saved status is found through the tree node level, the index into the level-2
            // lists, and this graph's IdOneGraph.
            int idxOfTreeNodeLevel2 = graphView.IndexOfTreeNodeLevel2;
            int idOneGraph = BpcTicOneGraph.IdOneGraph;
            Range selectedXR = null; Range selectedYR = null;
            Range selectedXU = null; Range selectedYU = null;
            int selectedIntensityLevel = 0;
            // Level -1 consults no saved status. Levels 0 and 1 share the single GraphStatusL1
            // list, and level 2 uses the list chosen by IndexOfTreeNodeLevel2. SaveXYCoords writes
            // to the same slots.
            if (treeNodeLevel != -1)
            {
                if (treeNodeLevel == 1 || treeNodeLevel == 0)
                {

                    selectedXR = graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].XR;
                    selectedYR = graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].YR;
                    selectedXU = graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].XU;
                    selectedYU = graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].YU;
                    selectedIntensityLevel = graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].IntensityLevel;
                }
                else if (treeNodeLevel == 2)
                {

                    selectedXR = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].XR;
                    selectedYR = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].YR;
                    selectedXU = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].XU;
                    selectedYU = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].YU;
                    selectedIntensityLevel = graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].IntensityLevel;

                }
            }

            // Saved ranges replace the current ones only when all four exist and neither an
            // intensity step (isUpDown) nor a focus change is under way. During an up or down step
            // the coordinates already hold the new range and the status still holds the old one,
            // so restoring would undo the step.
            if (selectedXR != null && selectedYR != null && selectedXU != null && selectedYU != null && !isUpDown && !graphView.IsChangeFocus)
            {
                //現在の描画レンジを設定
                bpcTicCoords.XR = selectedXR;
                bpcTicCoords.YR = selectedYR;
                bpcTicCoords.XU = selectedXU;
                bpcTicCoords.YU = selectedYU;
                intensityLevel = selectedIntensityLevel;
            }


            //ドットのY値（ポイントに変換）を取得
            values = GetFromCoords(bpcTicCoords.GetInDotValues());
            ////ドットの色を取得
            colors = bpcTicCoords.GetInDotColors();
            //ドットの極性を取得
            polarities = bpcTicCoords.GetInDotPolarities();
            //差ラベルの取得
            if (isUseDifferent && diffRepresentativeID != -1)
            {
                // With difference display on and a representative peak chosen, the labels come
                // from GetDiffLabels for that peak; otherwise the ordinary label set is used.
                labels = GetFromCoords(bpcTicCoords.GetDiffLabels(diffRepresentativeID));
            }
            else
            {
                labels = GetFromCoords(bpcTicCoords.GetLabels(0,true));
            }
            //X目盛りの情報取得(座標に変換)
            xScales = GetFromCoords(bpcTicCoords.GetXScales());
            // The StringPoint overload keeps each tick text and converts only its position, so the
            // scale texts end up in picture coordinates like the tick points.
            xScaleTexts = GetFromCoords(bpcTicCoords.GetXScaleTexts());
            yScales = GetFromCoords(bpcTicCoords.GetYScales());
            yScaleTexts = GetFromCoords(bpcTicCoords.GetYScaleTexts());

           
        }



        /// <summary>
        /// Builds a fresh bitmap and shows it, and only then disposes the previous one, so the
        /// picture box never holds a disposed image. bitmapBase stays the clean plot that
        /// pb_MouseMove copies before adding its overlay.
        /// </summary>
        internal void Draw()
        {
            System.Drawing.Bitmap old = bitmapBase;
            bitmapBase = DrawAll();
            pictBox.Image = bitmapBase;
            if (old != null)
                old.Dispose();
        }


        //全部を描画
        internal System.Drawing.Bitmap DrawAll()
        {
            //描画データをセット
            SetData();
            //現状のを保存
            System.Drawing.Bitmap currentImage = new Bitmap(pictBox.Width, pictBox.Height);

            // The bitmap takes the current picture-box size, so GetPlotAsBitmapForExport can raise
            // the height before calling this method to get a taller image.
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(currentImage);
            //パネルを描画
            g.Clear(System.Drawing.Color.White);

            // A focused panel takes keyboard focus so arrow keys reach OnKeyUp. It also gets a red
            // box reaching from 38 px above the frame top to 26 px past the frame's right and
            // bottom edges.
            if (isFocus)
            {
                pictBox.Focus();
                SetPen(System.Drawing.Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                DrawRectangle(g, new System.Drawing.Point(0, graphView.GetSettings().GetTop() - 38),
                          new System.Drawing.Point(graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width + 26,
                          graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height + 26));
            }

            //枠を描画
            SetPen(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
            // The frame starts at the settings' left and top margins and spans DotSize. With left
            // 60, top 40 and DotSize 400×200 it runs from (60,40) to (460,240).
            System.Drawing.Point lT = new System.Drawing.Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop());
            System.Drawing.Point lU = new System.Drawing.Point(graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width, graphView.GetSettings().GetTop());
            System.Drawing.Point rT = new System.Drawing.Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height);
            System.Drawing.Point rU = new System.Drawing.Point(graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width, graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height);
            DrawLine(g, lT, lU);
            DrawLine(g, lU, rU);
            DrawLine(g, rU, rT);
            DrawLine(g, rT, lT);

            SetFontBrush(new System.Drawing.Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()),
               System.Drawing.Brushes.Black);//フォントセット

            //軸ラベルを取得
            if (xLabel != null)
            {
                SetStringFormat(0, 1); //文字配置を変えて、
                DrawText(g, xLabel, new System.Drawing.Point(pictBox.Width / 2, pictBox.Height)); //図の下の中央に描画する
            }
            if (yLabel != null)
            {
                SetStringFormat(0, -1); //文字配置を変えて、
                DrawText(g, yLabel, new System.Drawing.Point(0, pictBox.Height / 2), -90); //図の左の中央に90度傾けて描画する
            }
            //X目盛りを取得
            if (xScales != null)
            {
                System.Drawing.Point tmp; System.Drawing.Point under;
                // Minor X ticks point downward from each scale point and are 60% of the tick size.
                // With tick size 10 they are 6 px long, while the labelled ticks below are 10 px.
                for (int i = 0; i < xScales.Count; i++)
                {
                    tmp = xScales[i];
                    under = new System.Drawing.Point(tmp.X, tmp.Y + (int)(graphView.GetSettings().GetTickSize() * 0.6));
                    DrawLine(g, tmp, under);
                }
            }
            // Labelled X ticks use the full tick size, and each text is placed at the tick's lower
            // end with this alignment.
            SetStringFormat(0, -1);
            if (xScaleTexts != null)
            {
                StringPoint tmp; System.Drawing.Point mP; System.Drawing.Point tick; System.Drawing.Point under;
                for (int i = 0; i < xScaleTexts.Count; i++)
                {
                    tmp = xScaleTexts[i];
                    mP = new System.Drawing.Point(tmp.P.X, tmp.P.Y + graphView.GetSettings().GetTickSize());
                    DrawText(g, tmp.T, mP);
                    tick = new System.Drawing.Point(tmp.P.X, tmp.P.Y);
                    under = new System.Drawing.Point(tick.X, tick.Y + graphView.GetSettings().GetTickSize());
                    DrawLine(g, tick, under);
                }

            }
            //Y目盛りを取得
            if (yScales != null)
            {
                System.Drawing.Point tmp; System.Drawing.Point under;
                for (int i = 0; i < yScales.Count; i++)
                {
                    tmp = yScales[i];
                    // Y ticks point left from each scale point; the minor ones are 60% of the tick
                    // size, truncated to whole pixels.
                    under = new System.Drawing.Point(tmp.X - (int)(graphView.GetSettings().GetTickSize() * 0.6), tmp.Y);
                    DrawLine(g, tmp, under);
                }
            }
            // Y tick texts are placed at the left end of a full-length tick, using this alignment
            // so they sit to the left of the frame.
            SetStringFormat(1, 0);
            if (yScaleTexts != null)
            {
                StringPoint tmp; System.Drawing.Point mP; System.Drawing.Point tick; System.Drawing.Point under;
                for (int i = 0; i < yScaleTexts.Count; i++)
                {
                    tmp = yScaleTexts[i];
                    mP = new System.Drawing.Point(tmp.P.X - graphView.GetSettings().GetTickSize(), tmp.P.Y);
                    DrawText(g, tmp.T, mP);
                    tick = new System.Drawing.Point(tmp.P.X, tmp.P.Y);
                    under = new System.Drawing.Point(tick.X - graphView.GetSettings().GetTickSize(), tick.Y);
                    DrawLine(g, tick, under);
                }
            }

            //情報を取得
            SetFontBrush(new System.Drawing.Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()),
                System.Drawing.Brushes.Black);//フォントセット
            SetStringFormat(-1, -1);
            if (informations != null)
            {
                int counter = 0; float max = 0;
                for (int i = 0; i < informations.Count; i++) //最大変長文字列を算出
                {
                    SizeF size = g.MeasureString(informations[i], font);
                    if (max < size.Width) max = size.Width;
                }
                for (int i = 0; i < informations.Count; i++)
                {
                    DrawText(g, informations[i],
                        new System.Drawing.Point(pictBox.Width - (int)max - graphView.GetSettings().GetRight(), 10 + counter), true);
                    counter += graphView.GetSettings().GetFontSize();
                }
            }



            //値があるならば値を得る
            DrawValues(g);
            //選択保持針を描画
            DrawSelectedPeak(g);

            //ラベル描画
            SetFontBrush(new System.Drawing.Font(graphView.GetSettings().GetFontName(),
                graphView.GetSettings().GetFontSize()), System.Drawing.Brushes.Gray);
            // Peak labels are drawn last, in gray, so they appear over the sticks and the
            // selection needle.
            SetStringFormat(0, 1);

            if (labels != null)
            {
                for (int i = 0; i < labels.Count; i++)
                {
                    DrawText(g, labels[i].T, labels[i].P);
                }
            }

            // Only the Graphics is disposed here. The returned bitmap belongs to the caller, and
            // Draw disposes it later when it replaces bitmapBase.
            g.Dispose();
            return currentImage;

        }

        //全部を描画(PS用)
        internal void DrawAllForPS(PostscriptBuilder psb)
        {
            //描画データをセット
            SetData();

            //枠を描画
            psb.setFramePoints(graphView.GetSettings().GetLeft(), GetPictureBoxSize().Width - graphView.GetSettings().GetRight());
            // Follows the same drawing order as DrawAll, after SetData refreshes the same data.
            // Pens, lines and texts go to the PostscriptBuilder instead of a Graphics. The frame
            // limits passed just above run from the left margin to the picture width minus the
            // right margin.
            if (isFocus)
            {
                psb.SetPen(System.Drawing.Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                psb.DrawRectangle(new System.Drawing.Point(0, graphView.GetSettings().GetTop() - 38),
                          new System.Drawing.Point(graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width + 26,
                          graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height + 26));
            }

            psb.SetPen(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
            System.Drawing.Point lT = new System.Drawing.Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop());
            System.Drawing.Point lU = new System.Drawing.Point(graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width, graphView.GetSettings().GetTop());
            System.Drawing.Point rT = new System.Drawing.Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height);
            System.Drawing.Point rU = new System.Drawing.Point(graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width, graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height);

            psb.DrawLine(lT, lU);
            psb.DrawLine(lU, rU);
            psb.DrawLine(rU, rT);
            psb.DrawLine(rT, lT);


            //軸ラベルを取得
            if (xLabel != null)
            {
                psb.SetStringFormat(0, 1); //文字配置を変えて、
                psb.DrawText(xLabel, new System.Drawing.Point(pictBox.Width / 2, pictBox.Height)); //図の下の中央に描画する
            }
            if (yLabel != null)
            {
                psb.SetStringFormat(0, -1); //文字配置を変えて、
                psb.DrawText(yLabel, new System.Drawing.Point(0, pictBox.Height / 2),90); //図の左の中央に90度傾けて描画する
            }
            //X目盛りを取得
            if (xScales != null)
            {
                System.Drawing.Point tmp; System.Drawing.Point under;
                for (int i = 0; i < xScales.Count; i++)
                {
                    tmp = xScales[i];
                    under = new System.Drawing.Point(tmp.X, tmp.Y + (int)(graphView.GetSettings().GetTickSize() * 0.6));
                    psb.DrawLine(tmp, under);
                }
            }
            psb.SetStringFormat(0, -1);
            if (xScaleTexts != null)
            {
                StringPoint tmp; System.Drawing.Point mP; System.Drawing.Point tick; System.Drawing.Point under;
                for (int i = 0; i < xScaleTexts.Count; i++)
                {
                    tmp = xScaleTexts[i];
                    mP = new System.Drawing.Point(tmp.P.X, tmp.P.Y + graphView.GetSettings().GetTickSize());
                    psb.DrawText(tmp.T, mP);
                    tick = new System.Drawing.Point(tmp.P.X, tmp.P.Y);
                    under = new System.Drawing.Point(tick.X, tick.Y + graphView.GetSettings().GetTickSize());
                    psb.DrawLine(tick, under);
                }

            }
            //Y目盛りを取得
            if (yScales != null)
            {
                System.Drawing.Point tmp; System.Drawing.Point under;
                for (int i = 0; i < yScales.Count; i++)
                {
                    tmp = yScales[i];
                    under = new System.Drawing.Point(tmp.X - (int)(graphView.GetSettings().GetTickSize() * 0.6), tmp.Y);
                    psb.DrawLine(tmp, under);
                }
            }
            psb.SetStringFormat(-1, 0);
            if (yScaleTexts != null)
            {
                StringPoint tmp; System.Drawing.Point mP; System.Drawing.Point tick; System.Drawing.Point under;
                for (int i = 0; i < yScaleTexts.Count; i++)
                {
                    tmp = yScaleTexts[i];
                    mP = new System.Drawing.Point(tmp.P.X - graphView.GetSettings().GetTickSize(), tmp.P.Y);
                    psb.DrawText(tmp.T, mP);
                    tick = new System.Drawing.Point(tmp.P.X, tmp.P.Y);
                    under = new System.Drawing.Point(tick.X - graphView.GetSettings().GetTickSize(), tick.Y);
                    psb.DrawLine(tick, under);
                }
            }

            //情報を取得
            psb.SetStringFormat(-1, -1);
            if (informations != null)
            {
                int counter = 0; float max = 0;
                for (int i = 0; i < informations.Count; i++)
                {

                    psb.DrawText(informations[i],
                        new System.Drawing.Point(pictBox.Width - (int)max - graphView.GetSettings().GetRight(), 10 + counter));
                    counter += graphView.GetSettings().GetFontSize();
                }
            }

   
             //値があるならば値を得る
            System.Drawing.Point p,q;
            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {

                    // A stick is drawn only when its polarity passes DataSelector.IsEffective for
                    // the view's polarity setting. Both ends are clamped to the frame, with the
                    // lower end on the frame bottom. The stick at IndexPrecursorMz is drawn blue
                    // and the others in their own colors.
                    if (DataSelector.IsEffective(polarities[i], graphView.GetUsePolarity()))
                    {
                        p = SetInFrame(values[i]);
                        q = SetInFrame(new System.Drawing.Point(p.X, graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height));
                        if (bpcTicCoords.IndexPrecursorMz == i)
                            psb.SetPen(System.Drawing.Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                        else
                            psb.SetPen(colors[i], 1, System.Drawing.Drawing2D.DashStyle.Solid);
                        psb.DrawLine(p, q);
                              
                    }
                }
            }




            //選択保持針を描画


            float nowSelectedTime = (graphView.GetTypeOfBPCTICGraph() == 2) ? graphView.GetSelectedSelectMSScanRetentionTime() : graphView.GetSelectedScanRetentionTime();
            System.Drawing.Point nowSelectedPoint;
            // For graph type 2 the time comes from the select-MS scan, otherwise from the selected
            // scan. A negative time means nothing is selected, so no needle is drawn.
            if (nowSelectedTime >= 0)
            {
                nowSelectedPoint = FromCoords(bpcTicCoords.GetPoint(nowSelectedTime));
                // The needle appears only when its point lies inside the frame, and it runs as a
                // red dotted line from that point up to the frame top.
                if (IsInFrame(nowSelectedPoint))
                {
                    psb.SetPen(System.Drawing.Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Dot);
                    q = new System.Drawing.Point(nowSelectedPoint.X, graphView.GetSettings().GetTop());
                    psb.DrawLine(nowSelectedPoint, q);
                }
            }
            


            //ラベル描画

            psb.SetStringFormat(0, 1);

            if (labels != null)
            {
                // Labels are drawn gray, and the builder is set back to black afterwards so that
                // anything it draws later is unaffected.
                psb.setAlpha(System.Drawing.Color.Gray);
                for (int i = 0; i < labels.Count; i++)
                {
                    psb.DrawText(labels[i].T, labels[i].P);
                }
                psb.setAlpha(System.Drawing.Color.Black);
            }

        }

        //データ部の描画
        internal virtual void DrawValues(System.Drawing.Graphics g)
        {
            // Draws one vertical stick per value, from the value's point down to the frame bottom.
            // SetInFrame clamps both ends, so a value above the Y range becomes a full-height
            // stick and a point left of the X range is drawn on the left frame edge.
            if (values != null)
            {
                for (int i = 0; i < values.Count; i++)
                {

                    if (DataSelector.IsEffective(polarities[i], graphView.GetUsePolarity()))
                    {  
                        System.Drawing.Point tmp = SetInFrame(values[i]); System.Drawing.Point under;
                        under = SetInFrame(new System.Drawing.Point(tmp.X, graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height));
                        if (bpcTicCoords.IndexPrecursorMz == i)
                            SetPen(System.Drawing.Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid); 
                        else
                            SetPen(colors[i], 1, System.Drawing.Drawing2D.DashStyle.Solid);
                        DrawLine(g, tmp, under);
                             
                    }
                }
            }
        }

        //選択保持針を描画
        internal virtual void DrawSelectedPeak(System.Drawing.Graphics g)
        {
            // Reads the selected scan's retention time; a negative value means no selection.
            // GetPoint turns the time into plot space and FromCoords into picture points. The red
            // dotted needle runs from there to the frame top only when that point is inside the
            // frame.
            float nowSelectedTime = graphView.GetSelectedScanRetentionTime();
            System.Drawing.Point nowSelectedPoint;
            if (nowSelectedTime >= 0)
            {
                nowSelectedPoint = FromCoords(bpcTicCoords.GetPoint(nowSelectedTime));
                if (IsInFrame(nowSelectedPoint))
                {
                    SetPen(System.Drawing.Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Dot);
                    System.Drawing.Point under = new System.Drawing.Point(nowSelectedPoint.X, graphView.GetSettings().GetTop());
                    DrawLine(g, nowSelectedPoint, under);
                }
            }
        }



        //位置関連
        
        //座標の位置をポイントで返す
        internal virtual System.Drawing.Point FromCoords(System.Drawing.Point cP)
        {
            // Plot space has its origin at the frame's lower-left corner with Y pointing up, while
            // picture space has Y pointing down. With left 60, top 40 and DotSize height 200, plot
            // point (10,50) maps to (70,190).
            return new System.Drawing.Point(graphView.GetSettings().GetLeft() + cP.X, graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height - cP.Y);
        }
        
        //ポイントの位置を座標で返す
        internal virtual System.Drawing.Point ToCoords(System.Drawing.Point p)
        {
            // Inverse of FromCoords: with the same settings, picture point (70,190) gives plot
            // point (10,50). The Y formula is its own inverse, so both directions use the same
            // expression.
            return new System.Drawing.Point(p.X - graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height - p.Y);
        }

        //座標をポイントに変換
        internal virtual List<System.Drawing.Point> GetFromCoords(List<System.Drawing.Point> coordsPoints)
        {
            // A null input gives null, so missing values or scales leave the field null and the
            // drawing loops skip it.
            if (coordsPoints == null) return null;
            List<System.Drawing.Point> returnValues = new List<System.Drawing.Point>();
            for (int i = 0; i < coordsPoints.Count; i++)
            {
                returnValues.Add(FromCoords(coordsPoints[i]));
            }
            return returnValues;
        }
        //座標をポイントに変換(StringPoint)
        internal virtual List<StringPoint> GetFromCoords(List<StringPoint> coordsStringPoints)
        {
            // Builds new StringPoint objects with the same text and a converted point; the input
            // list itself is not modified.
            List<StringPoint> returnValues = new List<StringPoint>();
            for (int i = 0; i < coordsStringPoints.Count; i++)
            {
                returnValues.Add(new StringPoint(coordsStringPoints[i].T, FromCoords(coordsStringPoints[i].P)));
            }
            return returnValues;
        }

        //点がフレーム内にある
        protected virtual bool IsInFrame(System.Drawing.Point p)
        {
            // All four bounds are inclusive, so points on the frame lines count as inside. This
            // matches the edges SetInFrame clamps to.
            if (graphView.GetSettings().GetLeft() <= p.X &&
                p.X <= graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width &&
                graphView.GetSettings().GetTop() <= p.Y &&
                p.Y <= graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height)
            {
                return true;
            }
            return false;
        }

        //点がフレーム外にある場合の補正
        protected virtual System.Drawing.Point SetInFrame(System.Drawing.Point p)
        {
            // Each axis is clamped on its own. With left 60 and width 400, x = 500 becomes 460
            // while a y already inside the range is kept.
            if (IsInFrame(p)) return p;
            else
            {
                int x = p.X, y = p.Y;
                if (p.X < graphView.GetSettings().GetLeft())
                {
                    x = graphView.GetSettings().GetLeft();
                }
                else if (graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width < p.X)
                {
                    x = graphView.GetSettings().GetLeft() + bpcTicCoords.DotSize.Width;
                }
                if (p.Y < graphView.GetSettings().GetTop())
                {
                    y = graphView.GetSettings().GetTop();
                }
                else if (graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height < p.Y)
                {
                    y = graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height;
                }
                return new System.Drawing.Point(x, y);
            }
        }



        //縦方向に拡大する
        protected virtual void UpIntensity()
        {
            //BPC/TIC同時に最大値が変わるとき
            isUpDown = true;
            // SetIntensityLevel reports whether the next level was accepted, and the local level
            // advances only then, so presses past the limit leave it unchanged. isUpDown stays set
            // through Draw so SetData keeps the new range instead of restoring the saved one.
            // SaveXYCoords then stores the result.
            if (bpcTicCoords.SetIntensityLevel(intensityLevel + 1))
            {
                //変更が加わったならば保存しておく
                intensityLevel++;
            }
            Draw();
            isUpDown = false;
            //座標の保存
            SaveXYCoords();
        }
        //縦方向に縮小する
        protected virtual void DownIntensity()
        {
            //BPC/TIC同時に最大値が変わるとき
            isUpDown = true;
            // Same order as UpIntensity with the level lowered by one; the status receives the new
            // range only after the redraw.
            if (bpcTicCoords.SetIntensityLevel(intensityLevel - 1))
            {
                //変更が加わったならば保存しておく
                intensityLevel--;
            }
            Draw();
            isUpDown = false;
            SaveXYCoords();
        }

        //エクスポートの拡張込みバージョン
        internal System.Drawing.Bitmap GetPlotAsBitmapForExport()
        {
            // If the box is tall enough, the current bitmapBase is returned as is, and the next
            // Draw disposes it. Otherwise the box grows to ExportMinHeight only while DrawAll
            // runs. The new bitmap is returned without being stored, so the screen image is
            // unchanged.
            System.Drawing.Bitmap ret = this.bitmapBase;
            if (pictBox.Height < ExportMinHeight)
            {
                int tmpHeight = pictBox.Height;
                pictBox.Height = ExportMinHeight;
                ret = DrawAll();
                pictBox.Height = tmpHeight;
            }
            return ret;
        }

        //PictureBoxのサイズを取得
        internal Size GetPanelSize()
        {
            // Reports the size that export draws at: the real width, and the height raised to
            // ExportMinHeight when shorter.
            Size s = Size.Empty;
            s.Width = this.pictBox.Width;
            s.Height = (this.pictBox.Height < ExportMinHeight) ? ExportMinHeight : this.pictBox.Height;
            return s;
        }

        //PostScriptの生成
        internal PostscriptBuilder GetPlotAsPSForExport()
        {
            // tmpHeight also acts as the restore flag and stays 0 when no growth was needed. The
            // builder is created at the possibly enlarged size before DrawAllForPS fills it.
            int tmpHeight = 0;
            PostscriptBuilder psb = null;
            if (pictBox.Height < ExportMinHeight)
            {
                tmpHeight = pictBox.Height;
                pictBox.Height = ExportMinHeight;
            }
            psb = new PostscriptBuilder(pictBox.Width, pictBox.Height);
            DrawAllForPS(psb);
            if (tmpHeight > 0)
            {
                pictBox.Height = tmpHeight;
            }
            return psb;
        }

        //PostScriptの生成
        internal void GetPlotAsPSForExport(PostscriptBuilder psb)
        {
            // Same height handling as the overload above. It draws into a builder supplied by the
            // caller, and this method does not set the builder's size.
            int tmpHeight = 0;
            if (pictBox.Height < ExportMinHeight)
            {
                tmpHeight = pictBox.Height;
                pictBox.Height = ExportMinHeight;
            }
            DrawAllForPS(psb);
            if (tmpHeight > 0)
            {
                pictBox.Height = tmpHeight;
            }
        }

        //ダイアログタイプのプロット領域
        //差表示の実行　受け入れた場合はtrueを
        internal virtual bool SelectDifferent(bool check)
        {
            // Moves the mouse cursor to pRightU, the point kept by the last right click. When
            // enabling, the peak GetClickedPeak finds at that point becomes the representative,
            // and the mode turns on only if a peak was found; disabling always turns it off. The
            // redraw runs with isUpDown set, so saved ranges are not restored. The method returns
            // whether difference display is now on.
            Cursor.Position = pictBox.PointToScreen(this.pRightU);
            if (check)
            {
                diffRepresentativeID = bpcTicCoords.GetClickedPeak(ToCoords(this.pRightU));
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
            if (!isUseDifferent) diffRepresentativeID = -1;
            return isUseDifferent;
        }

        //イベント関連

        //キーのアップイベント
        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Only the Up and Down keys on the focused panel act; they call the same methods as
            // the up and down buttons.
            if (e.KeyCode != System.Windows.Forms.Keys.Up && e.KeyCode != System.Windows.Forms.Keys.Down) return;
            if (!this.isFocus) return;

            //上矢印
            if (e.KeyCode == Keys.Up)
                UpIntensity();
            //下矢印
            else if (e.KeyCode == Keys.Down)
                DownIntensity();
        }

        /// <summary>
        /// Writes the current ranges and intensity level into the status slot SetData reads. Tree
        /// levels 0 and 1 use GraphStatusL1, level 2 uses the list at IndexOfTreeNodeLevel2, and
        /// level -1 saves nothing; entries are indexed by IdOneGraph.
        /// </summary>
        protected virtual void SaveXYCoords()
        {
            int treeNodeLevel = graphView.TreeNodeLevel;
            int idxOfTreeNodeLevel2 = graphView.IndexOfTreeNodeLevel2;
            int idOneGraph = BpcTicOneGraph.IdOneGraph;
            if (treeNodeLevel != -1)
            {
                if (treeNodeLevel == 1 || treeNodeLevel == 0)
                {

                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].XR = bpcTicCoords.XR;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].YR = bpcTicCoords.YR;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].XU = bpcTicCoords.XU;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].YU = bpcTicCoords.YU;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].IntensityLevel = intensityLevel;

                }
                else if (treeNodeLevel == 2)
                {
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].XR = bpcTicCoords.XR;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].YR = bpcTicCoords.YR;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].XU = bpcTicCoords.XU;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].YU = bpcTicCoords.YU;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].IntensityLevel = intensityLevel;

                }
            }

        }

 
 

        //パネルのサイズ変更
        protected virtual void parentPanel_Resize(object sender, EventArgs e)
        {
            // The picture box is resized first so the final Draw fills the new area. The 26 px
            // threshold matches the constructor's and sets the minimize state and button text.
            pictBox.Size = GetPictureBoxSize();
            if (parentPanel.Size.Height <= 26)
            {
                isMinimizeMode = true;
                minimizeButton.Text = GraphViewSettings.BUTTON_MINIMIZE;
            }
            else
            {
                isMinimizeMode = false;
                minimizeButton.Text = GraphViewSettings.BUTTON_NOT_MINIMIZE;
            }


            //ユーザーがパネルのサイズを変えていなければ
            if (graphView.IsResize)
            {
                //最小化されていないもので
                //サイズ変更前（Save***）と差が合ったら、一番下の最小化されていないものです合わせる
                int diff = graphView.GetSplitContainerGroup().GetPanelHeight(id) -
                    graphView.SaveHeightNotMinimum[id];
                //差があったら
                if (diff != 0)
                {
                    // The change in this panel's height since SaveHeightNotMinimum was recorded is
                    // balanced against minimized panels, scanning from the last index. A growth is
                    // taken from the first entry with enough saved height, and smaller entries on
                    // the way are used up and zeroed. A shrink is added back to the last entry
                    // with saved height. For example, a diff of 30 with saved heights [0, 20, 50]
                    // takes 30 from the 50 and leaves [0, 20, 20].
                    for (int i = graphView.SaveHeightMinimum.Count - 1; i >= 0; i--)
                    {
                        if (diff > 0) //プラスの時
                        {
                            if (graphView.SaveHeightMinimum[i] > 0 && graphView.SaveHeightMinimum[i] >= diff)
                            {
                                graphView.SaveHeightMinimum[i] = graphView.SaveHeightMinimum[i] - diff;
                                graphView.SaveHeightNotMinimum[i] = graphView.SaveHeightNotMinimum[i] - diff;
                                break;
                            }
                            else if (graphView.SaveHeightMinimum[i] > 0 && graphView.SaveHeightMinimum[i] < diff)
                            {
                                diff -= graphView.SaveHeightMinimum[i];
                                graphView.SaveHeightMinimum[i] = 0; graphView.SaveHeightNotMinimum[i] = 0;
                            }
                        }
                        else //マイナスの時
                        {
                            if (graphView.SaveHeightMinimum[i] > 0)
                            {
                                graphView.SaveHeightMinimum[i] = graphView.SaveHeightMinimum[i] - diff;
                                graphView.SaveHeightNotMinimum[i] = graphView.SaveHeightNotMinimum[i] - diff;
                                break;
                            }
                        }
                    }
                    // This panel's current height then becomes its new reference, and
                    // SetNotMinimizedGraphSameSize runs on the view.
                    graphView.SaveHeightNotMinimum[id] = graphView.GetSplitContainerGroup().GetPanelHeight(id);
                    graphView.SetNotMinimizedGraphSameSize();
                }
                // Clearing IsResize means the redistribution runs for only one resize event. The
                // minimize and default handlers set it back to true when they finish.
                graphView.IsResize = false;

            }

            // Only panel 0 records its height in the graph view and saves the view info.
            if (id == 0)
            {
                //BPCTICグラフの幅を記録
                graphView.SetBPCTICGraphHeight(GetHeight());
                graphView.SaveGraphViewInfo();
            }
            Draw();
        }

   
        internal virtual void minimizeButton_Click(object sender,EventArgs e)
        {
          // IsResize stays false during the change, so the resize events this triggers skip the
          // height redistribution; it is set true at the end. First, every non-minimized graph's
          // current height is stored in SaveHeightNotMinimum.
          graphView.IsResize=false;
            //最小化しようとするグラフが最小化してないならば高さを保存しておく
            for (int i = 0; i < graphView.BpcTicOneGraphs.Count; i++)
            {
                if (!graphView.BpcTicOneGraphs[i].GetBpcTicPanelGroup().GetIsMinimizeMode())
                    graphView.SaveHeightNotMinimum[i] = graphView.GetSplitContainerGroup().GetPanelHeight(i);
            }

            if (isMinimizeMode)
            {

                // Restoring: the space left over is the view height minus the sum of all splitter
                // distances. If the panel's saved height exceeds it, the view grows by the
                // difference; for example, view 600, distances summing to 520 and saved height 150
                // give 80 free, so the view grows by 70. The panel is then unfixed and its
                // minimized record cleared.
                int totalSplitterDistance = 0;

                for (int i = 0; i < graphView.GetSplitContainerGroup().SplitContainers.Count; i++)
                {
                    totalSplitterDistance += graphView.GetSplitContainerGroup().SplitContainers[i].SplitterDistance;

                }
                totalSplitterDistance = graphView.Height - totalSplitterDistance;
                if (graphView.SaveHeightNotMinimum[id] > totalSplitterDistance)
                {
                    int resizeValue = (graphView.SaveHeightNotMinimum[id] - totalSplitterDistance);
                    graphView.Height = graphView.Height + resizeValue;
                }


                //用意し、固定も解除
                isMinimizeMode = false;
                minimizeButton.Text = GraphViewSettings.BUTTON_NOT_MINIMIZE;
                graphView.GetSplitContainerGroup().SetPanelNotFixed(id);
                graphView.SaveHeightMinimum[id] = 0;
            }
            else
            {
                // Minimizing: the current height is stored in SaveHeightMinimum, and the panel is
                // set to 19 px and fixed. At 19 px it falls under the 26 px threshold that
                // parentPanel_Resize checks.
                graphView.SaveHeightMinimum[id] = graphView.GetSplitContainerGroup().GetPanelHeight(id);
                isMinimizeMode = true;
                graphView.GetSplitContainerGroup().SetPanelHeight(19, id);
                graphView.GetSplitContainerGroup().SetPanelFixed(id);
                minimizeButton.Text = GraphViewSettings.BUTTON_MINIMIZE;
            }
            graphView.SetNotMinimizedGraphSameSize();
            graphView.IsResize = true;
        }
        internal virtual void defaultButton_Click(object sender, EventArgs e)
        {
            // Resets the coordinates to their defaults and clears this graph's saved ranges in the
            // slot SetData reads, so SetData finds null ranges and keeps the defaults. The
            // intensity level is set to 0 in both places before the redraw.
            graphView.IsResize = false;
            bpcTicCoords.SetDefault();

            //一つ前のグラフの状態を初期化
            int treeNodeLevel = graphView.TreeNodeLevel;
            int idxOfTreeNodeLevel2 = graphView.IndexOfTreeNodeLevel2;
            int idOneGraph = BpcTicOneGraph.IdOneGraph;
            if (treeNodeLevel != -1)
            {
                if (treeNodeLevel == 1 || treeNodeLevel == 0)
                {
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].XR = null;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].YR = null;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].XU = null;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].YU = null;
                    graphView.AnaResult.GraphViewStatus.GraphStatusL1[idOneGraph].IntensityLevel = 0;

                }
                else if (treeNodeLevel == 2)
                {
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].XR = null;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].YR = null;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].XU = null;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].YU = null;
                    graphView.AnaResult.GraphViewStatus.ArrGraphStatusL2[idxOfTreeNodeLevel2][idOneGraph].IntensityLevel = 0;

                }
            }

            intensityLevel = 0;
            Draw();

            graphView.IsResize = true;
        }
        protected virtual void upButton_Click(object sender, EventArgs e)
        {
            UpIntensity();
        }
        protected virtual void downButton_Click(object sender, EventArgs e)
        {
            DownIntensity();
        }

        
        protected virtual void pb_MouseMove(object sender, MouseEventArgs e)
        {
            // Each move starts from a copy of the clean bitmapBase, draws the overlay into
            // bitmapUser and shows that, so overlays never pile up. Panel 0 also takes focus on
            // every move.
            pM = new System.Drawing.Point(e.X, e.Y);
            // Showing bitmapBase before disposing the old bitmapUser keeps the box from displaying
            // a disposed image.
            pictBox.Image = bitmapBase;
            if (id == 0)
            {
                pictBox.Focus();
            }
            if (bitmapUser != null)
                bitmapUser.Dispose();
            bitmapUser = new Bitmap(pictBox.Image);

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmapUser);

            if (IsInFrame(pM))
            {
                pictBox.Cursor = Cursors.Cross;
                // Inside the frame the cursor becomes a cross, and the value under it is shown at
                // the frame's top-left with a vertical needle. pb_MouseDown and pb_MouseUp test
                // for this cursor to accept clicks.
                Tuple v = bpcTicCoords.GetDotValue(ToCoords(pM));// 座標値を文字列か
                String drawString = null;
                // The Y value is formatted in exponent form and rebuilt from its two parts: the
                // mantissa goes through NumberUtility.Val2Text and the exponent keeps an explicit
                // sign, so an exponent part "E+003" becomes "E+3". If the split gives fewer than
                // two parts, the plain exponent text is kept.
                String test = v.Y.ToString("E");
                String[] test2 = test.Split('E');
                System.Text.StringBuilder tv = new System.Text.StringBuilder();
                tv.Append(test);
                if (test2.Count() >= 2)
                    tv.Clear().Append(NumberUtility.Val2Text(float.Parse(test2[0])) + "E" + int.Parse(test2[1]).ToString("+0;-0"));
                // Panel 0 shows X multiplied by DataSelector.UNIT_SEC_TO_MIN with "min"; other
                // panels show X with "m/z". Both are rounded to the settings' digit count.
                if (id == 0)
                {
                    drawString = NumberUtility.RoundOff(v.X*DataSelector.UNIT_SEC_TO_MIN,graphView.GetSettings().GetDigits()).ToString() + "min, " + tv;
                }
                else
                {
                    drawString = NumberUtility.RoundOff(v.X,graphView.GetSettings().GetDigits()).ToString() +
                        "m/z, " + tv;
                }


                //値を表示
                SetFontBrush(new System.Drawing.Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize()),
                    System.Drawing.Brushes.Black);//フォントセット
                SetStringFormat(-1, 1);
                DrawText(g, drawString, new System.Drawing.Point(graphView.GetSettings().GetLeft(), graphView.GetSettings().GetTop()), true);

         

                //針を表示
                SetPen(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                DrawLine(g, new System.Drawing.Point(pM.X,graphView.GetSettings().GetTop()), new System.Drawing.Point(pM.X, 
                    graphView.GetSettings().GetTop() + bpcTicCoords.DotSize.Height));
            }
            else
            {
                pictBox.Cursor = Cursors.Arrow;
            }



            //左クリックしたままの時矩形または矢印を表示
            if (isLeftMouseDown)
            {
                // While dragging, a rectangle with zero width or height is drawn as a solid line
                // from the press point, and any other as a dotted rectangle. This previews whether
                // the release zooms one axis or both.
                System.Drawing.Rectangle rect = GetRectangle(pLeftD, pM);
                if(rect.Height==0||rect.Width==0)
                {
                    SetPen(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                    g.DrawLine(pen, pLeftD, pM);
                }
                else
                {
                    SetPen(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Dot);
                    g.DrawRectangle(pen, rect);
                    SetPen(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid);
                }
     
        
            }
           

            

           g.Dispose();
            pictBox.Image = bitmapUser;
        }

        protected virtual void pb_MouseDown(object sender, MouseEventArgs e)
        {
            //フォーカス変更
            if (graphView.FocusPanelId != id)
            {
                // A press on another panel first moves the view's focus to this one. A left press
                // starts a drag only when the cursor is the cross set by pb_MouseMove.
                graphView.FocusPanelId = id;
                graphView.ChangePanelFocus();
            }
            if (e.Button == MouseButtons.Left)
            {
                //矢印の場合は無視する
                if (pictBox.Cursor == Cursors.Arrow)
                {
                    return;
                }
                // The drag start is clamped into the frame, so later ToCoords conversions stay
                // within the plot range.
                pLeftD = SetInFrame(new System.Drawing.Point(e.X, e.Y));
                isLeftMouseDown = true;

            }
        }
        protected virtual void pb_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && isLeftMouseDown)
            {
                //矢印の場合は無視する
                if (pictBox.Cursor == Cursors.Arrow)
                {
                    return;
                }

    
                // Records this panel as the last one left-clicked; the right-click branch below
                // compares against it.
                graphView.OldId = id;

                pLeftU = SetInFrame(new System.Drawing.Point(e.X, e.Y));
                isLeftMouseDown = false;
                // A release with any extent zooms: a non-zero height sets Y and a non-zero width
                // sets X, both from the clamped press and release points in plot space. The ranges
                // are then saved and redrawn. A release at the press point counts as a click.
                System.Drawing.Rectangle rect = GetRectangle(pLeftD, pLeftU);
                if (rect.Height != 0)
                {
                    bpcTicCoords.SetY(ToCoords(pLeftD), ToCoords(pLeftU));
                }
                if (rect.Width != 0)
                {
                    bpcTicCoords.SetX(ToCoords(pLeftD), ToCoords(pLeftU));
                }

                if (rect.Height != 0 || rect.Width != 0)
                {

                    SaveXYCoords();
                    Draw();

                }
                else
                {
                    // A click looks up the peak under the press point, and outside difference mode
                    // that peak also becomes the representative.
                    clickedID = bpcTicCoords.GetClickedPeak(ToCoords(pLeftD));
                    if (!isUseDifferent) diffRepresentativeID = clickedID;
                    //対象点をクリックしていて、同じ場所でなければ
                    if (clickedID != -1 && pLeftU.X != pOldLeftU.X)
                    {
              
                        // A hit at a new X selects the peak through graphView.UpdateIndex. The Y
                        // maxima are captured before that call and written back after it, with
                        // isUpDown set, so the redraw keeps this panel's vertical scale instead of
                        // restoring saved ranges.
                        float beforeYU = bpcTicCoords.YU.Max;
                        float beforeYR = bpcTicCoords.YR.Max;
                        graphView.UpdateIndex(clickedID);

                        //Drawの代わりに↓（ダウンキー、アップキーと同じ処理）を挿入。
                        isUpDown = true;
                        bpcTicCoords.YU = new Range(bpcTicCoords.YU.Min, beforeYU);
                        bpcTicCoords.YR = new Range(bpcTicCoords.YR.Min, beforeYR);
                        Draw();
                        isUpDown = false;
                        SaveXYCoords();
                    }


                    // After saving the view info, a click at the same X as the previous one steps
                    // the intensity: Ctrl alone lowers it, anything else raises it. pOldLeftU is
                    // updated only for a new X, so every further click at that X keeps stepping.
                    graphView.SaveGraphViewInfo_Sub();
                    //連続でクリックしたとき
                    if (pLeftU.X == pOldLeftU.X)
                    {
                  
                        //Ctrlだけが押されていれば縮小、それ以外は拡大
                        if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
                        {
                            DownIntensity();
                        }
                        else
                        {
                            UpIntensity();
                        }
                        

                    }
                    else
                    {
                        pOldLeftU = pLeftU;
                    }
                }


            }
            else if (e.Button == MouseButtons.Right)
            {
                //矢印の場合は無視する

                if (pictBox.Cursor == Cursors.Arrow)
                {
                    return;
                }


                // On a right release, if the last left click was on this panel, the location is
                // kept in pRightU for SelectDifferent. Otherwise this panel becomes OldId and the
                // parent's context menu is closed.
                if (graphView.OldId == id)
                {
                    //ダブルポイント生成は呼び出し元で
                    pRightU = e.Location;

            
                }
                else
                {
                    //クリック記録が外部パネルならばメニュー非表示（ポップアップ表示済み）
                    graphView.OldId = id;
                    //表示済みのメニューを閉じる(Monoではキー入力で閉じない)
                    parentPanel.ContextMenuStrip.Close();
                }

            }
        }
        
 
    }
}
