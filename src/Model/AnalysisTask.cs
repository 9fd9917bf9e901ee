/*
 * Runs the analysis for one scan and every scan nested under it, storing one Result per scan in
 * the shared Analysis. It then grades the root scan by which tree depths produced sugar chains.
 * Execute analyzes each non-MS1 scan, while Init instead stores an empty Result for every scan.
 * Both then call DetermineType, which looks up a Result by Num for every scan in the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AnalysisTask
    {
        private Analysis analysis;
        private Scan scan;

        /// <summary>
        /// Formats a line as "[time] LV.&lt;level&gt; (&lt;num&gt;) text", with the time given to
        /// milliseconds.
        /// </summary>
        private string GetLogString(Scan scan, string st)
        {
            return "[" + GetCurrentLogTime() + "] LV." + scan.MsLevel + " (" + scan.Num + ") " + st;
        }

        private string GetCurrentLogTime()
        {
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:fff");
        }

        internal AnalysisTask(Analysis analysis, Scan scan)
        {
            this.analysis = analysis;
            this.scan = scan;
        }

        internal void Execute()
        {
            Analyze(scan);
            DetermineType();
        }

        internal void Init()
        {
            InitResult(scan);
            DetermineType();
        }

        private void Analyze(Scan currScan)
        {
            AnalyzeEach(currScan);

            foreach (Scan chScan in currScan.Scans)
            {
                Analyze(chScan);
            }
        }

        private void InitResult(Scan currScan)
        {
            InitResultEach(currScan);

            foreach (Scan chScan in currScan.Scans)
            {
                InitResult(chScan);
            }
        }

        private void AnalyzeEach(Scan currScan)
        {
            if (currScan.MsLevel == 1)
            {
                return;
            }

            AnalysisProcedure procedure = this.analysis.Config.Procedure;

            Peaks targetPeaks = currScan.Peaks;
            // Peaks are decoded first, then reset to all selected before the procedure applies its
            // own selection.
            targetPeaks.Decode();

            targetPeaks.SelectAllPeaks();
            procedure.SelectUsePeaks(targetPeaks);

            Result result = procedure.Execute(targetPeaks);
            result.ResultTop = this.analysis.Config.ResultTop;
            result.Scan = currScan;

            this.analysis.AddResult(result);

        }

        private void InitResultEach(Scan currScan)
        {
            Result result = new Result();
            result.Scan = currScan;

            this.analysis.AddResult(result);
        }

        /// <summary>
        /// Worked cases with four depths: counts [0, 1, 1, 0] give typeValue 2+4 = 6, which matches
        /// 2^3-2 in IsContinuity. Counts [0, 3, 0, 2] give 2+8 = 10, which is neither 14 nor 2 or
        /// 6, so the type is Discontinuity. With one depth, or no chains below the root, the info
        /// keeps its constructor defaults.
        /// </summary>
        private void DetermineType()
        {
            ///  MSレベルごとの鎖状構造候補の個数を格納する。<br/>
            /// 格納される順は、MSレベルの昇順である。
            ///
            List<int> counters = new List<int>();
            CountSugarChains(scan, 1, counters);

            ScanGroupInfo info = new ScanGroupInfo();

            ///  MSレベルが 2 以上存在する場合
            if (counters.Count > 1)
            {
                int typeValue = GetTypeValue(counters);

                ///  すべてのMSレベルから構造の１つ以上検出できた場合
                if (IsAllLevel(typeValue, counters.Count))
                {
                    info.IdentifiedType = IdentifiedType.AllLevel;
                }
                ///  検出できたMSレベルが連続している場合
                else if (IsContinuity(typeValue, counters.Count))
                {
                    info.IdentifiedType = IdentifiedType.Continuity;
                }
                ///  検出できたMSレベルが飛んでいる場合
                else if (typeValue > 0)
                {
                    info.IdentifiedType = IdentifiedType.Discontinuity;
                }
            }
            Result result = analysis.GetResult(scan.Num);
            result.ScanGroupInfo = info;
        }

        /// <summary>
        /// counters is indexed by tree depth, not MsLevel, with the root at depth 1. Counts from
        /// sibling scans at the same depth are summed into one slot, and a slot is appended the
        /// first time a depth is reached.
        /// </summary>
        private void CountSugarChains(Scan currScan, int level, List<int> counters)
        {
            Result result = analysis.GetResult(currScan.Num);
            int count = result.SugarChains.Count;
            if (counters.Count < level)
            {
                counters.Add(count);
            }
            else
            {
                counters[level - 1] += count;
            }

            level++;
            foreach (Scan chScan in currScan.Scans)
            {
                CountSugarChains(chScan, level, counters);
            }
        }

        /// <summary>
        /// Sets bit ix for each depth ix+1 that has chains. Index 0, the root depth, is never
        /// counted, so bit 0 stays clear.
        /// </summary>
        private int GetTypeValue(List<int> counters)
        {
            int typeValue = 0;

            int flag = 2;

            for (int ix = 1; ix < counters.Count; ix++)
            {
                if (counters[ix] > 0)
                {
                    typeValue += flag;
                }
                flag *= 2;
            }

            return typeValue;
        }

        private bool IsAllLevel(int typeValue, int levels)
        {
            // True when every depth below the root found chains; four depths need bits 1 to 3,
            // which is 2^4-2 = 14.
            return typeValue == Math.Pow(2, levels) - 2;
        }

        private bool IsContinuity(int typeValue, int levels)
        {
            // True when the found depths form an unbroken run starting at depth 2, such as 2 or 6.
            // The full run is caught by IsAllLevel first.
            for (int ix = 2; ix < levels; ix++)
            {
                if (typeValue == Math.Pow(2, ix) - 2)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
