/*
 * Builds export coordinates from the scans of every MS level from 1 upward, plotting base peak
 * intensity against retention time. The inherited constructor calls these overrides in the order
 * initxyR, initxyU, initScans, initValueR, initColors, so they run during base construction.
 * Colors still come from the inherited initColors.
 */
using System;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    internal class BpcAllLevelExportCoords : TicExportCoords
    {
		internal BpcAllLevelExportCoords(
							BpcTic bpcTic,
							List<Monosaccharide> monosaccharides, List<int> monosaccharideLevels,
							GraphViewSettings gvSettings, AnalysisConfig userDefaultConfig)
			: base(bpcTic, monosaccharides, monosaccharideLevels, gvSettings, userDefaultConfig)
		{
			
		}

		protected override void initxyR()
		{
			int maxLevel = this.BpcTic.Data.GetMaxMsLevel();
			Range wideX;
			if (maxLevel < 1)
			{
				wideX = new Range(0f, 100f);
			}
			else
			{
				wideX = this.BpcTic.GetXR();
			}
			this.xDefaultR = this.xR = wideX;

			Range wideY;
			if (maxLevel < 1)
			{
				wideY = new Range(0f, 100f);
			}
			else
			{
				float max = 0;
				// The Y ceiling is the highest of the per-level maxima: level 1 at 800 and level 2
				// at 300 give a range of 0 to 800 before headroom is added.
				for (int i = 1; i <= maxLevel; i++)
				{
					if (max < this.BpcTic.Data.GetMaxBasePeakIntensity(i))
					{
						max = this.BpcTic.Data.GetMaxBasePeakIntensity(i);
					}
				}
				wideY = new Range(0, max);
			}
			this.yDefaultR = this.yR = Coords.MoreUpperSpace(wideY, MORE_UPPER_SPACE_PERCENT);
		}

		protected override void initScans()
		{
			this.scans = new List<Scan>();
			for (int i = 1; i <= bpcTic.Data.GetMaxMsLevel(); i++)
			{
				this.scans.AddRange(bpcTic.Data.GetScansByMsLevel(i));
			}
			this.scans.Sort(delegate(Scan x, Scan y) { return x.Num - y.Num; });
		}

		protected override void initValueR()
		{
			this.valuesR = new List<Tuple>();
			foreach (Scan scan in this.scans)
			{
				this.valuesR.Add(
					new Tuple(scan.RetentionTime, scan.BasePeakIntensity));
			}
		}
    }
}
