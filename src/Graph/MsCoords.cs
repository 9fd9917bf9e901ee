/*
 * Builds the drawing coordinates of the main spectrum from an Ms object, on top of the shared
 * coordinate state inherited from Coords. The constructor copies values, colours, polarities and
 * the x and y ranges from the Ms, padding the y ranges at the top, and turns the monosaccharide
 * list into parallel lists of labels, colours and start and end indices. init must be called after
 * construction: it finds the precursor through the scan tree and fills the parallel point and
 * colour lists returned by GetInDotValues and GetInDotColors. The GetInDot methods for
 * monosaccharides and assignments then turn peak indices into horizontal label lines as
 * StringPoints at heights taken from the default y range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// メインスペクトルのグラフ描画座標
    /// </summary>
    class MsCoords : Coords
    {
        /// <summary>
        /// 単糖名リスト
        /// </summary>
        private List<string> monosaccharidesName;
        /// <summary>
        /// 単糖色リスト
        /// </summary>
        private List<Color> monosaccharideColor;
        /// <summary>
        /// 単糖開始リスト
        /// </summary>
        private List<int> monosaccharidesS;
        /// <summary>
        /// 単糖終端リスト
        /// </summary>
        private List<int> monosaccharidesE;
        /// <summary>
        /// 単糖リスト
        /// </summary>
        private List<Monosaccharide> monosaccharides;
        /// <summary>
        /// 単糖の描画される高さリスト
        /// </summary>
        private List<int> monosaccharideLevels;
        /// <summary>
        /// 値の探索されたポジション
        /// </summary>
        private Tuple precursor;
        /// <summary>
        /// 前駆体の描画ポジション
        /// </summary>
        private Point dotPrecursor;
        /// <summary>
        /// 内部描画色リスト
        /// </summary>
        private List<Color> dotInColors;
        /// <summary>
        /// 内部描画値リスト
        /// </summary>
        private List<Point> dotValues;
        /// <summary>
        /// 前駆体の描画ポジションプロパティ
        /// </summary>
        internal Point DotPrecursor
        {
            // Only stored and returned by this class.
            get { return dotPrecursor; }
            set { dotPrecursor = value; }
        }
        /// <summary>
        /// 初期処理
        /// </summary>
        internal void init()
        { 
            // With no values, init returns before creating the lists, so GetInDotValues and
            // GetInDotColors keep whatever they held before, which is null on a fresh object.
            if (valuesR == null || valuesR.Count == 0)
                return;
            dotValues = new List<Point>();
            dotInColors = new List<Color>();
            // Becomes true at the first value inside the x display range; after that the first
            // value outside the range ends the loop, so the loop relies on valuesR being ordered
            // by X.
            bool notInFirst = false;
            // 値の探索
            indexPrecursorMz = -1;
            // Must run before the loop so that precursor is set or cleared for this pass;
            // indexPrecursorMz is reset just above so that it stays -1 when no value matches.
            CheckPrecursor();
            for (int index = 0; index < valuesR.Count; index++)
            {
                // A value within the x range but below yR.Min still counts as having entered the
                // range, yet it adds neither a point nor a colour.
                Tuple tup = valuesR[index];
                // 表示範囲にあるとき
                if (IsIn(tup.X, xR))
                {
                    notInFirst = true;
                }
                // 表示範囲にないとき
                else
                {
                    // 一度表示範囲に入り、そしてでていったとき処理を終了する
                    if (notInFirst)
                    {
                        break;
                    }
                    // 表示範囲に入る前はなにもしない
                    else
                    {
                        continue;
                    }
                }
                // 値を追加
                if (yR.Min <= tup.Y)
                {
                    // dotValues and dotInColors are filled together, so the colour at a given
                    // index belongs to the point at the same index.
                    int dX = (int)Map(tup.X, xR, xDotRange);
                    int dY = (int)Map(tup.Y, yR, yDotRange);
                    dotValues.Add(new Point(dX, dY));
                    // Colour precedence is black by default, then blue for the precursor, and red
                    // overrides both when the value is a monosaccharide start or end peak.
                    Color color = Color.Black;
                    // 前駆体かどうかを決定
                    if (precursor != null)
                    {
                        if (isPrecursor(tup.X))
                        {
                            // When several values fall within the precursor tolerance, the last
                            // one visited is kept.
                            indexPrecursorMz = index;
                            color = Color.Blue;
                        }
                    }
                    // 単糖開始かどうかを決定
                    if (monosaccharides != null)
                    {
                        for (int i = 0; i < monosaccharides.Count; i++)
                        {
                            // SrcPeakNum and DstPeakNum count from 1, so subtracting one turns
                            // them into valuesR indices; peak 5 is valuesR[4].
                            if (index == monosaccharides[i].SrcPeakNum - 1 || index == monosaccharides[i].DstPeakNum - 1)
                            {
                                color = Color.Red;
                                break;
                            }
                        }
                    }
                    // 普通の値
                    dotInColors.Add(color);
                    continue;
                }
            }
        }
        /// <summary>
        /// 内部描画値リストを取得
        /// </summary>
        /// <returns></returns>
        internal override List<Point> GetInDotValues()
        {
            return dotValues;
        }
        /// <summary>
        /// 内部描画色リストを取得
        /// </summary>
        /// <returns></returns>
        internal override List<Color> GetInDotColors()
        {
            return dotInColors;
        }
        /// <summary>
        /// 前駆体をチェック
        /// </summary>
        protected void CheckPrecursor()
        {
            // Walks up the Parent links from the current scan to the root scan, then asks
            // GraphView for the scan one MS level deeper than the current one, searching from that
            // root.
            Scan scan = msScan;
            precursor = null;
            while (true)
            {
                if (scan.Parent == null)
                {
                    break;
                }
                scan = scan.Parent;
            }
            scan = GraphView.GetCurrentScan(new List<Scan>() { scan }, msScan.MsLevel + 1);
            // When no deeper scan is found, precursor stays null and init marks no value in blue.
            if (scan != null)
            {
                precursor = new Tuple(scan.PrecursorMz, scan.PrecursorIntensity);
            }
        }
        /// <summary>
        /// 値は前駆体かどうか
        /// </summary>
        /// <param name="mz"></param>
        /// <returns></returns>
        private bool isPrecursor(float mz)
        {
            // Absolute tolerance of 0.01 on m/z: with a precursor at 500.00, a value at 500.005
            // matches and one at 500.02 does not. Call this only while precursor is non-null.
            if (Math.Abs(mz - precursor.X) < 0.01)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 内部描画単糖リストを取得
        /// </summary>
        /// <returns></returns>
        internal List<StringPoints> GetInDotMonosaccharides()
        {
            // Returns null both when no monosaccharides were set and when the list was empty,
            // because SetMonosaccharides leaves these lists null or empty in those cases.
            if (monosaccharidesS == null || monosaccharidesS.Count == 0)
                return null;
            if (valuesR == null || valuesR.Count == 0)
                return null;
            List<StringPoints> list = new List<StringPoints>();
            // Produces exactly one entry per monosaccharide, using null where the span can't be
            // drawn, so the result lines up by index with the monosaccharide and level lists;
            // monosaccharideLevels needs at least as many entries.
            for (int index = 0; index < monosaccharidesS.Count; index++)
            {
                int level = monosaccharideLevels[index];
                Tuple xys = valuesR[monosaccharidesS[index]];
                Tuple xye = valuesR[monosaccharidesE[index]];
                // 表示可能範囲より大きい場合
                if (xys.X > xU.Max)
                {
                    list.Add(null);
                    continue;
                }
                // 最小値より小さいときは値を最小値にする
                if (xys.X < xR.Min)
                {
                    xys = new Tuple(Map(xR.Min, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                else
                {
                    xys = new Tuple(Map(xys.X, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                // 最小値より小さい場合
                if (xye.X < xR.Min)
                {
                    list.Add(null);
                    continue;
                }
                // 最大値より大きいときは値を最大値にする
                if (xR.Max < xye.X)
                {
                    xye = new Tuple(Map(xR.Max, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                else
                {
                    xye = new Tuple(Map(xye.X, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                Point s = new Point((int)xys.X, (int)xys.Y);
                Point e = new Point((int)xye.X, s.Y);
                // The label point sits halfway between start and end, e.g. start x 100 and end x
                // 160 put the label at x 130, on the same y as the line.
                Point p = new Point((int)((xys.X + xye.X) * 0.5f), s.Y);
                StringPoints sp = new StringPoints(monosaccharidesName[index], monosaccharideColor[index],
                    p, s, e);
                // Links the drawn label back to its monosaccharide and keeps its level for the
                // caller.
                sp.Assign = monosaccharides[index];
                sp.Level = level;
                list.Add(sp);
            }
            return list;
        }
        /// <summary>
        /// 内部描画アサインリストを取得
        /// </summary>
        /// <param name="assigneds">解析専用に作られたアサイン名リスト</param>
        /// <param name="assignSrc">解析専用に作られたアサイン場所リスト(始まり)</param>
        /// <param name="assignDst">解析専用に作られたアサイン場所リスト(終わり)</param>
        /// <param name="assignLevels">解析専用に作られたアサイン描画リスト</param>
        /// <returns></returns>
        internal List<StringPoints> GetInDotAssigneds(List<StringPoints> assigneds, List<int> assignSrc, List<int> assignDst, List<float> assignLevels)
        {
            // The four lists are read in parallel by index, so assignSrc, assignDst and
            // assignLevels need at least as many entries as assigneds; the indices are used
            // directly as valuesR indices, with no minus one.
            if (assigneds == null || assigneds.Count == 0)
                return null;
            if (valuesR == null || valuesR.Count == 0)
                return null;
            List<StringPoints> list = new List<StringPoints>();
            for (int index = 0; index < assigneds.Count; index++)
            {
                float level = assignLevels[index];
                Tuple xys = valuesR[assignSrc[index]];
                Tuple xye = valuesR[assignDst[index]];
                // 表示可能範囲より大きい場合
                if (xys.X > xU.Max)
                    continue;
                // 最小値より小さいときは値を最小値にする
                if (xys.X < xR.Min)
                {
                    xys = new Tuple(Map(xR.Min, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                else
                {
                    xys = new Tuple(Map(xys.X, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                // 最大値より大きいときは値を最大値にする
                if (xR.Max < xye.X)
                {
                    xye = new Tuple(Map(xR.Max, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                else
                {
                    xye = new Tuple(Map(xye.X, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                Point s = new Point((int)xys.X, (int)xys.Y);
                Point e = new Point((int)xye.X, s.Y);
                // The label point is the end of the line rather than its middle, and every such
                // label is red.
                list.Add(new StringPoints(assigneds[index].Name, Color.Red, e, s, e));
            }
            return list;
        }
        /// <summary>
        /// 内部描画アサインリストを取得
        /// </summary>
        /// <param name="manualAssigns">意図的に作られたアサインリスト</param>
        /// <returns></returns>
        internal List<StringPoints> GetInDotAssigneds(List<PeakDistance> manualAssigns)
        {
            // Each manual assignment gives one red, blue or type-coloured line whose label shows
            // the m/z distance between its two peaks.
            if (manualAssigns == null || manualAssigns.Count == 0)
                return null;
            if (valuesR == null || valuesR.Count == 0)
                return null;
            List<StringPoints> list = new List<StringPoints>();
            foreach (PeakDistance assign in manualAssigns)
            {
                float level = assign.LineY;
                Tuple xys, xye;
                float dist;
                // Temporary peak numbers are used only when they were set (not both zero) and
                // differ from the stored ones, so a span that is being moved is drawn at its
                // temporary position.
                if ((assign.SrcPeakNumTemp == 0 && assign.DstPeakNumTemp == 0) || (assign.SrcPeakNumTemp == assign.SrcPeakNum && assign.DstPeakNumTemp == assign.DstPeakNum))
                {
                    xys = valuesR[assign.SrcPeakNum];
                    xye = valuesR[assign.DstPeakNum];
                    // The distance in the label is taken from the X values returned by GetIDValue
                    // for the same peak numbers, not from the valuesR entries used for the line
                    // itself.
                    dist = Math.Abs(GetIDValue(assign.SrcPeakNum).X - GetIDValue(assign.DstPeakNum).X);
                }
                else
                {
                    xys = valuesR[assign.SrcPeakNumTemp];
                    xye = valuesR[assign.DstPeakNumTemp];
                    dist = Math.Abs(GetIDValue(assign.SrcPeakNumTemp).X - GetIDValue(assign.DstPeakNumTemp).X);
                }
                // 表示可能範囲より大きい場合
                if (xys.X > xU.Max)
                    continue;
                // 最小値より小さいときは値を最小値にする
                if (xys.X < xR.Min)
                {
                    xys = new Tuple(Map(xR.Min, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                else
                {
                    xys = new Tuple(Map(xys.X, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                // 最大値より大きいときは値を最大値にする
                if (xR.Max < xye.X)
                {
                    xye = new Tuple(Map(xR.Max, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                else
                {
                    xye = new Tuple(Map(xye.X, xU, xDotRange), Map(level, yDefaultU, yDotRange));
                }
                Point s = new Point((int)xys.X, (int)xys.Y);
                Point e = new Point((int)xye.X, s.Y);
                Color color = Color.Blue;
                string diff = null;
                // Monosaccharide is tested before AminoAcid, so the type-specific branch sets the
                // colour and a label of the form rounded distance, a colon, the type name and a
                // charge suffix.
                if(assign is Monosaccharide)
                {
                    Monosaccharide mono = (Monosaccharide)assign;
                    color = userDefaultConfig.GetColor(mono);
                    string charge = "";
                    // Only charges 2 and 3 get a suffix here; any other charge gets none, unlike
                    // SetMonosaccharides, which appends "/n".
                    if (mono.Charge == 1.0f)
                        charge = "";
                    else if (mono.Charge == 2.0f)
                        charge = "/2";
                    else if (mono.Charge == 3.0f)
                        charge = "/3";
                    diff = NumberUtility.RoundOff(dist, 2).ToString() + ":" + mono.Type.Name + charge;
                }
                else if (assign is AminoAcid)
                {
                    AminoAcid aa = (AminoAcid)assign;
                    color = userDefaultConfig.GetColor(aa);
                    diff = NumberUtility.RoundOff(dist, 2).ToString() + ":" + aa.Type.Name;
                }
                else 
                {
                    diff = NumberUtility.RoundOff(dist, 2).ToString();
                    color = Color.Blue;
                }

                // Here the label point is the start of the line, and the assignment itself is
                // passed along with the points.
                list.Add(new StringPoints(diff, color, s, s, e, assign));
            }
            return list;
        }

        /// <summary>
        /// 単糖リストをセットする
        /// </summary>
        /// <param name="monosaccharides"></param>
        private void SetMonosaccharides(List<Monosaccharide> monosaccharides)
        {
            // On null, all the parallel lists and the monosaccharides field stay as they were,
            // which is null when called from the constructor.
            if (monosaccharides == null)
                return;
            monosaccharidesName = new List<string>();
            monosaccharideColor = new List<Color>();
            monosaccharidesS = new List<int>();
            monosaccharidesE = new List<int>();

            // The list is kept by reference, so init's red marking sees the same entries that were
            // passed in.
            this.monosaccharides = monosaccharides;
            string name = null;
            if (monosaccharides != null && monosaccharides.Count != 0)
            {
                for (int i = 0; i < monosaccharides.Count; i++)
                {
                    // The charge picks the suffix: 1 gives the bare name, 2 and 3 give "/2" and
                    // "/3", and any other value gives "/n", e.g. a charge 2 type named Hex is
                    // labelled "Hex/2".
                    if (monosaccharides[i].Charge == 1.0f)
                        name = monosaccharides[i].Type.Name;
                    else if (monosaccharides[i].Charge == 2.0f)
                        name = monosaccharides[i].Type.Name + "/2";
                    else if (monosaccharides[i].Charge == 3.0f)
                        name = monosaccharides[i].Type.Name + "/3";
                    else
                        name = monosaccharides[i].Type.Name + "/n";
                    monosaccharidesName.Add(name);
                    // Colours come from the user configuration, which is why the constructor
                    // assigns userDefaultConfig before calling this method.
                    monosaccharideColor.Add(userDefaultConfig.GetColor(monosaccharides[i]));
                    // Peak numbers count from 1 and are stored as valuesR indices, one lower.
                    monosaccharidesS.Add(monosaccharides[i].SrcPeakNum - 1);
                    monosaccharidesE.Add(monosaccharides[i].DstPeakNum - 1);
                }
            }
        }

        /// <summary>
        /// メインスペクトルの描画座標初期化
        /// </summary>
        /// <param name="ms">メインスペクトル</param>
        /// <param name="monosaccharides">単糖リスト</param>
        /// <param name="monosaccharideLevels">単糖の描画される高さリスト</param>
        /// <param name="gvSettings">グラフ描画の設定</param>
        /// <param name="userDefaultConfig">ユーザ設定</param>
        internal MsCoords(Ms ms, List<Monosaccharide> monosaccharides, List<int> monosaccharideLevels
            , GraphViewSettings gvSettings, AnalysisConfig userDefaultConfig)
        {
            // Set first because SetMonosaccharides, called further down, reads colours from it.
            this.userDefaultConfig = userDefaultConfig;
            this.gvSettings = gvSettings;

            valuesR = ms.GetValues();
            colors = ms.GetColors();
            polarities = ms.GetPolarities();
            usePolarity = ms.GetUsePolarity();

            // Each current range starts equal to its default, so later changes to the current
            // range can fall back to the stored default.
            xDefaultR = xR = ms.GetXR();
            // Both y ranges are padded at the top by MORE_UPPER_SPACE_PERCENT, while yScaleMax
            // keeps the unpadded maximum of the YU range.
            yDefaultR = yR = MoreUpperSpace(ms.GetYR(), MORE_UPPER_SPACE_PERCENT);
            xDefaultU = xU = ms.GetXU();
            yDefaultU = yU = MoreUpperSpace(ms.GetYU(), MORE_UPPER_SPACE_PERCENT);
            yScaleMax = ms.GetYU().Max;
            SetMonosaccharides(monosaccharides);
            this.monosaccharideLevels = monosaccharideLevels;
            // Assigned last, but init needs it for CheckPrecursor, so init has to be called after
            // the constructor.
            msScan = ms.MsScan;
        }
    }
}
