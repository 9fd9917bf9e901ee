/*
 * Builds export coordinates from scans of MS level 2 and higher, plotting total ion current
 * against retention time and coloring each scan by the identification result of its group root.
 * The constructor sets fields directly and then calls the virtual init methods in a fixed order
 * that subclasses override. initScans must come before initValueR and initColors, which walk scans
 * and add one entry per scan.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    internal class TicExportCoords : BpcExportCoords
    {
        internal TicExportCoords(
                    BpcTic bpcTic,
                    List<Monosaccharide> monosaccharides, List<int> monosaccharideLevels,
                    GraphViewSettings gvSettings, AnalysisConfig userDefaultConfig)
		{
			this.BpcTic = bpcTic;
			this.msScan = bpcTic.MsScan;
			this.userDefaultConfig = userDefaultConfig;
			this.gvSettings = gvSettings;
			this.usePolarity = bpcTic.GetUsePolarity();

			this.initxyR();
			this.initxyU();
			// yScaleMax keeps the maximum from GetYU without the extra headroom that is added to
			// yU.
			this.yScaleMax = bpcTic.GetYU().Max;

			this.initScans();
			this.initValueR();
			this.initColors();
		}

		/// <summary>
		/// 表示範囲(x, y)の初期値を作る。
		/// </summary>
		protected virtual void initxyR()
		{
			int maxMsLevel = this.BpcTic.Data.GetMaxMsLevel();

			Range wideX;
			if (maxMsLevel < 1)
			{
				wideX = new Range(0f, 100f);
			}
			else
			{
				wideX = this.BpcTic.GetXR();
			}
			this.xDefaultR = this.xR = wideX;

			Range wideY;
			if (maxMsLevel < 1)
			{
				wideY = new Range(0f, 100f);
			}
			else
			{
				float max = 0;
				// Levels start at 2 here, so data with only MS level 1 gives a Y range of 0 to 0
				// before headroom.
				for (int i = 2; i <= maxMsLevel; i++)
				{
					if (max < this.BpcTic.Data.GetMaxTotIonCurrent(i))
					{
						max = this.BpcTic.Data.GetMaxTotIonCurrent(i);
					}
				}
				wideY = new Range(0, max);
			}
			this.yDefaultR = this.yR = Coords.MoreUpperSpace(wideY, MORE_UPPER_SPACE_PERCENT);
		}

		protected virtual void initxyU()
		{
			// The X units are the raw X range multiplied by DataSelector.UNIT_SEC_TO_MIN.
			this.xDefaultU = this.xU = new Range(
					this.BpcTic.GetXR().Min * DataSelector.UNIT_SEC_TO_MIN,
					this.BpcTic.GetXR().Max * DataSelector.UNIT_SEC_TO_MIN );

			this.yDefaultU = this.yU = Coords.MoreUpperSpace(this.bpcTic.GetYU(), MORE_UPPER_SPACE_PERCENT);
		}

		/// <summary>
		/// スキャン配列を作る + ソートする。
		/// </summary>
		protected virtual void initScans()
		{
			this.scans = new List<Scan>();
			for (int i = 2; i <= this.bpcTic.Data.GetMaxMsLevel(); i++)
			{
				this.scans.AddRange(this.bpcTic.Data.GetScansByMsLevel(i));
			}

			// ソート。
			this.scans.Sort(delegate(Scan x, Scan y) { return x.Num - y.Num; });
		}

		protected virtual void initValueR()
		{
			this.valuesR = new List<Tuple>();

			foreach (Scan scan in this.scans)
			{
				this.valuesR.Add(new Tuple(scan.RetentionTime, scan.TotIonCurrent));
			}
		}

		protected virtual void initColors()
		{
			this.colors = new List<Color>();

			for (int i = 0; i < this.scans.Count; i++)
			{
				Scan msLevel2Scan = this.scans[i].GetGroupRoot();
				// The color comes from the result of the scan's group root. A missing analysis,
				// root, result or group info, or an unlisted type, gives black.
				if (BpcTic.Analysis != null && msLevel2Scan != null)
				{

					Result result = BpcTic.Analysis.GetResult(msLevel2Scan.Num);
					if (result != null && result.ScanGroupInfo != null)
					{
						IdentifiedType flag = result.ScanGroupInfo.IdentifiedType;
						if (flag == IdentifiedType.AllLevel)
						{
							this.colors.Add(userDefaultConfig.IdentifiedPeaks.AllLevelColor);
						}
						else if (flag == IdentifiedType.Continuity)
						{
							this.colors.Add(userDefaultConfig.IdentifiedPeaks.ContinuityColor);
						}
						else if (flag == IdentifiedType.Discontinuity)
						{
							this.colors.Add(userDefaultConfig.IdentifiedPeaks.DiscontinuityColor);
						}
						else if (flag == IdentifiedType.Fix)
						{
							this.colors.Add(userDefaultConfig.IdentifiedPeaks.FixColor);
						}
						else
						{
							this.colors.Add(Color.Black);
						}
						// Skips the fallback below, so each scan adds exactly one color.
						continue;
					}
				}
				this.colors.Add(Color.Black);
			}
		}
	}
}
