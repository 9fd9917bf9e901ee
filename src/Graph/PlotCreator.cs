/*
 * Renders a chromatogram or a single spectrum into an off-screen bitmap with GDI+. It records the
 * frame corners and the axis resolution in PlotInfo, and for spectra also the pixel position of
 * each drawn peak. CreatePlot sizes the frame, creates the bitmap and the Graphics g, and hands
 * off to DrawBpcTic or DrawMs; each of these builds a Coords object, sets DotSize, calls init, and
 * draws the frame and then the data through the shared private helpers. Coordinates from Coords
 * have their origin at the frame's lower left, and FromCoords turns them into image pixels. Call
 * CreatePlot before getPlot or PlotInfo, and Dispose afterwards, which also disposes the bitmap
 * that getPlot returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// HTML 書き出し用に、クロマトグラム (BPC/TIC) またはスキャン一つのスペクトルを画面なしで描画する。
    /// 配置と描き方はパネルグループ (BpcTicPanelGroup.DrawAll, MsPanelGroup.DrawAll) と同じ。
    /// フォームを使わないので、書き出しの BackgroundWorker のスレッドで動く。
    /// </summary>
    internal class PlotCreator
    {
        private Analysis analysis;
        private PlotStatus status;
        private AnalysisConfig config;
        /// <summary>
        /// Drawing sizes, margins and fonts come from the fixed WUXGA settings preset rather than
        /// from any window.
        /// </summary>
        private GraphViewSettings settings = new GraphViewSettings(GraphViewSettings.WUXGA);
        private StringFormat format = new StringFormat();
        private Font font;
        private Bitmap bitmap;
        private Graphics g;
        private Size dot;               // 描画枠の大きさ
        private PlotInfos plotInfo;

        internal PlotCreator(AnalysisResult analysisResult, Analysis analysis, PlotStatus status, AnalysisConfig userDefaultConfig, int imageWidth)
        {
            this.analysis = analysis;
            this.status = status;
            this.config = userDefaultConfig;
        }

        internal PlotInfos PlotInfo
        {
            get { return this.plotInfo; }
        }

        internal Bitmap getPlot()
        {
            return this.bitmap;
        }

        /// <summary>
        /// w x h の画像を描く。クロマトグラムなら status.Peaks にそのピークを入れる。
        /// </summary>
        internal void CreatePlot(int w, int h)
        {
            Size min = this.settings.GetMinSize();
            // The frame is the image size minus the margins, but never below the settings'
            // minimum; with w 800, left 60 and right 20 the frame is 720 wide.
            this.dot = new Size(Math.Max(w - this.settings.GetLeft() - this.settings.GetRight(), min.Width),
                                Math.Max(h - this.settings.GetTop() - this.settings.GetBottom(), min.Height));
            this.font = new Font(this.settings.GetFontName(), this.settings.GetFontSize());
            this.bitmap = new Bitmap(w, h);
            this.plotInfo = new PlotInfos();
            this.plotInfo.Status = this.status;
            this.plotInfo.UpperLeft = new Point(this.settings.GetLeft(), this.settings.GetTop());
            // UpperLeft and LowerRight are the frame corners in image pixels, used by every
            // drawing helper below.
            this.plotInfo.LowerRight = new Point(this.settings.GetLeft() + this.dot.Width, this.settings.GetTop() + this.dot.Height);

            this.g = Graphics.FromImage(this.bitmap);
            this.g.Clear(Color.White);
            // g exists only during this call, so all drawing has to happen inside DrawMs or
            // DrawBpcTic.
            Coords coords = this.status.IsMs ? this.DrawMs() : this.DrawBpcTic();
            this.g.Dispose();
            // Data units per pixel: an x unit range of 0 to 1000 over a 500-pixel frame gives 2.
            this.plotInfo.ResolutionX = (coords.XU.Max - coords.XU.Min) / this.dot.Width;
            this.plotInfo.ResolutionY = (coords.YR.Max - coords.YR.Min) / this.dot.Height;
        }

        internal void Dispose()
        {
            if (this.bitmap != null) this.bitmap.Dispose();
            if (this.font != null) this.font.Dispose();
            this.format.Dispose();
        }

        // クロマトグラム: TIC (MS2 以降), 全レベルの BPC, MS1 の BPC
        private Coords DrawBpcTic()
        {
            // 書き出し用の座標は MS1 の BpcTic から横軸を取る (BpcExportCoords のスキャンも MS1)
            BpcTic bpcTic = new BpcTic(this.analysis.MsData, null, this.analysis, 1, this.status.IsTic,
                                       this.status.IndexOfMsLevel1, this.status.UsePolarity, this.config);
            BpcExportCoords coords;
            // TIC takes precedence over MsLevel; only a BPC at LEVEL_ALL uses the all-level
            // variant.
            if (this.status.IsTic)
            {
                coords = new TicExportCoords(bpcTic, null, null, this.settings, this.config);
            }
            else if (this.status.MsLevel == PlotStatus.LEVEL_ALL)
            {
                coords = new BpcAllLevelExportCoords(bpcTic, null, null, this.settings, this.config);
            }
            else
            {
                coords = new BpcExportCoords(bpcTic, null, null, this.settings, this.config);
            }
            coords.DotSize = this.dot;
            coords.init();
            // Handed back through status, so the caller gets the peaks that were laid out.
            this.status.Peaks = coords.Peaks;

            this.DrawFrame(coords, bpcTic.GetXLabel(), bpcTic.GetYLabel(), bpcTic.GetInformations());
            // Index-aligned with coords.Peaks; peaks whose polarity isn't effective for
            // UsePolarity are not drawn.
            List<string> polarities = coords.GetInDotPolarities();
            for (int i = 0; i < coords.Peaks.Count; i++)
            {
                if (DataSelector.IsEffective(polarities[i], this.status.UsePolarity))
                {
                    this.DrawPeak(coords.Peaks[i].Dot, coords.Peaks[i].Color);
                }
            }
            // Labels are drawn after the peaks, so they sit on top of them.
            this.DrawLabels(coords.GetLabels(0, true));
            return coords;
        }

        // スペクトル: ピーク (前駆体は青、同定された単糖の両端は赤)、m/z ラベル、同定された糖鎖と手動の注釈
        private Coords DrawMs()
        {
            MsData data = this.analysis.MsData;
            // A scan already set on status is used; otherwise the scan is looked up by ScanNo.
            Scan scan = this.status.Scan ?? data.GetScanByNum(this.status.ScanNo);
            // Results are read only when ValidateResult accepts the scan number; without them no
            // chains or annotations are drawn.
            Result result = this.analysis.ValidateResult(scan.Num) ? this.analysis.GetResult(scan.Num) : null;
            List<SugarChain> chains = result == null ? null : result.SugarChains;
            // The index passed to Ms is that of the MS1 scan found from the scan's group root.
            Ms ms = new Ms(data, scan, this.status.UsePolarity, DataSelector.GetScanIndex(data, 1, scan.GetGroupRoot()));
            // Set before the coordinates are built, since Ms.GetXR reads it.
            ms.Bruker = this.analysis.Bruker;
            MsCoords coords = new MsCoords(ms, DataSelector.GetSugarChains2Monosaccharides(chains),
                                           DataSelector.GetSugarChains2MonosaccharideLevels(chains), this.settings, this.config);
            coords.DotSize = this.dot;
            coords.init();

            this.DrawFrame(coords, ms.GetXLabel(), ms.GetYLabel(), new List<string> { DataSelector.GetMsInformation(scan) });
            List<Point> dots = coords.GetInDotValues();
            List<Color> colors = coords.GetInDotColors();
            this.plotInfo.PlotData = new List<PlotValue>();
            if (dots != null)
            {
                // init と同じ条件で値を辿り、描いたピークごとに m/z と強度を残す
                Tuple t;
                // i walks every value and k only the drawn ones, so dots[k] and colors[k] stay
                // paired with the value that passed the filter.
                for (int i = 0, k = 0; (t = coords.GetIDValue(i)) != null; i++)
                {
                    if (t.X < coords.XR.Min || coords.XR.Max < t.X || t.Y < coords.YR.Min) continue;
                    this.DrawPeak(dots[k], colors[k]);
                    PlotValue v = new PlotValue();
                    // Pixel column in the whole image, left margin included.
                    v.X = this.settings.GetLeft() + dots[k].X;
                    // The m/z is the value mapped from the x data range onto the x unit range.
                    v.MZ = Coords.Map(t.X, coords.XR, coords.XU);
                    v.Intensity = t.Y;
                    v.IsIdentifiedPeak = colors[k] == Color.Red;
                    this.plotInfo.PlotData.Add(v);
                    k++;
                }
            }
            this.DrawLabels(coords.GetLabels(0, true));
            if (result != null)
            {
                this.DrawChains(coords.GetInDotMonosaccharides(), result);
                this.DrawAssigneds(coords, result);
            }
            return coords;
        }

        // 枠、軸ラベル、目盛り、右上の情報欄
        private void DrawFrame(Coords coords, string xLabel, string yLabel, List<string> informations)
        {
            int tick = this.settings.GetTickSize();
            // Frame rectangle drawn from UpperLeft with the frame size dot.
            this.g.DrawRectangle(Pens.Black, new Rectangle(this.plotInfo.UpperLeft, this.dot));
            // Centred at the bottom edge of the image and bottom aligned, so the label sits just
            // above that edge.
            this.DrawText(xLabel, new Point(this.bitmap.Width / 2, this.bitmap.Height), 0, 1, Brushes.Black);
            // The y label is drawn rotated -90 about the left middle of the image, centred along
            // the axis and top aligned, which after rotation puts it against the left edge;
            // ResetTransform clears this before the ticks.
            this.g.TranslateTransform(0, this.bitmap.Height / 2);
            this.g.RotateTransform(-90);
            this.DrawText(yLabel, Point.Empty, 0, -1, Brushes.Black);
            this.g.ResetTransform();
            foreach (Point c in coords.GetXScales())
            {
                Point p = this.FromCoords(c);
                // Minor ticks are 0.6 of the tick size; the labelled ticks below are full length,
                // with their text under them (x) or to their left (y).
                this.g.DrawLine(Pens.Black, p.X, p.Y, p.X, p.Y + (int)(tick * 0.6));
            }
            foreach (StringPoint sp in coords.GetXScaleTexts())
            {
                Point p = this.FromCoords(sp.P);
                this.g.DrawLine(Pens.Black, p.X, p.Y, p.X, p.Y + tick);
                this.DrawText(sp.T, new Point(p.X, p.Y + tick), 0, -1, Brushes.Black);
            }
            foreach (Point c in coords.GetYScales())
            {
                Point p = this.FromCoords(c);
                this.g.DrawLine(Pens.Black, p.X, p.Y, p.X - (int)(tick * 0.6), p.Y);
            }
            foreach (StringPoint sp in coords.GetYScaleTexts())
            {
                Point p = this.FromCoords(sp.P);
                this.g.DrawLine(Pens.Black, p.X, p.Y, p.X - tick, p.Y);
                this.DrawText(sp.T, new Point(p.X - tick, p.Y), 1, 0, Brushes.Black);
            }
            // The widest information line sets one common left edge, so the block is left aligned
            // and ends at the right margin; lines start at y 10, spaced by the font size.
            float width = 0;
            foreach (string s in informations)
            {
                width = Math.Max(width, this.g.MeasureString(s, this.font).Width);
            }
            for (int i = 0; i < informations.Count; i++)
            {
                this.DrawText(informations[i], new Point(this.bitmap.Width - (int)width - this.settings.GetRight(),
                              10 + i * this.settings.GetFontSize()), -1, -1, Brushes.Black);
            }
        }

        // ピークを枠の底からの縦線で描く
        private void DrawPeak(Point c, Color color)
        {
            // The top of the peak is clamped into the frame, then a line runs down to the frame
            // bottom.
            Point p = this.SetInFrame(this.FromCoords(c));
            using (Pen pen = new Pen(color))
            {
                this.g.DrawLine(pen, p.X, p.Y, p.X, this.plotInfo.LowerRight.Y);
            }
        }

        private void DrawLabels(List<StringPoint> labels)
        {
            foreach (StringPoint sp in labels)
            {
                // Gray, centred and bottom aligned, so each label sits above its point.
                this.DrawText(sp.T, this.FromCoords(sp.P), 0, 1, Brushes.Gray);
            }
        }

        // 自動で同定された単糖: 削除されたもの、重複、表示順位 (ResultTop) より下のものは描かない。段は 13 画素ずつ下げる
        private void DrawChains(List<StringPoints> monosaccharides, Result result)
        {
            if (monosaccharides == null) return;
            List<StringPoints> shown = new List<StringPoints>();
            foreach (StringPoints m in monosaccharides)
            {
                // Nulls, repeats of an assignment already shown, and assignments listed in
                // result.Dels are left out; matching compares source peak, destination peak and
                // name.
                if (m != null && !IsSameAssign(shown, m) && !IsSameAssign(result.Dels, m)) shown.Add(m);
            }
            int firstY = 0, lastY = 0, row = 0;
            foreach (StringPoints m in shown)
            {
                Point s = this.FromCoords(m.Src);
                // firstY comes from the first chain; each change of source y opens a new row 13
                // pixels further down.
                if (firstY == 0) firstY = lastY = s.Y;
                if (s.Y != lastY)
                {
                    lastY = s.Y;
                    row++;
                }
                int y = firstY + row * 13;
                // This level check comes after the row count, so hidden chains still take up rows.
                if (m.Level < this.status.NumOfIdentifiedChainedLevel) continue;
                // The name is centred over the arrow's target, with its bottom at one pixel below
                // the row's y.
                Point p = new Point(this.FromCoords(m.P).X, y + 1);
                if (this.IsInFrame(p))
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(255, m.Col)))
                    {
                        this.DrawText(m.Name, p, 0, 1, brush);
                    }
                }
                // A horizontal arrow at the row's y, from the source x to the destination x;
                // DrawArrow clips it or drops it at the frame.
                this.DrawArrow(Pens.Blue, new Point(s.X, y), new Point(this.FromCoords(m.Dst).X, y));
            }
        }

        private static bool IsSameAssign(List<StringPoints> list, StringPoints m)
        {
            // A null list never matches.
            return list != null && list.Exists(o => o.Assign.SrcPeakNum == m.Assign.SrcPeakNum
                && o.Assign.DstPeakNum == m.Assign.DstPeakNum && o.Name == m.Name);
        }

        // 手動で加えた単糖・アミノ酸・ピーク間距離 (青の矢印) と固定された注釈 (Fix の色の矢印)
        private void DrawAssigneds(MsCoords coords, Result result)
        {
            List<PeakDistance> manuals = new List<PeakDistance>();
            List<PeakDistance> fixes = new List<PeakDistance>();
            manuals.AddRange(result.ManualAdditions);
            manuals.AddRange(result.ManualAminoAcidAdditions);
            manuals.AddRange(result.PeakDistances);
            foreach (Fix fix in result.Fixs)
            {
                // Each Fix contributes its monosaccharides, amino acids and peak distances, all
                // drawn in the configured FixColor.
                fixes.AddRange(fix.Monosaccharides);
                fixes.AddRange(fix.AminoAcids);
                fixes.AddRange(fix.PeakDistances);
            }
            using (Pen fixPen = new Pen(this.config.IdentifiedPeaks.FixColor))
            {
                this.DrawAssigneds(coords.GetInDotAssigneds(manuals), Pens.Blue);
                this.DrawAssigneds(coords.GetInDotAssigneds(fixes), fixPen);
            }
        }

        private void DrawAssigneds(List<StringPoints> assigneds, Pen pen)
        {
            if (assigneds == null) return;
            foreach (StringPoints a in assigneds)
            {
                Point s = this.FromCoords(a.Src), e = this.FromCoords(a.Dst), p = this.FromCoords(a.P);
                if (this.IsInFrame(p))
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(255, a.Col)))
                    {
                        // Left aligned and bottom aligned at p.
                        this.DrawText(a.Name, p, -1, 1, brush);
                    }
                }
                // The ends are ordered left to right because DrawArrow moves a start outside the
                // frame to the left edge and an end outside it to the right edge.
                if (e.X < s.X) this.DrawArrow(pen, e, s);
                else this.DrawArrow(pen, s, e);
            }
        }

        // 矢印 (MsPanelGroup.DrawArrow と同じ): 枠の外に出た端は枠で切り、両端とも外なら描かない
        private void DrawArrow(Pen pen, Point s, Point e)
        {
            bool sIn = this.IsInFrame(s), eIn = this.IsInFrame(e);
            // Nothing is drawn when the start's y is on or outside the top or bottom frame line,
            // or when both ends lie outside the frame.
            if (s.Y <= this.plotInfo.UpperLeft.Y || this.plotInfo.LowerRight.Y <= s.Y || (!sIn && !eIn)) return;
            // With a frame from x 60 to 560, s at 40 and e at 300 give a line from 60 to 300 with
            // a head only at 300.
            this.g.DrawLine(pen, sIn ? s.X : this.plotInfo.UpperLeft.X, s.Y, eIn ? e.X : this.plotInfo.LowerRight.X, e.Y);
            if (sIn)
            {
                // Heads are drawn only at ends inside the frame: barbs reach 4 right and 2 up or
                // down at s, and 4 left at e, so the arrow points outward at both ends.
                this.g.DrawLine(pen, s.X, s.Y, s.X + 4, s.Y + 2);
                this.g.DrawLine(pen, s.X, s.Y, s.X + 4, s.Y - 2);
            }
            if (eIn)
            {
                this.g.DrawLine(pen, e.X, e.Y, e.X - 4, e.Y + 2);
                this.g.DrawLine(pen, e.X, e.Y, e.X - 4, e.Y - 2);
            }
        }

        // 文字を描く。h, v は -1/0/1 = 左(上)/中央/右(下) 揃え
        private void DrawText(string text, Point p, int h, int v, Brush brush)
        {
            // Null text is skipped; h and v use the same -1/0/1 mapping as ToAlignment.
            if (text == null) return;
            this.format.Alignment = ToAlignment(h);
            this.format.LineAlignment = ToAlignment(v);
            this.g.DrawString(text, this.font, brush, p, this.format);
        }

        private static StringAlignment ToAlignment(int a)
        {
            return a < 0 ? StringAlignment.Near : (a > 0 ? StringAlignment.Far : StringAlignment.Center);
        }

        // 座標 (左下原点、上向き) → 画像の画素
        private Point FromCoords(Point c)
        {
            // Flips y: with UpperLeft (60,20) and LowerRight (560,320), coordinate (10,30) becomes
            // pixel (70,290).
            return new Point(this.plotInfo.UpperLeft.X + c.X, this.plotInfo.LowerRight.Y - c.Y);
        }

        private bool IsInFrame(Point p)
        {
            // Points on the frame edges count as inside.
            return this.plotInfo.UpperLeft.X <= p.X && p.X <= this.plotInfo.LowerRight.X
                && this.plotInfo.UpperLeft.Y <= p.Y && p.Y <= this.plotInfo.LowerRight.Y;
        }

        private Point SetInFrame(Point p)
        {
            // Clamps each axis into the frame, so a peak above the top is drawn from the top edge.
            return new Point(Math.Min(Math.Max(p.X, this.plotInfo.UpperLeft.X), this.plotInfo.LowerRight.X),
                             Math.Min(Math.Max(p.Y, this.plotInfo.UpperLeft.Y), this.plotInfo.LowerRight.Y));
        }
    }
}
