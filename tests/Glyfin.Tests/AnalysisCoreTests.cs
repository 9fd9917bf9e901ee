/*
 * xUnit tests that run the analysis core end to end on a generated mzXML file. Each test gets a
 * new instance with its own temporary folder and a facade loaded from the "config" folder beside
 * the test binary, with the user copies written into that folder. Dispose deletes the folder
 * again. The tests check the loaded defaults, the ladders found per scan, .gly save-and-load round
 * trips, the m/z range start condition, and number text under a comma-decimal culture. Analyze
 * runs the tasks the way the main window does, and Describe turns results into comparable text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Jp.Go.Renlemex.Glyfin.Model;
using Xunit;

namespace Jp.Go.Renlemex.Glyfin.Tests
{
    /// <summary>
    /// The analysis core as the program joins it: the shipped configuration, an mzXML file, the
    /// analysis tasks, and the .gly file.
    /// </summary>
    public class AnalysisCoreTests : IDisposable
    {
        private readonly DirectoryInfo work;
        private readonly AnalysisFacade facade;

        public AnalysisCoreTests()
        {
            // Every test starts under the invariant culture; tests that switch to de-DE restore it
            // in finally.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The Guid gives each test its own folder, so tests cannot see each other's files.
            work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "glyfin-test-" + Guid.NewGuid().ToString("N")));
            facade = new AnalysisFacade();
            facade.ConfigDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "/config");
            facade.UserConfigDir = work.CreateSubdirectory("user");
            facade.LoadConfig();
        }

        public void Dispose()
        {
            // Deletes the folder recursively, including the user copies and written files.
            work.Delete(true);
        }

        [Fact]
        public void LoadConfigReadsTheShippedDefaultsAndWritesTheUserCopies()
        {
            AnalysisProcedure procedure = facade.UserDefaultConfig.Procedure;
            Assert.NotNull(facade.SystemDefaultConfig);
            Assert.IsType<DefaultUsePeakFilter>(procedure.UsePeakFilters[0]);
            Assert.IsType<PeakCountAnalysisStartCondition>(procedure.AnalysisStartConditions[0]);
            Assert.IsType<MzRangeAnalysisStartCondition>(procedure.AnalysisStartConditions[1]);
            Assert.IsType<RejectRegexSugarChainFilter>(procedure.SugarChainFilters[0]);
            Assert.IsType<MinorCountSugarChainFilter>(procedure.SugarChainFilters[1]);
            // Charges 1+, 2+ and 3+ are all enabled in the shipped procedure.
            Assert.Equal(new[] { true, true, true }, new[] { 1f, 2f, 3f }.Select(c => procedure.MonosaccharideCharge.Flags[c]));
            Assert.Equal(6, facade.UserDefaultConfig.MonosaccharideTypeList.Types.Count);
            Assert.Equal(20, facade.UserDefaultConfig.AminoAcidTypeList.Types.Count);

            // The shipped file is already in the form the writer gives back, so nothing is lost.
            string shipped = File.ReadAllText(facade.ConfigDir.FullName + "/identification_config.xml");
            string user = File.ReadAllText(facade.UserConfigDir.FullName + "/user_identification_config.xml");
            // Line endings are normalised, so only the content is compared.
            Assert.Equal(shipped.Replace("\r\n", "\n"), user.Replace("\r\n", "\n"));
            Assert.True(File.Exists(facade.UserConfigDir.FullName + "/user_mass_list.csv"));
            Assert.True(File.Exists(facade.UserConfigDir.FullName + "/user_amino_mass_list.csv"));
        }

        [Fact]
        public void AnalysisFindsTheLaddersOnMs2AndTypesTheirGroup()
        {
            Analysis analysis = Analyze(facade.LoadMsData(TestData.WriteMzXml(work)));

            // Each chain reads as charge, then each monosaccharide type with its source and
            // destination peak numbers.
            Assert.Equal("1+ Hex(1-2) HexNAc(2-3) Hex(3-4) Hex(4-5)", Describe(analysis.GetResult(2)));
            Assert.Equal("2+ Hex(1-2) HexNAc(2-3) Hex(3-4) HexNAc(4-5) Hex(5-6) HexNAc(6-7)", Describe(analysis.GetResult(3)));
            // Scan 5 starts analysis but finds no chain; scan 7 does not start at all.
            Assert.Equal("", Describe(analysis.GetResult(5)));
            Assert.True(analysis.GetResult(5).AnalysisStarted);
            Assert.Equal("", Describe(analysis.GetResult(7)));
            Assert.False(analysis.GetResult(7).AnalysisStarted);
            Assert.Equal(IdentifiedType.AllLevel, analysis.GetResult(1).ScanGroupInfo.IdentifiedType);
            Assert.Equal(IdentifiedType.None, analysis.GetResult(4).ScanGroupInfo.IdentifiedType);
            Assert.Equal(IdentifiedType.None, analysis.GetResult(6).ScanGroupInfo.IdentifiedType);
        }

        [Fact]
        public void SavedGlyLoadsBackWithTheSameChains()
        {
            AnalysisEntry entry = facade.LoadMsData(TestData.WriteMzXml(work));
            Analysis analysis = Analyze(entry);
            // The graph view fills this in before any save (GraphView.SaveGraphViewInfo).
            analysis.GraphViewInfo.BpcticGraph = new BPCTICGraph();
            entry.RawDataName = "sample.mzXML";
            entry.File = new FileInfo(Path.Combine(work.FullName, "sample.gly"));
            entry.Write();

            AnalysisEntry loaded = facade.LoadEntry(entry.File);

            Assert.Equal("sample.mzXML", loaded.RawDataName);
            Analysis back = Assert.Single(loaded.Analysises);
            Assert.Equal(analysis.Name, back.Name);
            // The reloaded data must keep the peaks' m/z and the set of scan numbers.
            Assert.Equal(entry.MsData.GetScanByNum(3).Peaks.Mz, loaded.MsData.GetScanByNum(3).Peaks.Mz);
            List<int> nums = entry.MsData.GetAllScans().Select(s => s.Num).ToList();
            Assert.Equal(nums, loaded.MsData.GetAllScans().Select(s => s.Num));
            // Compares the chains, group type and result top of every scan.
            Assert.Equal(nums.Select(n => Describe(analysis.GetResult(n), true)), nums.Select(n => Describe(back.GetResult(n), true)));
        }

        [Fact]
        public void MzRangeStartConditionKeepsAWideSpectrumAndStopsANarrowOne()
        {
            MsData data = facade.LoadMsData(TestData.WriteMzXml(work)).MsData;
            // Index 1 is the m/z range condition, as the first test checks.
            IAnalysisStartCondition condition = facade.UserDefaultConfig.Procedure.AnalysisStartConditions[1];
            Peaks wide = data.GetScanByNum(2).Peaks;

            Assert.True(condition.Meet(wide));
            Assert.False(condition.Meet(data.GetScanByNum(7).Peaks));
            // Only the peaks in use count: the first three of scan 2 span 365.
            wide.SetUsePeaks(new List<int>() { 0, 1, 2 });
            // The narrower span of the peaks in use fails the same min.
            Assert.False(condition.Meet(wide));
        }

        [Fact]
        public void MassListWrittenUnderACommaDecimalCultureReadsBack()
        {
            string file = Path.Combine(work.FullName, "mass.csv");
            Control.MassList list = new Control.MassList();
            list.MassData.Add(new Control.MassItem() { Type = "Hex", Mass = 162.0528, Color = "#0000FF", Major = "major" });
            Control.MassList back = new Control.MassList();
            // de-DE writes decimals with a comma, so this checks that the list is written and read
            // with '.'.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                list.Output(file);
                back.Read(file);
            }
            finally
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            }

            Control.MassItem item = Assert.Single(back.MassData);
            // The culture is invariant again here, so Mass.ToString() gives "162.0528".
            Assert.Equal(new[] { "Hex", "162.0528", "#0000FF", "major" }, new[] { item.Type, item.Mass.ToString(), item.Color, item.Major });
        }

        /// <summary>
        /// Creates an analysis from the user defaults and runs its tasks as the program does.
        /// </summary>
        private static Analysis Analyze(AnalysisEntry entry)
        {
            // Same loop as Sample.calculate, but on the calling thread, so the results are
            // complete on return.
            Analysis analysis = entry.CreateAnalysis();
            foreach (AnalysisTask task in analysis.Analyze())
            {
                task.Init();
                task.Execute();
            }
            return analysis;
        }

        /// <summary>
        /// The chains of a result as text, e.g. "1+ Hex(1-2) HexNAc(2-3)", chains separated by " | ";
        /// with withGroup, prefixed by the identified type of an MS1 group and the result top.
        /// </summary>
        private static string Describe(Result result, bool withGroup = false)
        {
            string chains = string.Join(" | ", result.SugarChains.Select(c => c.Charge + "+ "
                + string.Join(" ", c.Monosaccharides.Select(m => m.Type.Name + "(" + m.SrcPeakNum + "-" + m.DstPeakNum + ")"))));
            if (!withGroup)
            {
                return chains;
            }
            // "-" marks a result without group information.
            string type = result.ScanGroupInfo == null ? "-" : result.ScanGroupInfo.IdentifiedType.ToString();
            return type + " top" + result.ResultTop + ": " + chains;
        }

        [Fact]
        public void FirstStartCopesWithASystemConfigThatLacksAColourAndACharge()
        {
            DirectoryInfo conf = work.CreateSubdirectory("conf");
            foreach (FileInfo f in facade.ConfigDir.GetFiles())
            {
                f.CopyTo(Path.Combine(conf.FullName, f.Name));
            }
            // Adds an amino acid row whose colour field is empty.
            File.AppendAllText(conf.FullName + "/amino_mass_list.csv", "Xaa,100,\n");
            string xml = conf.FullName + "/identification_config.xml";
            // Removes the 3+ charge parameter from the copied configuration.
            File.WriteAllText(xml, File.ReadAllText(xml).Replace("<param name=\"3+\" value=\"True\"/>", ""));
            AnalysisFacade first = new AnalysisFacade() { ConfigDir = conf, UserConfigDir = work.CreateSubdirectory("first") };

            first.LoadConfig();

            Assert.Equal("Xaa", first.UserDefaultConfig.AminoAcidTypeList.Types.Last().Name);
            // An absent charge entry is read as disabled.
            Assert.False(first.UserDefaultConfig.Procedure.MonosaccharideCharge.Flags[3f]);
        }

        [Fact]
        public void SavedGlyTakesTheAminoAcidTypeOfItsOwnAnalysis()
        {
            AnalysisEntry entry = facade.LoadMsData(TestData.WriteMzXml(work));
            Analysis analysis = Analyze(entry);
            analysis.GraphViewInfo.BpcticGraph = new BPCTICGraph();
            // Changes Gly only in this analysis's own config, so the reloaded 57.5 must come from
            // the .gly and not from the user defaults.
            analysis.Config.AminoAcidTypeList.GetTypeByName("Gly").Mz = 57.5f;
            Fix fix = new Fix();
            fix.AminoAcids.Add(new AminoAcid(0, 1, analysis.Config.AminoAcidTypeList.GetTypeByName("Gly")));
            analysis.GetResult(2).Fixs.Add(fix);
            entry.File = new FileInfo(Path.Combine(work.FullName, "amino.gly"));
            entry.Write();

            AminoAcid back = facade.LoadEntry(entry.File).Analysises[0].GetResult(2).Fixs[0].AminoAcids[0];

            Assert.Equal(57.5f, back.Type.Mz);
        }

        [Fact]
        public void CommaDecimalCultureReadsAndWritesTheDotNumbersOfEveryFile()
        {
            FileInfo mzXml = TestData.WriteMzXml(work);
            float precursor = facade.LoadMsData(mzXml).MsData.GetScanByNum(3).PrecursorMz;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                AnalysisFacade de = new AnalysisFacade() { ConfigDir = facade.ConfigDir, UserConfigDir = work.CreateSubdirectory("de") };
                // The second LoadConfig reads back the user copies that the first wrote under
                // de-DE.
                de.LoadConfig();
                de.LoadConfig();
                // 0.5 must come back from the dot-decimal text, not be misread under the comma
                // culture.
                Assert.Equal(0.5f, ((DefaultSugarChainFinder)de.UserDefaultConfig.Procedure.SugarChainFinder).Tolerance);
                Assert.Equal(TestData.Hex, de.UserDefaultConfig.MonosaccharideTypeList.GetTypeByName("Hex").Mz);

                AnalysisEntry entry = de.LoadMsData(mzXml);
                Assert.Equal(precursor, entry.MsData.GetScanByNum(3).PrecursorMz);
                Analysis analysis = Analyze(entry);
                analysis.GraphViewInfo.BpcticGraph = new BPCTICGraph();
                entry.File = new FileInfo(Path.Combine(work.FullName, "de.gly"));
                entry.Write();
                AnalysisEntry loaded = de.LoadEntry(entry.File);
                // Compared to three decimals, since the precursor passes through text in the .gly.
                Assert.Equal(precursor, loaded.MsData.GetScanByNum(3).PrecursorMz, 3);
                Assert.Equal(TestData.Hex, loaded.Analysises[0].Config.MonosaccharideTypeList.GetTypeByName("Hex").Mz);
                Assert.Equal(Describe(analysis.GetResult(3)), Describe(loaded.Analysises[0].GetResult(3)));
            }
            finally
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            }
        }
    }
}
