using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// Positional representation of coordinates,on an canvas
    /// </summary>
    internal class Coords
    {
        #region Constants

        /// <summary>
        /// Percentage to give extra Y-axis
        /// </summary>
        protected const float MORE_UPPER_SPACE_PERCENT = 20f;

        #endregion

        #region Static members

        #endregion

        #region Private members

        protected Scan msScan;

        protected AnalysisConfig userDefaultConfig;

        /// <summary>
        /// List of coordinates
        /// </summary>
        protected List<Tuple> valuesR;

        /// <summary>
        /// List of peak color
        /// </summary>
        protected List<Color> colors;

        /// <summary>
        /// List of peak polarity
        /// </summary>
        protected List<string> polarities;

        /// <summary>
        /// Polarity information to be used
        /// </summary>
        protected int usePolarity;

        /// <summary>
        /// Rendering area size
        /// </summary>
        protected Size dotSize;

        /// <summary>
        /// X-axis range of the rendering area
        /// </summary>
        protected Range xDotRange;

        /// <summary>
        /// Y-axis range of the rendering area
        /// </summary>
        protected Range yDotRange;

        /// <summary>
        /// For viewing optional items
        /// </summary>
        protected GraphViewSettings gvSettings;

        #region Current index

        /// <summary>
        /// X-axis index of the current position
        /// </summary>
        protected Range xR;

        /// <summary>
        /// X-axis units of the current position
        /// </summary>
        protected Range xU;

        /// <summary>
        /// X-axis index of the initial position
        /// </summary>
        protected Range xDefaultR;

        /// <summary>
        /// X-axis units of the initial position
        /// </summary>
        protected Range xDefaultU;

        /// <summary>
        /// Y-axis index of the current position
        /// </summary>
        protected Range yR;

        /// <summary>
        /// Y-axis units of the current position
        /// </summary>
        protected Range yU;

        /// <summary>
        /// Y-axis index of the initial position
        /// </summary>
        protected Range yDefaultR;

        /// <summary>
        /// Y-axis units of the initial position
        /// </summary>
        protected Range yDefaultU;

        #endregion

        #region Scale

        protected float yScaleMax;

        #endregion

        #region Label

        /// <summary>
        /// tell the ranges that label will occupy
        /// </summary>
        protected Tuple labelRange;

        #endregion

        /// <summary>
        /// Index of the precursor m/z among the visible points
        /// </summary>
        protected int indexPrecursorMz = -1;

        /// <summary>
        /// Intensity levels of the Y-axis
        /// </summary>
        private float[] magList = new float[] { 50f, 25f, 10f, 5f, 1f, 0.5f, 0.2f, 0.1f };

        #endregion

        #region Constructor/Destructor

        public Coords() { }
        #endregion Constructor/Destructor

        #region Property accessor

        /// <summary>
        /// Rendering area size
        /// </summary>
        internal Size DotSize
        {
            set
            {
                dotSize = value;
                xDotRange = new Range(0, dotSize.Width);
                yDotRange = new Range(0, dotSize.Height);
            }
            get
            {
                return dotSize;
            }
        }

        internal int IndexPrecursorMz
        {
            set
            {
                this.indexPrecursorMz = value;
            }
            get
            {
                return this.indexPrecursorMz;
            }
        }
        internal Range XU
        {
            set
            {
                xU = value;
            }
            get
            {
                return xU;
            }
        }
        internal Range YR
        {
            set
            {
                yR = value;
            }
            get
            {
                return yR;
            }
        }
        internal Range YU
        {
            set
            {
                yU = value;
            }
            get
            {
                return yU;
            }
        }
        internal Range XR
        {
            set
            {
                xR = value;
            }
            get
            {
                return xR;
            }
        }
        #endregion Property accessor

        #region Methods (private)

        /// <summary>
        /// Point → (X, Y) 軸の座標
        /// </summary>
        /// <param name="p">Canvas point</param>
        /// <returns></returns>
        internal Tuple GetDotValue(Point p)
        {
            float x = Map(0.5f + p.X, xDotRange, xR);
            float y = Map(0.5f + p.Y, yDotRange, yR);
            return new Tuple(x, y);
        }

        /// <summary>
        /// ID → (X, Y) 軸の座標
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        internal Tuple GetIDValue(int ID)
        {
            if (ID == -1) return null;
            if (!(ID < valuesR.Count)) return null;

            return valuesR[ID];
        }

        /// <summary>
        /// Get the maximum peak of the range specified in Point
        /// </summary>
        /// <param name="p">Canvas point</param>
        /// <returns></returns>
        internal int GetClickedPeak(Point p)
        {
            float pX = Map(-0.5f + p.X, xDotRange, xR);
            float rX = Map(1.5f + p.X, xDotRange, xR);
            return GetMaxPeak(GetTupleIDs(pX, rX));
        }

        /// <summary>
        /// Take a peak of the point that was clicked on the next forward
        /// </summary>
        /// <param name="p">Canvas point</param>
        /// <returns>ID</returns>
        internal int GetClickedNextPeak(Point p)
        {
            if (valuesR == null || valuesR.Count == 0) return -1;

            float pX = Map(-0.5f + p.X, xDotRange, xR);
            int i = 0;
            for (i = 0; i < valuesR.Count; i++)
            {
                float vX = valuesR[i].X;
                if (pX <= vX)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Take a peak of the point that was clicked on the next back
        /// </summary>
        /// <param name="p">Canvas point</param>
        /// <returns>ID</returns>
        internal int GetClickedPreviousPeak(Point p)
        {
            if (valuesR == null || valuesR.Count == 0) return -1;

            float pX = Map(1.5f + p.X, xDotRange, xR);
            int i = 0;
            for (i = valuesR.Count - 1; !(i < 0); i--)
            {
                float vX = valuesR[i].X;
                if (vX < pX)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Take a maximum peak of the vicinity
        /// </summary>
        /// <param name="IDs">Peak ID collection</param>
        /// <returns></returns>
        internal int GetMaxPeak(List<int> IDs)
        {
            if (IDs == null || IDs.Count == 0) return -1;

            int maxID = -1;
            float maxInt = Single.MinValue;
            for (int i = 0; i < IDs.Count; i++)
            {
                int ID = IDs[i];
                float Intensity = valuesR[ID].Y;
                if (DataSelector.IsEffective(polarities[ID], usePolarity)
                    && maxInt < Intensity)
                {
                    maxInt = Intensity;
                    maxID = ID;
                }
            }
            return maxID;
        }

        /// <summary>
        /// Area extended based on the start point and end point of the X-axis
        /// </summary>
        /// <param name="s">Canvas point</param>
        /// <param name="e">Canvas point</param>
        internal void SetX(Point s, Point e)
        {
            int sX = s.X;
            int eX = e.X;
            if (sX > eX)
            {
                int t = sX;
                sX = eX;
                eX = t;
            }
            float minX = Map(-0.5f + sX, xDotRange, xR);
            float maxX = Map(1.5f + eX, xDotRange, xR);
            xR = new Range(minX, maxX);
            xU = new Range(Map(minX, xDefaultR, xDefaultU), Map(maxX, xDefaultR, xDefaultU));
        }

        /// <summary>
        /// Area extended based on the start point and end point of the Y axis
        /// </summary>
        /// <param name="s">Canvas point</param>
        /// <param name="e">Canvas point</param>
        internal void SetY(Point s, Point e)
        {
            int sY = s.Y;
            int eY = e.Y;
            if (sY > eY)
            {
                int t = sY;
                sY = eY;
                eY = t;
            }
            float minY = Map(sY, yDotRange, yR);
            float maxY = Map(eY, yDotRange, yR);
            minY = yR.Min;
            yR = new Range(minY, maxY);
            yU = new Range(Map(minY, yDefaultR, yDefaultU), Map(maxY, yDefaultR, yDefaultU));
        }

        /// <summary>
        /// 縦軸の倍率の拡大
        /// </summary>
        /// <param name="intensityLevel"></param>
        /// <returns></returns>
        internal bool SetIntensityLevel(int intensityLevel)
        {
            float yscale = 1f;
            float yMaxU = yU.Max;
            bool yScaleUpdated = false;

            if (intensityLevel >= 0 && intensityLevel <= magList.Count())
            {
                yMaxU = intensityLevel == 0 ? yDefaultU.Max : magList[intensityLevel - 1];
                yscale = yMaxU / yDefaultU.Max;
                yR = new Range(yR.Min, yDefaultR.Max * yscale);
                yU = new Range(yU.Min, yMaxU);
                yScaleUpdated = true;
            }
            return yScaleUpdated;
        }
        internal void SetIntensityLevel_Down(int intensityLevel)
        {
            float yscale = 1f;
            float yMaxU = yU.Max;

            if (yMaxU < 25f)
            {
                yMaxU = 25f;
                yscale = yMaxU / yDefaultU.Max;
                yR = new Range(yR.Min, yDefaultR.Max * yscale);
                yU = new Range(yU.Min, yMaxU);
            }
            else if (25f <= yMaxU && yMaxU < 50f)
            {
                yMaxU = 50f;
                yscale = yMaxU / yDefaultU.Max;
                yR = new Range(yR.Min, yDefaultR.Max * yscale);
                yU = new Range(yU.Min, yMaxU);
            }
            else if (yMaxU >= 50f)
            {
                yMaxU = yDefaultU.Max;
                yscale = yMaxU / yDefaultU.Max;
                yR = new Range(yR.Min, yDefaultR.Max * yscale);
                yU = new Range(yU.Min, yMaxU);
            }
        }

        /// <summary>
        /// Equal to initial state
        /// </summary>
        internal void SetDefault()
        {
            xR = xDefaultR;
            yR = yDefaultR;
            xU = xDefaultU;
            yU = yDefaultU;
        }

        /// <summary>
        /// Range value, to obtain the ID of the in-tuple
        /// </summary>
        /// <param name="min">Range start value</param>
        /// <param name="max">Range end value</param>
        /// <returns>ID collection</returns>
        internal List<int> GetTupleIDs(float min, float max)
        {
            List<int> IDs = new List<int>();

            bool isDetect = false;
            for (int i = 0; i < valuesR.Count; i++)
            {
                float tupleX = valuesR[i].X;
                if (min <= tupleX && tupleX <= max)
                {
                    IDs.Add(i);
                }
                else
                {
                    if (isDetect) break;
                }

            }
            return IDs;
        }

        /// <summary>
        /// Get the Tuple point
        /// </summary>
        /// <remarks>
        /// カレント領域に収まっているかを判定して返します
        /// </remarks>
        /// <returns>Canvas point</returns>
        internal virtual List<Point> GetInDotValues()
        {
            if (valuesR == null || valuesR.Count == 0) return null;
            List<Point> dots = new List<Point>();
            bool isDetect = false;
            indexPrecursorMz = -1;
            for (int i = 0; i < valuesR.Count; i++)
            {
                Tuple t = valuesR[i];
                if (IsIn(t.X, xR))
                {
                    isDetect = true;
                }
                else
                {
                    if (isDetect) break;
                    else continue;
                }
                if (yR.Min <= t.Y)
                {
                    int x = (int)Map(t.X, xR, xDotRange);
                    int y = (int)Map(t.Y, yR, yDotRange);
                    dots.Add(new Point(x, y));
                    if (msScan != null && msScan.Scans.Count > 0 && msScan.Scans[0].PrecursorMz == t.X)
                    {
                        indexPrecursorMz = dots.Count - 1;
                    }
                }
                else continue;
            }
            return dots;
        }

        /// <summary>
        /// Get the Tuple the color
        /// </summary>
        /// <remarks>
        /// カレント領域に収まっているかを判定して返します
        /// </remarks>
        /// <returns>peak color</returns>
        internal virtual List<Color> GetInDotColors()
        {
            if (valuesR == null || valuesR.Count == 0) return null;
            List<Color> dots = new List<Color>();
            bool isDetect = false;
            for (int i = 0; i < valuesR.Count; i++)
            {
                Tuple t = valuesR[i];
                if (IsIn(t.X, xR))
                {
                    isDetect = true;
                }
                else
                {
                    if (isDetect) break;
                    else continue;
                }
                if (yR.Min <= t.Y)
                {
                    if (colors == null)
                    {
                        dots.Add(Color.Black);
                    }
                    else
                    {
                        dots.Add(colors[i]);
                    }
                }
                else continue;
            }
            return dots;
        }

        /// <summary>
        /// In-tuple to obtain the polarity information
        /// </summary>
        /// <remarks>
        /// カレント領域に収まっているかを判定して返します
        /// </remarks>
        /// <returns>polarities</returns>
        internal List<string> GetInDotPolarities()
        {
            if (valuesR == null || valuesR.Count == 0) return null;
            List<string> inDotPolarities = new List<string>();
            bool isDetect = false;
            for (int i = 0; i < valuesR.Count; i++)
            {
                Tuple t = valuesR[i];
                if (IsIn(t.X, xR))
                {
                    isDetect = true;
                }
                else
                {
                    if (isDetect) break;
                    else continue;
                }
                if (yR.Min <= t.Y)
                {
                    if (polarities == null)
                    {
                        inDotPolarities.Add("");
                    }
                    else
                    {
                        inDotPolarities.Add(polarities[i]);
                    }
                }
                else continue;
            }
            return inDotPolarities;
        }

        /// <summary>
        /// Acquire the text tuple
        /// </summary>
        /// <returns>StringPoint collection</returns>
        internal List<StringPoint> GetInDotLabels()
        {
            if (valuesR == null || valuesR.Count == 0) return null;
            List<StringPoint> labels = new List<StringPoint>();
            bool isDetect = false;
            for (int i = 0; i < valuesR.Count; i++)
            {
                Tuple t = valuesR[i];
                if (IsIn(t.X, xR))
                {
                    isDetect = true;
                }
                else
                {
                    if (isDetect) break;
                    else continue;
                }
                if (yR.Min <= t.Y)
                {
                    if (polarities == null)
                    {
                        labels.Add(null);
                    }
                    else
                    {
                    }
                }
                else continue;
            }
            return labels;
        }

        /// <summary>
        /// Obtains the x-axis value corresponding to the peak visible
        /// </summary>
        /// <remarks>
        ///  1. 原点 
        ///  2. 重なっていない
        /// </remarks>
        /// <param name="repIndex">Initial peak ID</param>
        /// <param name="isRight">方向</param>
        /// <returns>StringPoint collection</returns>
        internal virtual List<StringPoint> GetLabels(int repIndex, bool isRight)
        {
            repIndex = MoveToIsEffective(repIndex, isRight, polarities);

            SetLabelRange();
            List<StringPoint> points = new List<StringPoint>();

            if (valuesR == null || valuesR.Count == 0) return points;

            int index = -1;
            //有効なピークが無ければ(極性で全て除外)、次の有効なピークを探す
            if (DoCollideWithPeak(repIndex) || !DataSelector.IsEffective(polarities[repIndex], usePolarity))
            {
                index = GetNextRepresentativePeak(repIndex, isRight);
            }
            else
            {
                index = repIndex;
            }
            while (index != -1)
            {
                float xR = valuesR[index].X;
                float yR = valuesR[index].Y;
                int x = (int)Map(xR, this.xR, xDotRange);
                int y = (int)Map(yR, this.yR, yDotRange);

                points.Add(new StringPoint(NumberUtility.RoundOff(Map(xR, this.xR, xU), gvSettings.GetDigits()).ToString(), new Point(x, y)));
                index = GetNextRepresentativePeak(index, isRight);
            }
            return points;
        }

        /// <summary>
        /// 有効な値にインデクスを移動する
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isRight"></param>
        /// <param name="polarities"></param>
        /// <returns></returns>
        internal virtual int MoveToIsEffective(int index, bool isRight, List<string> polarities)
        {
            while (polarities != null && polarities.Count != 0)
            {
                if (DataSelector.IsEffective(polarities[index], usePolarity))
                {
                    break;
                }
                if (isRight)
                {
                    if (index < valuesR.Count - 1)
                    {
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    if (0 < index)
                    {
                        index--;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 電荷が選択された値と一致するピークの左右への
        /// 差分を算出して文字列情報に付与して返します
        /// </summary>
        /// <param name="repIndex">Initial peak ID</param>
        /// <returns>StringPoint collection</returns>
        internal List<StringPoint> GetDiffLabels(int repIndex)
        {
            SetLabelRange();
            List<StringPoint> points = new List<StringPoint>();

            if (valuesR.Count == 0) return points;

            float baseXR = valuesR[repIndex].X;
            for (int i = 0; i < 2; i++)
            {
                bool isRight = false;
                //基準のピークが極性で除外されていれば、次の有効なピークから始める
                int index = DataSelector.IsEffective(polarities[repIndex], usePolarity) ? repIndex : GetNextRepresentativePeak(repIndex, isRight);
                if (i == 1)
                {
                    isRight = true;
                    index = GetNextRepresentativePeak(repIndex, isRight);
                }
                while (index != -1)
                {
                    float xvR = valuesR[index].X;
                    float yR = valuesR[index].Y;
                    int x = (int)Map(xvR, this.xR, xDotRange);
                    int y = (int)Map(yR, this.yR, yDotRange);

                    points.Add(new StringPoint(NumberUtility.RoundOff(Map(xvR, this.xR, xU) - Map(baseXR, this.xR, xU), gvSettings.GetDigits()).ToString(), new Point(x, y)));
                    index = GetNextRepresentativePeak(index, isRight);
                }
            }
            return points;
        }

        /// <summary>
        /// Obtain the points corresponding to the peak
        /// </summary>
        /// <param name="ID">Peak ID</param>
        /// <returns></returns>
        internal Point GetPoint(int ID)
        {
            if (!(valuesR.Count > ID)) return new Point(-1, -1);
            Tuple t = valuesR[ID];
            int x = (int)Map(t.X, this.xR, xDotRange);
            int y = (int)Map(t.Y, this.yR, yDotRange);
            return new Point(x, y);
        }

        /// <summary>
        /// rendering area内に存在する
        /// 選択ピークの座標を返す。
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        internal Point GetInSelected(int ID)
        {
            if (!(valuesR.Count > ID)) return new Point(-1, -1);
            Tuple t = valuesR[ID];
            if (IsIn(t.X, xR) && yR.Min <= t.Y)
            {
                int x = (int)Map(t.X, this.xR, xDotRange);
                int y = (int)Map(t.Y, this.yR, yDotRange);
                return new Point(x, y);
            }
            else
                return new Point(-1, -1);

        }

        /// <summary>
        /// 入力されたm/z位置へカレント領域を
        /// 移動するために
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal Point GetPoint(float value)
        {
            int x = (int)Map(value, xR, xDotRange);
            int y = (int)Map(yR.Min, yR, yDotRange);
            return new Point(x, y);
        }

        /// <summary>
        /// Obtains the value of the X-axis scale
        /// </summary>
        /// <returns></returns>
        internal List<Point> GetXScales()
        {
            return GetScales(xU, false, Single.MaxValue);
        }

        /// <summary>
        /// Obtains the value of the Y-axis scale
        /// </summary>
        /// <returns></returns>
        internal List<Point> GetYScales()
        {
            return GetScales(yU, true, yScaleMax);
        }
        internal List<Point> GetScales(Range R, bool isVertical, float scaleMax)
        {
            List<Point> points = new List<Point>();
            float dis = NumberUtility.GetMinStep(R.Max - R.Min);
            float min = NumberUtility.GetFloor(R.Min, dis);
            if (dis == 0 || Single.IsInfinity(dis) || 0.0001 > dis) return points;

            Range range;
            if (isVertical)
            {
                range = yDotRange;
            }
            else
            {
                range = xDotRange;
            }

            float scale = min;
            if (!IsIn(scale, R)) scale += dis;
            while (IsIn(scale, R) && scale <= scaleMax)
            {
                int pos = (int)Map(scale, R, range);
                if (isVertical)
                {
                    points.Add(new Point(0, pos));
                }
                else
                {
                    points.Add(new Point(pos, 0));
                }
                scale += dis;
            }
            return points;
        }

        /// <summary>
        /// Obtains the value of the text by the X-axis scale
        /// </summary>
        /// <returns>post coordinates</returns>
        internal List<StringPoint> GetXScaleTexts()
        {
            return GetScaleTexts(xU, false, Single.MaxValue);
        }

        /// <summary>
        /// Obtains the value of the text by the Y-axis scale
        /// </summary>
        /// <returns>post coordinates</returns>
        internal List<StringPoint> GetYScaleTexts()
        {
            return GetScaleTexts(yU, true, yScaleMax);
        }
        internal List<StringPoint> GetScaleTexts(Range R, bool isVertical, float scaleMax)
        {
            List<StringPoint> points = new List<StringPoint>();
            float dis = NumberUtility.GetMinStep(R.Max - R.Min);
            if (dis == 0 || Single.IsInfinity(dis) || 0.001 > dis) return points;

            float min = NumberUtility.GetFloor(R.Min, dis);
            int i = NumberUtility.GetFigures(dis) + 2;

            int steps;
            Range range;
            if (isVertical)
            {
                int fontSize = gvSettings.GetFontSize();
                fontSize = (int)Math.Ceiling(fontSize * 1.4m);
                steps = NumberUtility.GetSuitableSteps(dotSize.Height, R.Max - R.Min, dis, fontSize, 1);
                range = yDotRange;
            }
            else
            {
                steps = NumberUtility.GetSuitableSteps(dotSize.Width, R.Max - R.Min, dis, gvSettings.GetFontSize(), i);
                range = xDotRange;
            }

            float scale = min;
            if (!IsIn(scale, R)) scale += dis;
            int count = 0;
            while (IsIn(scale, R) && scale <= scaleMax)
            {
                int pos = (int)Map(scale, R, range);
                if (count % steps == 0)
                {
                    if (isVertical)
                    {
                        points.Add(new StringPoint(NumberUtility.RoundOff(scale, gvSettings.GetDigits()).ToString(), new Point(0, pos)));
                    }
                    else
                    {
                        points.Add(new StringPoint(NumberUtility.RoundOff(scale, gvSettings.GetDigits()).ToString(), new Point(pos, 0)));
                    }
                }
                scale = (float)((decimal)scale + (decimal)dis);
                count++;
            }
            return points;
        }
        #endregion Methods (private)

        #region classメソッド

        /// <summary>
        /// 上方向にスペースを付け加える
        /// </summary>
        /// <param name="r">Range</param>
        /// <param name="percent">Percentage of spaces</param>
        /// <returns>Range</returns>
        internal static Range MoreUpperSpace(Range r, float percent)
        {
            return new Range(r.Min, r.Max + ((r.Max - r.Min) * percent) / 100);
        }

        /// <summary>
        /// To convert a value of a certain range to another range value
        /// </summary>
        /// <param name="fromV">convert value</param>
        /// <param name="from">Current range</param>
        /// <param name="to">Range will be converted</param>
        /// <returns>value after the conversion</returns>
        internal static float Map(float fromV, Range from, Range to)
        {
            return to.Min + ((fromV - from.Min) * (to.Max - to.Min) / (from.Max - from.Min));
        }

        /// <summary>
        /// Determined that there is a common portion of the range
        /// </summary>
        /// <param name="xA">Range of the X-axis specified area A</param>
        /// <param name="yA">Range of the Y-axis specified area A</param>
        /// <param name="xB">Range of the X-axis specified area B</param>
        /// <param name="yB">Range of the Y-axis specified area B</param>
        /// <returns>判定結果</returns>
        internal static bool DoCollide(Range xA, Range yA, Range xB, Range yB)
        {
            if (xA.Max < xB.Min || xB.Max < xA.Min || yA.Max < yB.Min || yB.Max < yA.Min) return false;
            return true;
        }

        /// <summary>
        /// Determined that there is a common portion of the range
        /// </summary>
        /// <param name="pointA">Canvas point area A</param>
        /// <param name="LBB">Canvas point specification, of the lower left of the rectangle area B</param>
        /// <param name="RUB">Upper right of the rectangular area B canvas point specification</param>
        /// <returns>判定結果</returns>
        internal static bool DoCollideWithPoint(Point pointA, Point LBB, Point RUB)
        {
            Range xB = new Range(LBB.X, RUB.X);
            Range yB = new Range(LBB.Y, RUB.Y);
            return Coords.DoCollideWithPoint(new Tuple(pointA.X, pointA.Y), xB, yB);
        }

        private static bool DoCollideWithPoint(Tuple pointA, Range xB, Range yB)
        {
            if (xB.Min <= pointA.X && pointA.X <= xB.Max && yB.Min <= pointA.Y && pointA.Y <= yB.Max) return true;
            return false;
        }

        /// <summary>
        /// Determined that there is a common portion of the range
        /// </summary>
        /// <param name="peakA">Object peak</param>
        /// <param name="xB">Range of the X-axis specified area B</param>
        /// <param name="yB">Range of the Y-axis specified area B</param>
        /// <returns>判定結果</returns>
        protected static bool DoCollide(Tuple peakA, Range xB, Range yB)
        {
            if (peakA.Y < yB.Min || peakA.X < xB.Min || xB.Max < peakA.X) return false;
            return true;
        }

        /// <summary>
        /// Object range to determine whether it fits in
        /// </summary>
        /// <param name="val">Object peak</param>
        /// <param name="range">Range</param>
        /// <returns>Check results</returns>
        protected static bool IsIn(float val, Range range)
        {
            if (range.Min <= val && val <= range.Max)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calculates the range to be covered text (Label)
        /// </summary>
        protected void SetLabelRange()
        {
            float w = (float)gvSettings.GetFontSize() * (NumberUtility.GetFigures(xU.Max) + gvSettings.GetDigits() + 1);
            float h = gvSettings.GetFontSize();

            labelRange = new Tuple(Map(w, xDotRange, new Range(0, xR.Max - xR.Min)),
                Map(h, yDotRange, new Range(0, yR.Max - yR.Min)));
        }

        /// <summary>
        /// Obtains the ID of the Peak that entered the next rendering area (Range)
        /// </summary>
        /// <param name="repIndex">表示範囲の基準となるピークID</param>
        /// <param name="isRight">右方向へか左方向へかのフラグ</param>
        /// <returns>Peak ID</returns>
        protected virtual int GetNextRepresentativePeak(int repIndex, bool isRight)
        {
            if (valuesR == null || valuesR.Count == 0) return -1;

            Tuple t = valuesR[repIndex];
            Range xR = new Range(t.X - labelRange.X * 0.5f, t.X + labelRange.X * 0.5f);
            Range yR = new Range(t.Y, t.Y + labelRange.Y);

            int i = repIndex;

            Tuple v = null;
            Range xV = null, yV = null;

            while (true)
            {
                if (isRight)
                {
                    if (valuesR.Count - 1 == i) return -1; //現在位置が最後ならば-1を返す
                    i++;
                    if (!DataSelector.IsEffective(polarities[i], usePolarity))//フィルターで除外された場合
                    {
                        continue;
                    }
                }
                else
                {
                    if (i == 0) return -1; //現在位置が最初ならば-1を返す
                    i--;
                    if (!DataSelector.IsEffective(polarities[i], usePolarity))//フィルターで除外された場合
                    {
                        continue;
                    }
                }
                if (DoCollideWithPeak(i))
                {
                    continue;
                }
                v = valuesR[i];
                xV = new Range(v.X - labelRange.X * 0.5f, v.X + labelRange.X * 0.5f);
                yV = new Range(v.Y, v.Y + labelRange.Y);
                if (DoCollide(xR, yR, xV, yV))
                {
                    continue;
                }
                else
                {
                    return i;
                }
            }
        }

        /// <summary>
        /// カレント領域に対して、ピークが衝突しているかを確認します
        /// </summary>
        /// <param name="index">ピークID</param>
        /// <returns>true：衝突している</returns>
        protected virtual bool DoCollideWithPeak(int index)
        {
            Tuple t = valuesR[index];
            Range xR = new Range(t.X - labelRange.X * 0.5f, t.X + labelRange.X * 0.5f);
            Range yR = new Range(t.Y, t.Y + labelRange.Y);
            if (xR.Min < this.xR.Min || this.xR.Max < xR.Max) return true;

            //free peak ~　の範囲を算出します。
            int i = index;
            bool isHit = false;
            while (true)
            {
                if (valuesR.Count - 1 == i) break;
                i++;
                if (!DataSelector.IsEffective(polarities[i], usePolarity))//フィルターで除外された場合
                {
                    continue;
                }

                Tuple vR = valuesR[i];

                if (xR.Max < vR.X) break;
                if (DoCollide(vR, xR, yR))
                {
                    isHit = true;
                    break;
                }
            }
            if (isHit) return true;

            int j = index;
            while (true)
            {
                if (j == 0) break;
                j--;
                if (!DataSelector.IsEffective(polarities[j], usePolarity))//フィルターで除外された場合
                {
                    continue;
                }
                Tuple vR = valuesR[j];

                if (vR.X < xR.Min) break;
                if (DoCollide(vR, xR, yR))
                {
                    isHit = true;
                    break;
                }
            }
            if (isHit) return true;

            return false;
        }
        #endregion

    }
    /// <summary>
    /// For BPC and TIC
    /// </summary>
    internal class BpcTicCoords : Coords
    {
        /// <summary>
        ///  constructor for GraphListener(MS spectrum)
        /// </summary>
        internal BpcTicCoords() { }

        /// <summary>
        /// constructor for deep copy in graphListener(BPC//TIC)
        /// </summary>
        /// <param name="bpcTic"></param>
        /// <param name="monosaccharides"></param>
        /// <param name="monosaccharideLevels"></param>
        /// <param name="gvSettings"></param>
        internal BpcTicCoords(BpcTic bpcTic, List<Monosaccharide> monosaccharides, List<int> monosaccharideLevels, GraphViewSettings gvSettings, AnalysisConfig userDefaultConfig)
        {
            this.userDefaultConfig = userDefaultConfig;
            this.gvSettings = gvSettings;

            valuesR = bpcTic.GetValues();
            colors = bpcTic.GetColors();
            polarities = bpcTic.GetPolarities();
            usePolarity = bpcTic.GetUsePolarity();

            this.xR = this.xDefaultR = bpcTic.GetXR();
            this.yR = this.yDefaultR = MoreUpperSpace(bpcTic.GetYR(), MORE_UPPER_SPACE_PERCENT);
            this.xU = this.xDefaultU = bpcTic.GetXU();
            this.yU = this.yDefaultU = MoreUpperSpace(bpcTic.GetYU(), MORE_UPPER_SPACE_PERCENT);
            this.yScaleMax = bpcTic.GetYU().Max;
            msScan = bpcTic.MsScan;
        }
    }

    /// <summary>
    /// ion selection peak
    /// for BPC, TIC and MS(Trim?)
    /// </summary>
    internal class SelectMSCoords : BpcTicCoords
    {
        protected SelectMS selectMS;

        internal SelectMS SelectMS
        {
            get
            {
                return selectMS;
            }
            set
            {
                selectMS = value;
            }
        }
        internal SelectMSCoords(BpcTic bpcTic, List<Monosaccharide> monosaccharides, List<int> monosaccharideLevels, GraphViewSettings gvSettings, AnalysisConfig userDefaultConfig)
            : base(bpcTic, monosaccharides, monosaccharideLevels, gvSettings, userDefaultConfig)
        {
            selectMS = (SelectMS)bpcTic;
        }
    }
}
