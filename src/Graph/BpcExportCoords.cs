/*
 * Turns the scans of a BPC/TIC plot into peaks and chooses which peaks get X-value labels without
 * overlap. init pairs each dot from BpcTicCoords with the value, color and scan at the same index,
 * so valuesR, colors and scans must line up by index. GetLabels walks left or right from a start
 * index and skips peaks whose label box leaves the X range or covers another point. The dot and
 * color getters read peaks, so init must run before they are used.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
	/// <summary>
	/// BPCとAllLevelのラベルクラッシュ判定をピーク単位で簡易にした実装。
	/// </summary>
	internal class BpcExportCoords : BpcTicCoords
	{ 
		protected BpcTic bpcTic;
		/// <summary>
		/// Built by init; entry i matches valuesR[i], colors[i] and scans[i].
		/// </summary>
		protected List<Peak> peaks;

		protected List<Scan> scans;

		internal BpcTic BpcTic
		{
			get { return bpcTic; }
			set { bpcTic = value; }
		}

		internal List<Peak> Peaks
		{
			get { return peaks; }
			set { peaks = value; }
		}

		internal BpcExportCoords()
			: base()
		{

		}

		internal BpcExportCoords(
					BpcTic bpcTic,
					List<Monosaccharide> monosaccharides, List<int> monosaccharideLevels,
					GraphViewSettings gvSettings, AnalysisConfig userDefaultConfig)
			: base(bpcTic, monosaccharides, monosaccharideLevels, gvSettings, userDefaultConfig)
		{
			this.bpcTic = bpcTic;
			// This constructor keeps only MS level 1 scans; the subclasses use the parameterless
			// constructor and fill scans themselves.
			this.scans = this.BpcTic.Data.GetScansByMsLevel(1);
		}

		/// <summary>
		/// initの変更。
		/// </summary>
		internal virtual void init()
		{
			this.peaks = new List<Peak>();
			// Calls the inherited BpcTicCoords version rather than the override below, because the
			// override would read the peaks list that is still being built.
			List<Point> ip = base.GetInDotValues();	// Scan点

			for (int i = 0; i < ip.Count; i++)
			{
				this.peaks.Add(new BpcTicPeak(this.valuesR[i], ip[i], this.colors[i], this.scans[i]));
			}
		}

		internal virtual void init_OLD()
		{
			this.peaks = new List<Peak>();
			List<Point> ip = base.GetInDotValues();	// Scan点

			// 手動処理 開始点
			bool sugarFound = false;
			// Index 0 seeds the first candidate, so ip must hold at least one dot.
			int index = 0;
			Point inDot = ip[index];

			BpcTicPeak peak = new BpcTicPeak(this.valuesR[index], inDot, this.colors[index], this.scans[index]);

			BpcTicPeak prevPeak = null;

			// Remove duplicated Peaks.
			for (index = 1; index < ip.Count; index++)
			{
				inDot = ip[index];
				peaks.Add(peak);

				prevPeak = peak;

				peak = new BpcTicPeak(valuesR[index], inDot, colors[index], scans[index]);

				if (peak.Color == Color.Black)
				{
					if (colors[index] != Color.Black)
					{
						// 死にピーク
						peak = new BpcTicPeak(valuesR[index], inDot, colors[index], scans[index]);
					}
					else if (valuesR[index].Y > peak.Value.Y)
					{
						peak = new BpcTicPeak(valuesR[index], inDot, colors[index], scans[index]);
					}
				}
				else
				{
					// collected MS2 scans by allLevelScan.
					List<Monosaccharide> allLevelScan = DataSelector.GetCollectedMonosaccharides(bpcTic.Analysis, peak.Scan.Num);
					if (allLevelScan != null && allLevelScan.Count > 0)
					{
					}
					else
					{
						peak.Scan = this.scans[index];
						peak.Color = this.colors[index];
						peak.Value = this.valuesR[index];
						peak.Dot = inDot;
					}
				}
			}
		}

		/// <summary>
		/// Peak to Point.
		/// </summary>
		/// <returns></returns>
		internal override List<Point> GetInDotValues()
		{
			List<Point> p = new List<Point>();
			foreach (Peak peak in this.peaks)
			{
				p.Add(peak.Dot);
			}
			return p;
		}

		// Peak to Color
		internal override List<Color> GetInDotColors()
		{
			List<Color> p = new List<Color>();
			foreach (Peak peak in this.peaks)
			{
				p.Add(peak.Color);
			}
			return p;
		}

		internal override List<StringPoint> GetLabels(int repIndex, bool isRight )
		{
			// The requested index first moves one step in the chosen direction, and stays put at
			// either end.
			repIndex = this.MoveToIsEffective(repIndex, isRight, this.polarities);
			this.SetLabelRange();
			List<StringPoint> labels = new List<StringPoint>();
			if (this.peaks == null || this.peaks.Count == 0) return labels;

			int index = -1;

			// If the start peak's own label box is blocked, labeling begins at the next usable
			// peak instead; -1 means there is nothing to label.
			if (this.DoCollideWithPeak(repIndex))
			{
				index = this.GetNextRepresentativePeak(repIndex, isRight);
			}
			else
			{
				index = repIndex;
			}

			while (index != -1)
			{
				float valueX = this.peaks[index].Value.X;
				float valueY = this.peaks[index].Value.Y;
				// The label position is in dots, while its text is the X value re-mapped into the
				// xU range and rounded to the configured number of digits.
				int pix = (int)Coords.Map(valueX, xR, xDotRange);
				int piy = (int)Coords.Map(valueY, yR, yDotRange);
				labels.Add(new StringPoint(
								NumberUtility.RoundOff(Coords.Map(valueX, xR, xU), this.gvSettings.GetDigits()).ToString(),
								new Point(pix, piy)));

				index = this.GetNextRepresentativePeak(index, isRight);
			}
			return labels;
		}

		/// <summary>
		/// 次に表示するラベルのインデックスを返します。次のラベルがなければ-1を返します。
		/// </summary>
		/// <param name="repIndex"></param>
		/// <param name="isRight"></param>
		/// <returns></returns>
		protected override int GetNextRepresentativePeak(int repIndex, bool isRight)
		{
			if (this.valuesR == null || this.valuesR.Count == 0) return -1;

			// The label box spans labelRange.X centred on the peak and labelRange.Y above it. For
			// example, a peak at X 50 and Y 100 with labelRange (10, 20) gives a box of X 45 to 55
			// and Y 100 to 120.
			Tuple currentValue = this.peaks[repIndex].Value;
			Range x = new Range(currentValue.X - this.labelRange.X * 0.5f,
							   currentValue.X + this.labelRange.X * 0.5f);
			Range y = new Range(currentValue.Y,
							   currentValue.Y + this.labelRange.Y );

			int index = repIndex;
			Tuple nextValue = null;
			Range nextX = null;
			Range nextY = null;

			// Returns the first peak in the walk direction that is usable and whose box does not
			// overlap the current box, or -1 when the walk runs off either end.
			while (true)
			{
				if (isRight)
				{
					if (this.peaks.Count - 1 == index) return -1;
					index++;
				}
				else
				{
					if (0 == index) return -1;
					index--;
				}

				// Peaks whose own box goes off the X range or covers a neighbour are passed over.
				if (this.DoCollideWithPeak(index))
				{
					continue;
				}

				nextValue = this.peaks[index].Value;
				nextX = new Range(nextValue.X - this.labelRange.X * 0.5f,
							   nextValue.X + this.labelRange.X * 0.5f);
				nextY = new Range(nextValue.Y,
							   nextValue.Y + this.labelRange.Y );

				// 長方形同士が被るかを見るように修正
				if (Coords.DoCollide(x, y, nextX, nextY))
				{
					continue;
				}

				return index;
			}
		}

		/// <summary>
		/// Check if indexth peak collides with other peaks.  
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected override bool DoCollideWithPeak(int index)
		{
			// 判定で使用するラベル強調範囲を作る。
			Tuple valueR = this.peaks[index].Value;
			Range rep_x = new Range(valueR.X - this.labelRange.X * 0.5f,
							 valueR.X + this.labelRange.X * 0.5f);
			Range rep_y = new Range(valueR.Y,valueR.Y + this.labelRange.Y);

			// 左右の表示範囲判定
			if (rep_x.Min < xR.Min || xR.Max < rep_x.Max) return true;

			// check GreaterThan
			int i = index;
			bool crash = false;
			while (true)
			{
				if (this.peaks.Count - 1 == i) break;
				i++;

				// Check if this point already locks this area.
				Tuple v = this.peaks[i].Value;
				// Stops once points pass the box's right edge; this early exit assumes the peaks
				// are ordered by ascending X.
				if (rep_x.Max < v.X) break;
				if (Coords.DoCollide(v, rep_x, rep_y))
				{
					crash = true;
					break;
				}
			}			
			if (crash) return true;

			// check LessThan
			int j = index;
			while (true)
			{
				if (0 == j) break;
				j--;

				// Check if this point already locks this area.
				Tuple v = this.peaks[j].Value;
				if (v.X < rep_x.Min) break;
				if (Coords.DoCollide(v, rep_x, rep_y))
				{
					crash = true;
					break;
				}
			}
			if (crash) return true;

			return false;
		}

		/// <summary>
		/// 移動先の位置を返します。インデックスを移動できない場合は元の位置を返します。
		/// </summary>
		/// <param name="index"></param>
		/// <param name="isRight"></param>
		/// <param name="polarities"></param>
		/// <returns></returns>
		internal override int MoveToIsEffective(int index, bool isRight, List<string> polarities)
		{
			// Steps by one and clamps to the peak list. With 5 peaks, index 4 moving right stays
			// 4, and index 2 moving left becomes 1.
			if (isRight)
			{
				if (index < this.peaks.Count - 1)
				{
					index++;
				}
				else
				{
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
				}
			}
			return index;
		}
	}
}
