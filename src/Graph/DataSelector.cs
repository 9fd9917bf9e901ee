/*
 * Pulls chart data out of MsData scans and analysis results: one retention-time point, color and
 * polarity per scan for BPC/TIC plots, one m/z point per peak for a spectrum, and the text lines
 * shown beside the graphs. GetScans turns a position in the level-1 list into every scan at a
 * deeper level under that scan, by stepping down the Scans tree with GetScansOfRootScanGroup and
 * GetAllChildren. For annotations, GetCollectedMonosaccharides flattens and de-duplicates a scan's
 * sugar-chain monosaccharides, and GetCollectedMonosaccharideLevels then gives each one a drawing
 * level: a base level per type, pushed lower when it overlaps an earlier span of the same type.
 * For one valid level, the BPC/TIC value, color and polarity methods walk the same scan list, so
 * their results line up index by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    internal class DataSelector
    {
        /// <summary>
        /// Multiplying a time in seconds by this gives minutes (1/60).
        /// </summary>
        internal static float UNIT_SEC_TO_MIN = 1 / 60.0f;

        /// <summary>
        /// Chain score levels: a chain's level is 100 minus 5 per rank step, so rank 0 gives 100
        /// and rank 2 gives 90.
        /// </summary>
        internal const int SCORE_HIGHEST_LEVEL = 100;
        internal const int SCORE_ONE_LEVEL = 5;

        /// <summary>
        /// Builds one (retention time, intensity) point per scan of msLevel. isTic picks total ion
        /// current, otherwise base peak intensity. Returns an empty list, not null, when the level
        /// is below 1 or has no scans.
        /// </summary>
        internal static List<Tuple> GetBpcTicValues(MsData data, int msLevel, bool isTic)
        {
            var list = new List<Tuple>();
            if (msLevel < 1)
            {
                return list;
            }
            List<Scan> scans = data.GetScansByMsLevel(msLevel);
            if (scans == null)
            {
                return list;
            }
            for (int i = 0, imax = scans.Count; i < imax; ++i)
            {
                Scan scan = scans[i];
                if (isTic)
                {
                    list.Add(new Tuple(scan.RetentionTime, scan.TotIonCurrent));
                }
                else
                {
                    list.Add(new Tuple(scan.RetentionTime, scan.BasePeakIntensity));
                }
            }

            return list;
        }

        /// <summary>
        /// Builds one color per scan of msLevel, taken from the identified type in the analysis
        /// result of the scan's group root. Black is used when analysis or root is null, when the
        /// result or its group info is missing, or when the type matches none of the four
        /// configured kinds.
        /// </summary>
        internal static List<Color> GetBpcTicColors(MsData data, int msLevel, Analysis analysis, AnalysisConfig userDefaultConfig)
        {
            var list = new List<Color>();
            List<Scan> scans = data.GetScansByMsLevel(msLevel);
            if (scans == null)
            {
                return list;
            }

            for (int i = 0; i < scans.Count; ++i)
            {
                // The color comes from the group root, not from the scan itself, so every scan in
                // one group gets the same color.
                Scan scan = scans[i].GetGroupRoot();
                if (analysis != null && scan != null)
                {
                    Result result = analysis.GetResult(scan.Num);
                    if (result != null && result.ScanGroupInfo != null)
                    {
                        IdentifiedType type = result.ScanGroupInfo.IdentifiedType;
                        if (type == IdentifiedType.AllLevel)
                        {
                            list.Add(userDefaultConfig.IdentifiedPeaks.AllLevelColor);
                        }
                        else if (type == IdentifiedType.Continuity)
                        {
                            list.Add(userDefaultConfig.IdentifiedPeaks.ContinuityColor);
                        }
                        else if (type == IdentifiedType.Discontinuity)
                        {
                            list.Add(userDefaultConfig.IdentifiedPeaks.DiscontinuityColor);
                        }
                        else if (type == IdentifiedType.Fix)
                        {
                            list.Add(userDefaultConfig.IdentifiedPeaks.FixColor);
                        }
                        else
                        {
                            list.Add(Color.Black);
                        }
                    }
                    else
                    {
                        list.Add(Color.Black);
                    }
                }
                else
                {
                    list.Add(Color.Black);
                }
            }
            return list;
        }

        /// <summary>
        /// Unlike GetBpcTicValues, returns null rather than an empty list for a level below 1 or a
        /// level with no scans. Null polarities become "".
        /// </summary>
        internal static List<string> GetBpcTicPolarities(MsData data, int msLevel)
        {
            if (msLevel < 1)
            {
                return null;
            }
            List<Scan> scans = data.GetScansByMsLevel(msLevel);
            if (scans == null)
            {
                return null;
            }
            var list = new List<string>();
            for (int i = 0; i < scans.Count; ++i)
            {
                Scan scan = scans[i];
                if (scan.Polarity == null || "" == scan.Polarity)
                {
                    list.Add("");
                }
                else
                {
                    list.Add(scan.Polarity);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds one (m/z, intensity) point per peak of the scan. An empty list is returned for a
        /// null scan or zero peaks.
        /// </summary>
        internal static List<Tuple> GetMsValues(Scan scan)
        {
            var list = new List<Tuple>();
            if (scan == null || scan.Peaks.Count == 0)
            {
                return list;
            }
            // Count is checked before this call, so a scan with no peaks returns without Decode
            // being called.
            scan.Peaks.Decode();
            Peaks peaks = scan.Peaks;
            for (int i = 0; i < peaks.Count; ++i)
            {
                list.Add(new Tuple(peaks.Mz[i], peaks.Intensity[i]));
            }
            return list;
        }

        /// <summary>
        /// Repeats the scan's polarity once per peak, so the result lines up with GetMsValues.
        /// Gives null for a null scan, an empty list for no peaks, and "" for a null polarity.
        /// </summary>
        internal static List<string> GetMsPolarities(Scan scan)
        {
            if (scan == null)
            {
                return null;
            }
            List<string> list = new List<string>();

            if (scan.Peaks.Count == 0)
            {
                return list;
            }

            string pol = null;
            if (scan.Polarity == null)
            {
                pol = "";
            }
            else
            {
                pol = scan.Polarity;
            }

            for (int i = 0; i < scan.Peaks.Count; ++i)
            {
                list.Add(pol);
            }
            return list;
        }

        /// <summary>
        /// indexOfThisLevel is a position in the msLevel scan list and must lie within it.
        /// </summary>
        internal static Scan GetScan(MsData data, int msLevel, int indexOfThisLevel)
        {
            if (msLevel < 0)
            {
                return null;
            }
            
            var scans = data.GetScansByMsLevel(msLevel);
            return scans[indexOfThisLevel];
        }

        /// <summary>
        /// Looks up the level-1 scan at indexOfMsLevel1 and returns the scans msLevel − 1
        /// generations below it. msLevel 1 returns just that scan. Returns null for a level below 1
        /// or an index past the end of the level-1 list.
        /// </summary>
        internal static List<Scan> GetScans(MsData data, int msLevel, int indexOfMsLevel1)
        {
            if (msLevel < 1)
            {
                return null;
            }
            var scans1 = data.GetScansByMsLevel(1);
            if (scans1 == null || scans1.Count <= indexOfMsLevel1)
            {
                return null;
            }
            var scan1 = scans1[indexOfMsLevel1];
            return GetScansOfRootScanGroup(scan1, msLevel);
        }

        /// <summary>
        /// Finds the root of the given scan's group and returns its position among level-1 scans,
        /// or -1 if there is no root or it is not there.
        /// </summary>
        internal static int GetIndexOfMsLevel1(MsData data, int msLevel, int indexOfThisLevel)
        {
            var scan = GetScan(data, msLevel, indexOfThisLevel).GetGroupRoot();
            return GetScanIndex(data, 1, scan);
        }

        /// <summary>
        /// Searches the msLevel list in order for a scan with the same Num and returns its
        /// position. Returns -1 for a null scan or no match.
        /// </summary>
        internal static int GetScanIndex(MsData data, int msLevel, Scan scan)
        {
            if (scan == null)
            {
                return -1;
            }
            List<Scan> scans = data.GetScansByMsLevel(msLevel);
            for (int i = 0; i < scans.Count; ++i)
            {
                if (scan.Num == scans[i].Num)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns the configured monosaccharide type list, or null when the analysis or its config
        /// is missing.
        /// </summary>
        internal static List<MonosaccharideType> GetMonosaccharideTypes(Analysis analysis)
        {
            if (analysis != null)
            {
                var config = analysis.Config;
                if (config != null)
                {
                    return config.MonosaccharideTypeList.Types;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gathers every monosaccharide from all sugar chains of the scan's result, keeping one per
        /// (source peak, destination peak, type name). Returns null if the analysis, result or
        /// chains are missing.
        /// </summary>
        internal static List<Monosaccharide> GetCollectedMonosaccharides(Analysis analysis, int scanNum)
        {
            if (analysis == null)
            {
                return null;
            }
            var result = analysis.GetResult(scanNum);
            if (result == null)
            {
                return null;
            }
            List<SugarChain> sugarChains = result.SugarChains;
            if (sugarChains == null)
            {
                return null;
            }
            var monosaccharides = GetSugarChains2Monosaccharides(sugarChains);
            if (monosaccharides == null)
            {
                return null;
            }
            return CollectMonosaccharides(monosaccharides);
        }

        /// <summary>
        /// Drawing levels for monosaccharide types: the first type gets 80 and each later type 10
        /// less. Each overlap step lowers a monosaccharide by a further 5.
        /// </summary>
        private static int HIGHEST_LEVEL = 80;
        private static int ONE_LEVEL = 10;
        private static int HALF_LEVEL = 5;

        /// <summary>
        /// With types [A, B], the base levels are 80 and 70. For collected items A[1,4), A[2,5) and
        /// B, the second A overlaps the first at step 0 and moves to step 1. The result is 80, 75,
        /// 70. A type name not in the list gets a base of 0.
        /// </summary>
        internal static List<int> GetCollectedMonosaccharideLevels(List<Monosaccharide> collectedMonosaccharides,
                        List<MonosaccharideType> monosaccharideTypes)
        {
            if(collectedMonosaccharides == null || monosaccharideTypes == null)
            {
                return null;
            }
            List<int> typeLevels = new List<int>();
            List<int> levels = new List<int>();
            int level = HIGHEST_LEVEL;
            for (int i = 0; i < monosaccharideTypes.Count; ++i)
            {
                typeLevels.Add(level);
                level -= ONE_LEVEL;
            }
            List<int> collectedMonosaccharideOverlapNums = new List<int>();
            for (int i = 0; i < collectedMonosaccharides.Count; ++i)
            {
                int monoLevel = GetMonosaccharideFirstLevel(
                    collectedMonosaccharides[i].Type.Name, monosaccharideTypes, typeLevels);
                // The step is worked out against earlier items only, so the result depends on the
                // order of the collected list.
                int notOverlapNum = GetFirstNotOverlapNum(i, collectedMonosaccharides, collectedMonosaccharideOverlapNums);
                // This must be appended for item i before item i+1 is handled, because
                // GetFirstNotOverlapNum reads the steps of items 0..index-1 from this list.
                collectedMonosaccharideOverlapNums.Add(notOverlapNum);
                levels.Add(monoLevel - HALF_LEVEL * notOverlapNum);
            }
            return levels;
        }

        /// <summary>
        /// Returns "Base Peak ML: …" for the largest level-1 base peak intensity, plus a "Range:
        /// [low-high]" line from the first level-1 scan if there is one.
        /// </summary>
        internal static List<string> GetBpcInformations(MsData data)
        {
            var list = new List<string>();
            List<Scan> scans = data.GetScansByMsLevel(1);
            Scan scan = scans != null && scans.Count > 0 ? scans[0] : null;
            var bpi = data.GetMaxBasePeakIntensity(1);
            // The "E" format gives, for example, 1234567 as "1.234567E+006". Splitting on 'E' lets
            // the mantissa go through Val2Text and the exponent print as "+6".
            var bpis = bpi.ToString("E");
            var pis = bpis.Split('E');
            string basePeak = "";
            if (pis.Count() >= 2)
                basePeak = "Base Peak ML: " + NumberUtility.Val2Text(float.Parse(pis[0])) + "E" + int.Parse(pis[1]).ToString("+0;-0");
            else
                basePeak = "Base Peak ML: " + bpi.ToString("E");

            list.Add(basePeak);
            if (scan != null)
            {
                var range = "Range: [" + NumberUtility.Val2Text(scan.LowMz) + "-" + NumberUtility.Val2Text(scan.HighMz) + "]";
                list.Add(range);
            }

            return list;
        }

        /// <summary>
        /// Returns one line with the largest total ion current of msLevel, in the same
        /// mantissa/exponent form as the base peak line. The line is "" for a level below 1.
        /// </summary>
        internal static List<string> GetTicInformations(MsData data, int msLevel)
        {
            var list = new List<string>();
            string tic = null;
            if (msLevel < 1)
            {
                tic = "";
            }
            else
            {
                var ticD = data.GetMaxTotIonCurrent(msLevel).ToString("E");
                var tics = ticD.Split('E');
                if (tics.Count() >= 2)
                    tic = "TIC ML: " + NumberUtility.Val2Text(float.Parse(tics[0])) +"E" + int.Parse(tics[1]).ToString("+0;-0");
                else
                    tic = "TIC ML: " + data.GetMaxTotIonCurrent(msLevel).ToString("E");
            }
            list.Add(tic);
            return list;
        }

        /// <summary>
        /// Wraps the single info string in a list. The string may be "" or null, as produced by
        /// SetMsInformation.
        /// </summary>
        internal static List<string> GetMsInformations(MsData data, int msLevel, int indexOfThisLevel)
        {
            return new List<string> { SetMsInformation(data, msLevel, indexOfThisLevel) };
        }

        /// <summary>
        /// Removes mono from the first chain of the scan's result whose list contains it, as
        /// List.Contains finds it. Only that one occurrence is removed. Does nothing if the
        /// analysis or result is missing.
        /// </summary>
        internal static void DeleteMonosaccharide(Analysis analysis, int scanNum, Monosaccharide mono)
        {
            if (analysis == null)
            {
                return;
            }
            var result = analysis.GetResult(scanNum);
            if (result == null)
            {
                return;
            }
            List<SugarChain> sugarChains = result.SugarChains;
            foreach (SugarChain chain in sugarChains)
            {
                if (chain.Monosaccharides.Contains(mono)) {
                    chain.Monosaccharides.Remove(mono);
                    break;
                }
            }
        }

        /// <summary>
        /// Decides whether a polarity is shown. usePolarity 0 hides "-", 1 hides "+", and any other
        /// value shows both. A null or empty polarity is always shown.
        /// </summary>
        internal static bool IsEffective(string polarity, int usePolarity)
        {
            if (polarity == null || "" == polarity)
            {
                return true;
            }
            if (usePolarity == 0 && "-" == polarity)
            {
                return false;
            }
            if (usePolarity == 1 && "+" == polarity)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts from rootScan and replaces the list with its children msLevel − 1 times. If a
        /// generation has no children, the list becomes empty. One further step down then makes it
        /// null, so msLevel 3 with no grandchildren returns null.
        /// </summary>
        private static List<Scan> GetScansOfRootScanGroup(Scan rootScan, int msLevel)
        {
            var list = new List<Scan>();
            list.Add(rootScan);
            for (int i = 1; i < msLevel; ++i)
            {
                list = GetAllChildren(list);
            }
            return list;
        }

        /// <summary>
        /// Collects the children of every scan in order, skipping scans whose Scans is null or
        /// empty. A null or empty input gives null.
        /// </summary>
        private static List<Scan> GetAllChildren(List<Scan> scans)
        {
            if (scans == null || scans.Count == 0)
            {
                return null;
            }
            var list = new List<Scan>();
            for (int i = 0; i < scans.Count; ++i)
            {
                List<Scan> scanList = scans[i].Scans;
                if (scanList == null || scanList.Count == 0)
                {
                    continue;
                }
                for (int j = 0; j < scanList.Count; ++j)
                {
                    list.Add(scanList[j]);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the result's sugar chains, or null if the analysis or result is missing.
        /// </summary>
        internal static List<SugarChain> GetSugarChains(Analysis analysis, int scanNum)
        {
            if (analysis == null) {
                return null;
            }
            var result = analysis.GetResult(scanNum);
            if (result == null) {
                return null;
            }
            return result.SugarChains;
        }

        /// <summary>
        /// True only when the scan's result has chains and at least one of them holds a
        /// monosaccharide.
        /// </summary>
        private static bool HasMonosaccharides(Analysis analysis, int scanNum)
        {
            if (analysis == null)
            {
                return false;
            }
            var result = analysis.GetResult(scanNum);
            if (result == null)
            {
                return false;
            }
            List<SugarChain> sugarChains = result.SugarChains;
            if (sugarChains == null)
            {
                return false;
            }
            List<Monosaccharide> monosaccharides = GetSugarChains2Monosaccharides(sugarChains);
            if (monosaccharides != null && monosaccharides.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// indexOfThisLevel is used as a level-1 position. Returns "" when that level-1 scan has
        /// nothing at msLevel, and null when GraphView.GetCurrentScan picks no scan. Otherwise the
        /// text is built for the picked scan.
        /// </summary>
        private static string SetMsInformation(MsData data, int msLevel, int indexOfThisLevel)
        {
            List<Scan> scans = GetScans(data, msLevel, indexOfThisLevel);
            if (scans == null || scans.Count == 0)
            {
                return "";
            }
            scans = GetScans(data, 1, indexOfThisLevel);
            var currentScan1 = GraphView.GetCurrentScan(scans, msLevel);
            if (currentScan1 == null) {
                return null;
            }
            var scanList = currentScan1.Scans;
            if (scanList != null && scanList.Count != 0) {
                var currentScan2 = scanList[0];
                return GetAMsInformation(currentScan1, currentScan2);
            } else {
                return GetAMsInformation(currentScan1, null);
            }
            
        }

        /// <summary>
        /// Returns "" for a null scan, otherwise the text from GetMsInformation.
        /// </summary>
        private static string GetAMsInformation(Scan scan, Scan scannextLevel)
        {
            if (scan == null) {
                return "";
            }
            return GetMsInformation(scan);
        }

        /// <summary>
        /// Builds "#Num RT: minutes ML: intensity", a newline and the filter line. For example, Num
        /// 12 at 150 s gives "#12 RT: 2.50 ML: …". The scan's own filter line is used when present;
        /// otherwise one is built from its fields.
        /// </summary>
        internal static string GetMsInformation(Scan scan)
        {
            if (scan == null)
            {
                return "";
            }
            var bpi = scan.BasePeakIntensity.ToString("E");
            var bpis = bpi.Split('E');
            var bpiString = bpi;
            if(bpis.Count() >= 2)
                bpiString = NumberUtility.Val2Text(float.Parse(bpis[0])) + "E" + int.Parse(bpis[1]).ToString("+0;-0");

            string filterLine = scan.FilterLine;
            if (filterLine == null)
            {
                filterLine = GetFilterLineString(scan);
            }
            var msInfoText = "#" + scan.Num + " RT: " + (scan.RetentionTime / 60.0f).ToString("F")
                           + " ML: " + bpiString + "\n";
            msInfoText += filterLine;
            return msInfoText;
        }


        /// <summary>
        /// Builds a filter-style line from scan fields, each part added only when its field is set:
        /// analyzer, polarity, c/p, ionisation, scan type, "msN", precursor with activation and
        /// energy, and the [low-high] m/z range.
        /// </summary>
        internal static string GetFilterLineString(Scan scan)
        {
            var sf = new System.Text.StringBuilder();

            String MassAnal;
            if (scan.MsMassAnalyzer != null || scan.MsModel != null)
            {
                MassAnal = "";
                // If only one of analyzer and model is set, that one is used.
                if (scan.MsMassAnalyzer == null || scan.MsModel == null)
                {
                    MassAnal = (scan.MsModel == null)?scan.MsMassAnalyzer:scan.MsModel;
                }
                else
                {
                    // When both are set, the shorter one is preferred unless it is "unknown", in
                    // either case. Ties go to the analyzer. For example, analyzer "FTMS" with
                    // model "unknown" gives "FTMS".
                    if(scan.MsModel.Length < scan.MsMassAnalyzer.Length)
                    {
                        MassAnal = scan.MsModel.ToLower().Equals("unknown") ? scan.MsMassAnalyzer : scan.MsModel;
                    }
                    else
                    {
                        MassAnal = scan.MsMassAnalyzer.ToLower().Equals("unknown") ? scan.MsModel : scan.MsMassAnalyzer;
                    }
                }
                if (MassAnal.ToLower().Equals("unknown"))
                {
                    MassAnal = "";
                }
                sf.Append(MassAnal);
            }
            if (scan.Polarity != null)
            {
                sf.Append(" ");
                sf.Append(scan.Polarity);
            }
            if (scan.Centroided != null)
            {
                sf.Append(" ");
                // "1" means centroided ("c"); any other non-null value prints "p".
                sf.Append(scan.Centroided == "1" ? "c" : "p");
            }
            if (scan.MsIonisation != null) {
                sf.Append(" ");
                MassAnal = scan.MsIonisation;
                // MassAnal is reused here for the ionisation text. "nanoelectrospray", in any
                // case, is shortened to "NSI", and an empty value prints "??".
                if (MassAnal.ToLower().Equals("nanoelectrospray"))
                {
                    MassAnal = "NSI";
                }
                sf.Append(scan.MsIonisation.Length > 0 ? MassAnal : "??");
            }
            if (scan.ScanType != null)
            {
                sf.Append(" ");
                sf.Append(scan.ScanType.Length > 0 ? scan.ScanType : "??");
            }
            if (scan.MsLevel > 0)
            {
                sf.Append(" ms");
                sf.Append(scan.MsLevel);
            }
            // The precursor part appears only for a non-zero precursor m/z.
            if (scan.PrecursorMz != 0.0f)
            {
                sf.Append(" ");
                sf.Append(scan.PrecursorMz);
                // The suffix is added when a method is set or the energy is positive. The energy
                // is always appended after the method, so "CID" with 35 gives "@CID35".
                if (scan.ActivationMethod != null || scan.CollisionEnergy > 0.0f)
                {
                    sf.Append("@");
                    sf.Append(scan.ActivationMethod != null && scan.ActivationMethod.Length > 0
                              ? scan.ActivationMethod : "");
                    sf.Append(scan.CollisionEnergy);
                }
            }
            // The range is shown when either bound is non-zero.
            if (scan.LowMz != 0.0f || scan.HighMz != 0.0f)
            {
                sf.Append(" [");
                sf.Append(scan.LowMz);
                sf.Append("-");
                sf.Append(scan.HighMz);
                sf.Append("]");
            }
            return sf.ToString();
        }

        /// <summary>
        /// Flattens all chains' monosaccharides into one list in chain order, keeping duplicates.
        /// </summary>
        internal static List<Monosaccharide> GetSugarChains2Monosaccharides(List<SugarChain> sugarChains)
        {
            if (sugarChains == null)
            {
                return null;
            }
            var list = new List<Monosaccharide>();
            for (int i = 0; i < sugarChains.Count; ++i)
            {
                List<Monosaccharide> monosaccharides = sugarChains[i].Monosaccharides;
                for (int j = 0; j < monosaccharides.Count; ++j)
                {
                    list.Add(monosaccharides[j]);
                }
            }
            return list;
        }

        /// <summary>
        /// Gives one level per monosaccharide, and every monosaccharide in a chain shares that
        /// chain's level. Chain scores [5, 9, 9] give ranks [2, 0, 0] and levels 90, 100, 100.
        /// </summary>
        internal static List<int> GetSugarChains2MonosaccharideLevels(List<SugarChain> sugarChains)
        {
            if (sugarChains == null)
            {
                return null;
            }
            var monosaccharides = new List<Monosaccharide>();
            var levels = new List<int>();
            List<int> scoreOrder = GetSugarChainScoreOrder(sugarChains);
            for (int i = 0; i < sugarChains.Count; ++i)
            {
                List<Monosaccharide> monoArr = sugarChains[i].Monosaccharides;
                for (int j = 0; j < monoArr.Count; ++j)
                {
                    levels.Add(SCORE_HIGHEST_LEVEL - scoreOrder[i] * SCORE_ONE_LEVEL);
                }
            }
            return levels;
        }

        /// <summary>
        /// rank here starts at 1, so rank 1 gives 100 and rank 3 gives 90. This matches the 0-based
        /// ranks of GetSugarChainScoreOrder.
        /// </summary>
        internal static int GetNumOfIdentifiedChainedLevel(int rank)
        {
            return SCORE_HIGHEST_LEVEL - (rank-1) * SCORE_ONE_LEVEL;
        }

        /// <summary>
        /// A chain's rank is the number of other chains with a strictly higher score. The best
        /// chain gets 0, and tied chains share a rank.
        /// </summary>
        private static List<int> GetSugarChainScoreOrder(List<SugarChain> sugarChains)
        {
            var order = new List<int>();
            if (sugarChains == null || sugarChains.Count == 0)
                return order;
            for (int i=0; i<sugarChains.Count; ++i)
            {
                int rank = 0;
                for(int j=0; j<sugarChains.Count; ++j)
                {
                    if (i == j)
                        continue;
                    if (sugarChains[i].Score < sugarChains[j].Score)
                        rank++;
                }
                order.Add(rank);
            }
            return order;
        }

        /// <summary>
        /// Keeps the first of each set of matching monosaccharides, in input order, comparing each
        /// against all those already kept.
        /// </summary>
        private static List<Monosaccharide> CollectMonosaccharides(List<Monosaccharide> monosaccharides)
        {
            if (monosaccharides == null)
            {
                return null;
            }
            var list = new List<Monosaccharide>();
            for (int i = 0; i < monosaccharides.Count; ++i)
            {
                Monosaccharide compare = monosaccharides[i];
                if (!IsInCollectedMonosaccharides(compare, list))
                {
                    list.Add(compare);
                }
                else
                {
                    continue;
                }
            }
            return list;
        }

        /// <summary>
        /// Two monosaccharides match when source peak, destination peak and type name are all
        /// equal.
        /// </summary>
        private static bool IsInCollectedMonosaccharides(Monosaccharide compare,
            List<Monosaccharide> collects)
        {
            if (collects == null)
            {
                return false;
            }
            for (int i = 0; i < collects.Count; ++i)
            {
                if (compare.SrcPeakNum == collects[i].SrcPeakNum 
                    && compare.DstPeakNum == collects[i].DstPeakNum
                    && compare.Type.Name == collects[i].Type.Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the base level at the position of the first type with this name, or 0 if no type
        /// has it.
        /// </summary>
        private static int GetMonosaccharideFirstLevel(
            string typeName, List<MonosaccharideType> monosaccharideTypes,
            List<int> initialTypeLevels)
        {
            for (int i = 0; i < monosaccharideTypes.Count; ++i)
            {
                if (monosaccharideTypes[i].Name == typeName)
                {
                    return initialTypeLevels[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Finds the smallest step, from 0, at which item index overlaps no earlier item. After
        /// each clash the step goes up by one and the scan restarts. A clash needs an earlier item
        /// at the same step, so the loop ends by step index at the latest.
        /// </summary>
        private static int GetFirstNotOverlapNum(
            int index,
            List<Monosaccharide> collects,
            List<int> collectedMonosaccharideOverlapNums)
        {
            int overlapNum = 0;
            while (true)
            {
                bool bl = false;
                for (int i = 0; i < index; ++i)
                {
                    if (IsOverlap(collects[index], overlapNum, collects[i], collectedMonosaccharideOverlapNums[i]))
                    {
                        bl = true;
                        overlapNum++;
                        break;
                    }
                }
                if (!bl)
                {
                    break;
                }
            }
            return overlapNum;
        }

        /// <summary>
        /// Same type and same step, with spans treated as [Src, Dst). They overlap when B starts
        /// inside A, or A starts after B's start and before B's end. [3,6) and [5,8) overlap; [3,5)
        /// and [5,8) do not.
        /// </summary>
        private static bool IsOverlap(Monosaccharide A, int overlapNumA,
            Monosaccharide B, int overlapNumB)
        {
            if (A.Type.Name == B.Type.Name)
            {
                if (overlapNumA == overlapNumB && A.SrcPeakNum <= B.SrcPeakNum && B.SrcPeakNum < A.DstPeakNum)
                    return true;
                else if (overlapNumA == overlapNumB && B.SrcPeakNum < A.SrcPeakNum && A.SrcPeakNum < B.DstPeakNum)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
    }
}
